/*
 * Anonymous Web API endpoint that takes a project name and a user name from the URL, plus a JSON
 * body, and returns the Payload built by IEnterpriseTestCaseService.GetTestCaseDetails.
 */
using Newtonsoft.Json.Linq;
using TalsaTix.Tool.Abstractions.Enterprise;
using System.Web.Http;

namespace TalsaTix.Tool.Api.EnterpriseControllers;

[AllowAnonymous]
[RoutePrefix("v1/enterprise/enterprisetestcase")]
public class EnterpriseTestCaseController : ApiController
{
    private readonly IEnterpriseTestCaseService _enterpriseTestCaseService;

    public EnterpriseTestCaseController(IEnterpriseTestCaseService enterpriseTestCaseService)
    {
        _enterpriseTestCaseService = enterpriseTestCaseService;
    }
    
    /// <summary>
    /// The route values ProjectName and UserName bind to the lower-case parameters because Web API
    /// matches these names without regard to case.
    /// </summary>
    [HttpGet]
    [Filters.AllowAnonymous]
    [Route("{ProjectName}/{UserName}")]
    public Payload Get(string projectName, string userName, [FromBody] JObject testCaseFormData)
    {
        Payload payload = _enterpriseTestCaseService.GetTestCaseDetails(projectName, userName, testCaseFormData);
        return payload;
    }
}
