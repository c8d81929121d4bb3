/*
 * Declares test-case detail lookup per project and user from JSON form data.
 */
using Newtonsoft.Json.Linq;

namespace TalsaTix.Tool.Abstractions.Enterprise
{
    public interface IEnterpriseTestCaseService
    {
        Payload GetTestCaseDetails(string projectName, string userName, JObject testCaseFormData);
    }
}
