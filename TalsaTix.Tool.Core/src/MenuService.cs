/*
 * Builds each user's menu from active menus, filtered by the roles their active groups grant
 * unless the user is a super admin. It returns the menus either as a flat list or as a tree. The
 * tree is built by a recursive walk that fills each item's subMenuItems in place. Menus titled
 * "Local Repository" or "Global Repository" take their children from repository detail rows
 * instead of the menu table. The service also looks up user ids and project names, and stores a
 * user's selected project.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace TalsaTix.Tool.Core
{
    public class MenuService : IMenuService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        private readonly IUserContext _userContext;
        private readonly IGenericStoredProcRepository _genericStoredProcedureRepository;

        public MenuService(IUnitOfWork unitOfWork,
                          ILogger logger,
                           IUserContext userContext,
                            IGenericStoredProcRepository genericStoredProcedureRepository)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _userContext = userContext;
            _genericStoredProcedureRepository = genericStoredProcedureRepository;

        }

        //This method is used to get the menu tree of the user: root menus with their sub menus
        public IEnumerable<MenuInformation> GetAllMenus(string userName)
        {
            _logger.Debug("MenuService.GetAllMenus method calling.");
            var menuData = GetUserMenus(userName);
            // Items with ParentMenuId 0 are the roots. Every other item is reachable only as a
            // descendant of one of them, so a menu whose parent the user cannot see drops out of
            // the tree.
            var rootMenus = menuData.Where(m => m.ParentMenuId == 0).ToList();
            // The full flat list goes into each call, so children are found at any depth. The
            // roots are changed in place rather than copied.
            rootMenus.ForEach(m => buildTreeviewMenu(m, menuData));
            _logger.Debug("MenuService.GetAllMenus method called.");
            return rootMenus;
        }

        //This method is used to get every menu the user has the right to, as a flat list
        public IEnumerable<MenuInformation> GetAllRightMenus(string userName)
        {
            _logger.Debug("MenuService.GetAllRightMenus method calling.");
            // This returns the same filtered, ordered rows as GetAllMenus, but does not build the
            // tree.
            var result = GetUserMenus(userName);
            _logger.Debug("MenuService.GetAllRightMenus method called.");
            return result;
        }

        /// <summary>
        /// Active menus in DisplayOrder that the user may see: a super admin sees all of them,
        /// another user those whose RoleTypeId is the RoleType of a role that one of the user's
        /// active, assigned groups grants with View or Allow. An unknown user sees none.
        /// </summary>
        private List<MenuInformation> GetUserMenus(string userName)
        {
            // An unknown or inactive user gets id 0. The super admin lookup then finds no row and
            // yields false, so the non-admin path runs.
            var userId = GetUserId(userName);
            var isSuperAdmin = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserId == userId).Select(y => y.IsSuperAdmin).FirstOrDefault();
            var menus = _unitOfWork.GetRepository<Menu>().Queryable().Where(x => x.IsActive);
            if (!isSuperAdmin)
            {
                var userGroupMaps = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(x => x.UserId == userId && x.IsActive && x.IsAssigned);
                var groups = _unitOfWork.GetRepository<Group>().Queryable().Where(x => x.IsActive && !x.IsDeleted);
                var groupRoles = _unitOfWork.GetRepository<GroupRole>().Queryable().Where(x => x.IsActive && !x.IsDeleted && (x.View || x.Allow));
                var roles = _unitOfWork.GetRepository<Role>().Queryable().Where(x => x.IsActive);
                // These are inner joins, so a user with no active assigned group, or whose groups
                // grant no active View or Allow role, gets an empty list. That empty list filters
                // out every menu.
                var roleTypes = (from ug in userGroupMaps
                                 join g in groups on ug.GroupId equals g.GroupId
                                 join gr in groupRoles on g.GroupId equals gr.GroupId
                                 join r in roles on gr.RoleId equals r.RoleId
                                 select r.RoleType).Distinct().ToList();
                // This matches the menu's RoleTypeId against the role types gathered above, which
                // were materialized into a list first.
                menus = menus.Where(x => roleTypes.Contains(x.RoleTypeId));
            }
            // DisplayName is set from Title here. Repository children set it separately, with
            // truncation.
            return menus.OrderBy(m => m.DisplayOrder).Select(m => new MenuInformation
            {
                MenuId = m.MenuId,
                Title = m.Title,
                Description = m.Description,
                DisplayName = m.Title,
                ParentMenuId = m.ParentMenuId,
                ImagePath = m.ImagePath,
                DisplayOrder = m.DisplayOrder,
                PageState = m.PageState,
                FontIcon = m.FontIcon,
                IsActive = m.IsActive,
                CreatedBy = m.CreatedBy
            }).ToList();
        }

        //This method is used to get the user id
        public long GetUserId(string userName)
        {
            _logger.Debug("MenuService.GetUserId method calling.");
            // Both sides are lower-cased, so the match ignores case. Only active users match, and
            // a miss returns 0.
            var result = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserName.ToLower() == userName.ToLower() && x.IsActive).Select(y => y.UserId).FirstOrDefault();
            _logger.Debug("MenuService.GetUserId method called.");
            return result;
        }

        //This method is used to get the project name
        public string GetProjectName(int projectId)
        {
            _logger.Debug("MenuService.GetProjectName method calling.");
            // Returns null when no active project has this id.
            var result = _unitOfWork.GetRepository<Project>().Queryable().Where(x => x.ProjectId == projectId && x.IsActive).Select(y => y.ProjectName).FirstOrDefault();
            _logger.Debug("MenuService.GetProjectName method called.");
            return result;
        }

        //This method is used to update the project id based on the selection of the project from the dropdown option
        public bool UpdateSelectedProject(int projectId, long userId)
        {
            _logger.Debug("MenuService.UpdateSelectedProject method calling.");
            // Unlike GetUserId, this lookup does not require the user to be active.
            var user = _unitOfWork.GetRepository<User>().Queryable().FirstOrDefault(x => x.UserId == userId);
            if (user == null)
                return false;
            user.SelectedProject = projectId;
            _unitOfWork.GetRepository<User>().Update(user);
            // Save runs before Commit. A missing user returns false before any write.
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("MenuService.UpdateSelectedProject method called.");
            return true;
        }
        /// <summary>
        /// Recursively attaches children to menuItem by adding them to its subMenuItems list.
        /// </summary>
        private void buildTreeviewMenu(MenuInformation menuItem, IEnumerable<MenuInformation> menuData)
        {
            IEnumerable<MenuInformation> menus = null;
            // Get the details of the child menu and add it to the list based on the parent id
            if (menuItem.Title == "Local Repository" || menuItem.Title == "Global Repository")
            {
                var localRepositories = _unitOfWork.GetRepository<OR_repositorydetails>().Queryable().Where(x => x.ParentMenuId == menuItem.MenuId);
                // With no repository rows the menu is left without children and the walk stops
                // here.
                if (localRepositories.Count() == 0)
                    return;


                // Fetch Details
                var subMenuList = localRepositories.OrderBy(m => m.DisplayOrder).Select(m => new MenuInformation
                {
                    MenuId = m.MenuId,
                    Title = m.Title,
                    Description = m.Title + "_" + m.CreatedBy,
                    ParentMenuId = m.ParentMenuId,
                    DisplayName = (m.Title + "_" + m.CreatedBy).Length >= 29 ? (m.Title + "_" + m.CreatedBy).Substring(0, 27) + "..." : m.Title + "_" + m.CreatedBy,
                    ImagePath = m.ImagePath,
                    DisplayOrder = m.DisplayOrder,
                    PageState = m.PageState,
                    RepositoryType = m.RepositoryType,
                    CreatedBy = m.CreatedBy
                }).Distinct().OrderBy(m => m.DisplayOrder).ToList();

                // Copying into a list means the loop below runs over fixed rows and does not query
                // again.
                menus = subMenuList.ToList();
            }

            else if (menuItem.RepositoryType != "Local" && menuItem.RepositoryType != "Global")
            {
                // Children come from the user's filtered flat list. Because of this, a child menu
                // the user may not see never appears, even under a visible parent.
                menus = menuData.Where(menu => menu.ParentMenuId == menuItem.MenuId);
            }

            if (menus != null && menus.Count() > 0)
            {
                foreach (var subMenu in menus)
                {

                    menuItem.subMenuItems.Add(subMenu);
                    // Recursion depth follows the parent chain, so a cycle in ParentMenuId values
                    // would recurse without end.
                    buildTreeviewMenu(subMenu, menuData);
                }
            }
        }
    }
}
