/*
 * Declares defect creation and defect detail lookup for a project and user, both from JSON input.
 */
using Newtonsoft.Json.Linq;

namespace TalsaTix.Tool.Abstractions.Enterprise
{
    public interface IEnterpriseDefectService
    {
        PayloadPost CreateDefect(string projectName, string userName, JObject defectRequest);

        Payload GetDefectDetails(string projectName, string userName, JObject defectFormData);
    }
}
