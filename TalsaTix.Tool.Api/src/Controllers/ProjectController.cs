/*
 * Manages projects over HTTP: listing those visible to a login user, creating and updating them,
 * changing their configuration and active flag, and listing or removing their users and groups.
 * Each action forwards to the injected project service and returns its result unchanged. Only name
 * validation unpacks the body before the call.
 */
using System.Collections.Generic;
using System.Web.Http;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;

namespace TalsaTix.Tool.Api.Controllers
{
    [RoutePrefix("project")]
    public class ProjectController : ApiController
    {
        private readonly IProjectService _projectService;

        public ProjectController(IProjectService projectService)
        {
            _projectService = projectService;
        }

        [Route("getAllProjects/{loginUser}")]
        [HttpGet]
        public IEnumerable<ProjectInformation> GetAllProjects(string loginUser)
        {
            return _projectService.GetAllProjects(loginUser);
        }

        [Route("save")]
        [HttpPost]
        public MessageInfo CreateNewProject(ProjectDetail request)
        {
            return _projectService.CreateNewProject(request);
        }

        [Route("config/{projectId}")]
        [HttpPost]
        public bool UpdateProjectConfigurationAndToolConfiguration(ProjectInformation request, long projectId)
        {
            // The whole ProjectInformation body and the route projectId are both handed to the
            // service.
            return _projectService.UpdateProjectConfigurationAndToolConfiguration(request, projectId);
        }

        [Route("updateProject")]
        [HttpPost]
        public MessageInfo UpdateProject(ProjectDetail request)
        {
            return _projectService.UpdateProject(request);
        }

        [Route("projectConfig/{projectId}")]
        [HttpPost]
        public bool UpdateProjectConfiguration(IEnumerable<ProjectConfiguration> projectConfigs, long projectId)
        {
            // projectConfig and projectConfigValue take the same list of ProjectConfiguration but
            // call different service methods, UpdateProjectConfigurations versus
            // UpdateProjectConfigurationValues.
            return _projectService.UpdateProjectConfigurations(projectConfigs,projectId);
        }

        [Route("projectConfigValue/{projectId}")]
        [HttpPost]
        public bool UpdateProjectConfigurationValues(IEnumerable<ProjectConfiguration> projectConfigs, long projectId)
        {
            return _projectService.UpdateProjectConfigurationValues(projectConfigs, projectId);
        }

        [Route("toolConfig/{projectId}")]
        [HttpPost]
        public bool UpdateProjectToolConfiguration(ProjectToolConfiguration toolConfig,long projectId)
        {
            return _projectService.UpdateProjectToolConfiguration(toolConfig, projectId);
        }

        [Route("activeInactiveUser/{projectId}/{isActive}")]
        [HttpPost]
        public bool ActiveOrInActiveProject(long projectId, bool isActive)
        {
            // Sets the active flag of the project with this id to isActive, parsed from the path
            // as true or false.
            return _projectService.ActiveOrInActiveProject(projectId, isActive);
        }

        [Route("getUserForSelectedProject/{projectId}")]
        [HttpGet]
        public IEnumerable<UserInformation> GetUserForSelectedProject(long projectId)
        {
            return _projectService.GetUserForSelectedProject(projectId);
        }

        [Route("getGroupForSelectedProject/{projectId}")]
        [HttpGet]
        public IEnumerable<GroupDetail> GetGroupForSelectedProject(long projectId)
        {
            return _projectService.GetGroupForSelectedProject(projectId);
        }

        [Route("delete/{projectId}")]
        [HttpPost]
        public RoleDependency DeleteUser(long projectId)
        {
            // Calls DeleteProject for the id in the path and returns the RoleDependency the
            // service reports.
            return _projectService.DeleteProject(projectId);
        }
        [Route("DeleteUserDependency/{userId}/{projectId}")]
        [HttpPost]
        public bool DeleteUserDependency(long userId, long projectId)
        {
            // userId and projectId from the path identify the user link to drop from the project.
            return _projectService.DeleteUserDependency(userId, projectId);
        }

        [Route("DeleteGroupDependency/{userId}/{projectId}/{groupId}")]
        [HttpPost]
        public bool DeleteGroupDependency(long userId, long projectId, long groupId)
        {
            // Adds groupId to the user and project ids so one group link is targeted.
            return _projectService.DeleteGroupDependency(userId, projectId, groupId);
        }

        [Route("validateNewProjectName")]
        [HttpPost]
        public MessageInfo ValidateNewProjectName(ProjectDetail projectDetail)
        {
            // Only ProjectName from the body reaches the service; a missing body leaves
            // projectDetail null and throws NullReferenceException here before any validation.
            return _projectService.ValidateNewProjectName(projectDetail.ProjectName);
        }
    }
}
