/*
 * Lets a user fetch and confirm the repository setup of a project. Both actions share the
 * userId/projectId route and are told apart only by HTTP verb, GET versus PATCH. Both carry
 * Filters.AllowAnonymous.
 */
using System.Web.Http;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;

namespace TalsaTix.Tool.Api.Controllers
{
    [RoutePrefix("projectsetup")]
    public class ProjectSetupController : ApiController
    {
        private readonly IProjectSetupService _projectSetupService;

        public ProjectSetupController(IProjectSetupService projectSetupService)
        {
            _projectSetupService = projectSetupService;
        }

        [Filters.AllowAnonymous]
        [Route("{userId}/{projectId}")]
        [HttpGet]
        public RepositoryConfiguration GetProjectVersionDetail(long userId, long projectId)
        {
            return _projectSetupService.GetVersionProject(userId, projectId);
        }

        [Filters.AllowAnonymous]
        [Route("{userId}/{projectId}")]
        [HttpPatch]
        public OperationStatus UpdateUserProjectSetupStatus(long userId, long projectId)
        {
            // PATCH with no body; the two path ids alone tell the service which user's setup to
            // confirm.
            return _projectSetupService.ConfirmUserProjectSetup(userId, projectId);
        }
    }
}
