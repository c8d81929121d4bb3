/*
 * Handles GET productoffers (GET inferred from the action name Get): builds three fixed offer
 * strings, hands the list to ServiceStatusHub.acknowledgeMessage, then returns it.
 */
using System.Collections.Generic;
using System.Web.Http;

namespace TalsaTix.Tool.Api.EtlControllers
{
    public class TestController : ApiController
    {
        [Route("productoffers")]
        public List<string> Get()
        {
            List<string> products = new List<string>();
            products.Add("20% Off on IPhone 12");
            products.Add("15% Off on HP Pavillion");
            products.Add("25% Off on Samsung Smart TV");

            ServiceStatusHub.acknowledgeMessage(products);

            return products;
        }
    }
}
