/*
 * Exposes HTTP endpoints that pass a project name, a user name and a JSON body to an injected
 * defect service and return its payload as is. The POST endpoint creates a defect and the GET
 * endpoint fetches defect details.
 */
using Newtonsoft.Json.Linq;
using TalsaTix.Tool.Abstractions.Enterprise;
using System.Web.Http;

namespace TalsaTix.Tool.Api.EnterpriseControllers;

[AllowAnonymous]
[RoutePrefix("v1/enterprise/enterprisedefect")]
public class EnterpriseDefectController : ApiController
{
    private readonly IEnterpriseDefectService _enterpriseDefectService;

    public EnterpriseDefectController(IEnterpriseDefectService enterpriseDefectService)
    {
        _enterpriseDefectService = enterpriseDefectService;
    }

    [HttpPost]
    [Route("PostDefect/{ProjectName}/{UserName}")]
    public PayloadPost Post(string projectName, string userName, [FromBody] JObject defectRequest)
    {
        PayloadPost payload = _enterpriseDefectService.CreateDefect(projectName, userName, defectRequest);
        return payload;
    }

    [HttpGet]
    [Filters.AllowAnonymous]
    [Route("{ProjectName}/{UserName}")]
    public Payload Get(string projectName, string userName, [FromBody] JObject defectFormData)
    {
        Payload payload = _enterpriseDefectService.GetDefectDetails(projectName, userName, defectFormData);
        return payload;
    }
}
