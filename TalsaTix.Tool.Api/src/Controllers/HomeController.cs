/*
 * Returns the Default MVC view, only to requests that pass Authorize.
 */
using System.Web.Mvc;

namespace TalsaTix.Tool.Api.Controllers
{
    public class HomeController : Controller
    {
        [Authorize]
        public ActionResult Default()
        {
            return View();
        }
    }
}
