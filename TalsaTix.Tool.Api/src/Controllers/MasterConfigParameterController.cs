/*
 * Forwards reads, additions, updates and deletes of master configuration parameters to the
 * injected service, one call per action. Each result comes back unchanged as
 * ProjectConfigResponse, MessageInfo or bool, with no handling in the controller.
 */
using System.Web.Http;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;

namespace TalsaTix.Tool.Api.Controllers
{
    [RoutePrefix("MasterConfigParameter")]
    public class MasterConfigParameterController : ApiController
    {
        private readonly IMasterConfigParameterService _masterConfigParameterService;

        public MasterConfigParameterController(IMasterConfigParameterService masterConfigParameterService)
        {
            _masterConfigParameterService = masterConfigParameterService;
        }

        [Route("")]
        [HttpGet]
        public ProjectConfigResponse GetProjectConfigs()
        {
            return _masterConfigParameterService.GetProjectConfigs();
        }

        [Route("value")]
        [HttpPost]
        public MessageInfo AddConfigParameterValue(MasterConfigParameterValueDetail request)
        {
            // This action and AddNewConfiguration accept the same MasterConfigParameterValueDetail
            // body; only the route, value versus config, decides which service method runs.
            return _masterConfigParameterService.AddConfigParameterValue(request);
        }

        [Route("config")]
        [HttpPost]
        public MessageInfo AddNewConfiguration(MasterConfigParameterValueDetail request)
        {
            return _masterConfigParameterService.AddNewConfiguration(request);
        }

        [Route("configWithValue")]
        [HttpPost]
        public MessageInfo UpdateMasterConfigurationWithValue(ProjectConfiguration request)
        {
            // Takes a ProjectConfiguration body rather than the value detail type used by the two
            // add actions.
            return _masterConfigParameterService.UpdateMasterConfigurationWithValue(request);
        }

        [Route("deleteMasterConfig/{masterConfigId}")]
        [HttpPost]
        public bool DeleteMasterConfiguration(long masterConfigId)
        {
            // Deletion runs over POST with the id in the path; the bool comes straight from the
            // service.
            return _masterConfigParameterService.DeleteMasterConfiguration(masterConfigId);
        }
    }
}
