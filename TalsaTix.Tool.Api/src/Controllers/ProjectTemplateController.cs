/*
 * Reads, saves and updates which published templates are attached to a project, forwarding to the
 * injected service.
 */
using System.Collections.Generic;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;

namespace TalsaTix.Tool.Api.Controllers
{
    [RoutePrefix("ProjectTemplate")]
    public class ProjectTemplateController : ApiController
    {
        private readonly IProjectTemplateService _projectTemplateService;

        public ProjectTemplateController(IProjectTemplateService projectTemplateService)
        {
            _projectTemplateService = projectTemplateService;
        }

        [Route("{projectId}")]
        [HttpPost]
        public IEnumerable<ProjectTemplateResponse> GetAllPublishedTemplates(long projectId)
        {
            return _projectTemplateService.GetAllPublishedTemplates(projectId);
        }

        [Route("save/{projectId}")]
        [HttpPost]
        public bool SaveProjectTemplates(List<long> templateIds, long projectId)
        {
            // Template ids come as a JSON array in the body, with the project id in the path.
            return _projectTemplateService.SaveProjectTemplates(templateIds, projectId);
        }

        [Route("update/{projectId}")]
        [HttpPost]
        public bool UpdateProjectTemplates(dynamic templateIds, long projectId)
        {
            // The body arrives as dynamic and is cast to JObject, so it must be a JSON object or
            // the cast throws; each top-level property becomes a key with its value's ToString
            // text, e.g. {"3": 12} gives key 3, value 12.
            var dictonary = new Dictionary<string, string>();
            foreach (var item in (JObject)templateIds)
            {
                dictonary.Add(item.Key, item.Value.ToString());
            }
            return _projectTemplateService.UpdateProjectTemplates(dictonary, projectId);
        }
    }
}
