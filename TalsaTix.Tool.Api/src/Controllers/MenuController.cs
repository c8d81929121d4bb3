/*
 * Supplies menu lists for a user and builds the automation dashboard link. Building that link also
 * records the chosen project as the user's selected one.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Web.Http;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;

namespace TalsaTix.Tool.Api.Controllers
{
    [RoutePrefix("Menu")]
    public class MenuController : ApiController
    {
        private readonly IMenuService _menuService;

        public MenuController(IMenuService menuService)
        {
            _menuService = menuService;
        }

        [Route("getAllMenus/{userName}")]
        [HttpGet]
        public IEnumerable<MenuInformation> GetAllMenus(string userName)
        {
            return _menuService.GetAllMenus(userName);
        }
        [Route("getAllRightMenus/{userName}")]
        [HttpGet]
        public IEnumerable<MenuInformation> GetAllRightMenus(string userName)
        {
            return _menuService.GetAllRightMenus(userName);
        }
        [Route("getAutomationDashboardUrl/{userName}/{projectId}")]
        [HttpGet]
        public string GetAutomationDashboardUrl(string userName, int projectId)
        {
            // The user id and project name are looked up first, the project is stored as selected
            // for that user, and only then is the link joined with hyphens.
            var userId = _menuService.GetUserId(userName);
            var projectName = _menuService.GetProjectName(projectId);
            _menuService.UpdateSelectedProject(projectId, userId);
            // Example: a setting of base, user id 5 and project Alpha give base-5-Alpha; a missing
            // AutomationDashboardUrl setting is null and concatenates as empty, giving -5-Alpha.
            return ConfigurationManager.AppSettings["AutomationDashboardUrl"] + "-" + userId + "-" + projectName;
        }
    }
}
