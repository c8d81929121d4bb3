/*
 * Manages user groups: it lists groups with their role permissions and member users, checks group
 * names, creates, updates, soft-deletes and toggles groups, and assigns groups to users directly
 * or through a project. Every read and write goes through repositories taken from the one injected
 * unit of work. Write paths stage inserts and updates on those repositories and then call Save
 * followed by Commit, so staged changes become durable only at that point. Create and update run
 * the name checks first, then stage the group row, its role rows and its user maps, and persist
 * them together. Removal never drops rows: it sets IsDeleted or clears IsAssigned, and most reads
 * filter on those flags.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace TalsaTix.Tool.Core
{
    public class GroupService : IGroupService
    {
        /// <summary>
        /// Source of every repository and the single persistence point. Rows staged by the private
        /// helpers stay pending until a public method calls Save and then Commit on it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Only Debug traces are written through this logger, on entry to and exit from methods.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IUserContext _userContext;

        public GroupService(IUnitOfWork unitOfWork, ILogger logger, IUserContext userContext)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _userContext = userContext;
        }
        #region (+)Private Methods
        /// <summary>
        /// Copies each role row of the group into a new GroupRole that carries only RoleId and the
        /// five permission flags. GroupId, IsActive and IsDeleted keep their defaults, and rows
        /// with IsDeleted set are not filtered out.
        /// </summary>
        private IEnumerable<GroupRole> GetRoleActivitiesForGroup(long groupId)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(GetRoleActivitiesForGroup)} method calling.");
            // Where and Select are deferred and nothing is materialized here, so the query runs
            // again each time the returned sequence is enumerated.
            var roleActivities = _unitOfWork.GetRepository<GroupRole>().Get().Where(g => g.GroupId == groupId)
                .Select(g => new GroupRole { RoleId = g.RoleId, Add = g.Add, Edit = g.Edit, View = g.View, Allow = g.Allow, Delete = g.Delete });
            _logger.Debug($"{nameof(GroupService)}.{nameof(GetRoleActivitiesForGroup)} method called.");
            return roleActivities;
        }

        #endregion (-)Private Methods
        #region (+)GroupInformation

        public IEnumerable<GroupInformation> GetGroups()
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(GetGroups)} method calling.");
            // Soft-deleted groups are excluded. IsActiveDesc is the display text derived from
            // IsActive, and ToList gives the caller a fixed list instead of a live query.
            var groups = _unitOfWork.GetRepository<Group>().Queryable().Where(g => g.IsDeleted == false)
                .Select(g => new GroupInformation
                {
                    GroupId = g.GroupId,
                    IsActive = g.IsActive,
                    GroupName = g.GroupName,
                    IsActiveDesc = g.IsActive == true ? "Active" : "Inactive"
                }).ToList();
            _logger.Debug($"{nameof(GroupService)}.{nameof(GetGroups)} method called.");
            return groups;
        }

        /// <summary>
        /// Returns a list rather than a single object: it is empty when the id is unknown or
        /// soft-deleted, and otherwise holds the one matching group.
        /// </summary>
        public IEnumerable<GroupInformation> GetGroupById(int id)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(GetGroups)} method calling.");
            var groups = _unitOfWork.GetRepository<Group>().Queryable().Where(g => g.IsDeleted == false && g.GroupId == id)
                .Select(g => new GroupInformation
                {
                    GroupId = g.GroupId,
                    IsActive = g.IsActive,
                    GroupName = g.GroupName,
                    IsActiveDesc = g.IsActive == true ? "Active" : "Inactive"
                }).ToList();
            groups.ForEach(x =>
            {
                // GroupRoles receives the deferred sequence from GetRoleActivitiesForGroup, so the
                // role query runs when the caller enumerates it, not here.
                x.GroupRoles = GetRoleActivitiesForGroup(x.GroupId);
                // With no project context the group is always shown as unassigned, which gives the
                // "Add Group" label.
                x.IsAssigned = false;
                x.IsAssignedDesc = x.IsAssigned ? "Remove Group" : "Add Group";
            });
            _logger.Debug($"{nameof(GroupService)}.{nameof(GetGroups)} method called.");
            return groups;
        }

        public IEnumerable<GroupInformation> GetAllGroupWithSelectedProject(long selectedProjectId)
        {

            _logger.Debug($"{nameof(GroupService)}.{nameof(GetAllGroupWithSelectedProject)} method calling.");
            // A positive id means a project is selected. Zero or a negative id falls back to
            // GetGroups, where IsAssigned keeps its default value.
            if (selectedProjectId > 0)
            {
                // Only active, non-deleted groups are loaded in this branch. The IsActive filter
                // on return therefore changes the result only in the fallback branch.
                var groups = _unitOfWork.GetRepository<Group>().Queryable().Where(g => g.IsDeleted == false && g.IsActive == true)
                .Select(g => new GroupInformation
                {
                    GroupId = g.GroupId,
                    IsActive = g.IsActive,
                    GroupName = g.GroupName,
                    IsActiveDesc = g.IsActive == true ? "Active" : "Inactive"
                }).ToList();
                groups.ForEach(x =>
                {
                    // Each group costs one extra query here, to learn whether any of its users
                    // works on the selected project.
                    x.IsAssigned = GetGroupProjects(x.GroupId, selectedProjectId);
                    x.IsAssignedDesc = x.IsAssigned ? "Remove Group" : "Add Group";
                });
                _logger.Debug($"{nameof(GroupService)}.{nameof(GetAllGroupWithSelectedProject)} method called.");
                return groups.Where(x => x.IsActive == true);
            }
            else
            {
                var groups = GetGroups();
                _logger.Debug($"{nameof(GroupService)}.{nameof(GetGroups)} method called.");
                return groups.Where(x => x.IsActive == true);
            }
        }

        /// <summary>
        /// Answers whether at least one user assigned to the group is also assigned to the project.
        /// Example: group 3 has assigned users 10 and 11 and project 8 has assigned user 11, so the
        /// result is true; if project 8 had only user 12, it would be false.
        /// </summary>
        private bool GetGroupProjects(long groupId, long selectedProjectId)
        {
            _logger.Debug($"{nameof(GroupService)}.GetUserProjects method calling.");
            bool isProjectAssigned = false;
            var userGroupMaps = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(x => x.GroupId == groupId && x.IsAssigned == true);
            // userGroupMaps is not executed on its own. It is composed into this query as an Any
            // subquery, so only users mapped to the group and assigned to the project remain.
            var users = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => userGroupMaps.Any(y => y.UserId == x.UserId) && x.IsAssigned == true && x.ProjectId == selectedProjectId);
            var projects = _unitOfWork.GetRepository<Project>().Queryable();
            // The join with Project also requires that the project row exists; a user map that
            // points to a missing project does not count.
            var projectDetail = users.
                Join(projects, up => up.ProjectId, p => p.ProjectId, (up, p) => new ProjectDetail { ProjectId = up.ProjectId, ProjectName = p.ProjectName }).ToList().Where(x => x.ProjectId == selectedProjectId);
            if (projectDetail.ToList().Count() > 0)
            {
                isProjectAssigned = true;
            }
            _logger.Debug($"{nameof(GroupService)}.GetUserProjects method called.");
            return isProjectAssigned;
        }
        #endregion (-)GroupInformation

        #region (+)GroupRoles
        /// <summary>
        /// Both joins are inner joins. A role with no matching MasterRoleType (matched on RoleType)
        /// or no RoleActivity row is dropped, and a role with two activity rows appears twice. The
        /// result is returned as an unmaterialized query.
        /// </summary>
        public IEnumerable<RoleMapping> GetRoleAndRolesActivity()
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(GetRoleAndRolesActivity)} method calling.");
            var roles = _unitOfWork.GetRepository<Role>().Queryable();
            var roleActivities = _unitOfWork.GetRepository<RoleActivity>().Queryable();
            var masterRoleTypes = _unitOfWork.GetRepository<MasterRoleType>().Queryable();
            var result = roles
                .Join(masterRoleTypes, r => r.RoleType, rt => rt.MasterRoleTypeId, (r, rt) => new { r, rt })
                .Join(roleActivities, h => h.r.RoleId, ra => ra.RoleId, (h, ra) => new RoleMapping
                {
                    RoleId = h.r.RoleId,
                    RoleName = h.r.RoleName,
                    RoleType = h.r.RoleType,
                    RoleTypeName = h.rt.MasterRoleTypeName,
                    Add = ra.Add,
                    Edit = ra.Edit,
                    Delete = ra.Delete,
                    View = ra.View,
                    Allow = ra.Allow
                });
            _logger.Debug($"{nameof(GroupService)}.{nameof(GetRoleAndRolesActivity)} method called.");
            return result;
        }
        /// <summary>
        /// Returns IsValid false, with the reason in Message, when the name fails a check or is
        /// taken. On success it returns IsValid true and Id set to the new group's id.
        /// </summary>
        public MessageInfo SaveNewGroupAndGroupRoles(GroupInformation groupInfo)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(SaveNewGroupAndGroupRoles)} method calling.");
            MessageInfo message = new MessageInfo();
            message.IsValid = false;
            // The name is checked and trimmed first. The trimmed Name is what gets checked for
            // duplicates and stored, so "  Ops " is saved as "Ops".
            var validationMessage = CheckIsNullOrWhiteSpace(groupInfo.GroupName);
            message.Message = validationMessage.Message;
            if (validationMessage.IsValid == false)
                return message;
            // True here means a non-deleted group already uses exactly this name.
            bool isDuplicate = ValidateGroupName(validationMessage.Name);
            if (isDuplicate)
            {
                message.Message = "Group already exists. Please choose correct group name.";
                _logger.Debug($"{nameof(GroupService)}.{nameof(SaveNewGroupAndGroupRoles)} method called.");
                return message;
            }
            // The new group id is used for the role and user rows in the same unit of work. They
            // are persisted together by the single Save and Commit below; the answer reads the id
            // the Save gives the group.
            Group insertedGroup = InsertNewGroup(validationMessage.Name, groupInfo.IsActive);
            long insertedGroupId = insertedGroup.GroupId;
            // GroupRoles and AssignedUsers must not be null: ToList on null throws before Save is
            // reached, so nothing staged by this call is persisted.
            groupInfo.GroupRoles.ToList().ForEach(groupRole =>
            {
                InsertNewGroupRole(insertedGroupId, groupRole);
            });
            groupInfo.AssignedUsers.ToList().ForEach(userId =>
            {
                // Each listed user gets a new map row that is assigned and active; existing maps
                // are not looked up first.
                InsertNewUser(userId, insertedGroupId, true);
            });
            _unitOfWork.Save();
            _unitOfWork.Commit();
            message.IsValid = true;
            message.Id = insertedGroup.GroupId;
            _logger.Debug($"{nameof(GroupService)}.{nameof(SaveNewGroupAndGroupRoles)} method called.");
            return message;
        }

        /// <summary>
        /// Applies the rules in order: null, empty or whitespace-only names are rejected, then
        /// names with no letter. Example: "123" fails the letter check, while " Team A " passes and
        /// Name becomes "Team A". IsValid becomes true, and Name is set, only on the final path.
        /// </summary>
        private Validation CheckIsNullOrWhiteSpace(string groupName)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(CheckIsNullOrWhiteSpace)} method called.");
            Validation validation = new Validation();
            validation.IsValid = false;
            if (string.IsNullOrWhiteSpace(groupName))
            {
                validation.Message = "Space or null not allowed.";
                _logger.Debug($"{nameof(GroupService)}.{nameof(CheckIsNullOrWhiteSpace)} method called.");
                return validation;
            }
            else if (!groupName.Any(x => char.IsLetter(x)))
            {
                validation.Message = "Group name should contain at least one alphabet.";
                _logger.Debug($"{nameof(GroupService)}.{nameof(CheckIsNullOrWhiteSpace)} method called.");
                return validation;
            }
            else if (groupName.Trim().Length < 1)
            {
                validation.Message = "Group name should contain at least one character.";
                _logger.Debug($"{nameof(GroupService)}.{nameof(CheckIsNullOrWhiteSpace)} method called.");
                return validation;
            }
            validation.IsValid = true;
            validation.Name = groupName.Trim();
            _logger.Debug($"{nameof(GroupService)}.{nameof(CheckIsNullOrWhiteSpace)} method called.");
            return validation;
        }

        /// <summary>
        /// Counts non-deleted groups whose name equals groupName exactly, so the name of a
        /// soft-deleted group can be reused.
        /// </summary>
        public bool ValidateGroupName(string groupName)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(ValidateGroupName)} method calling.");
            var groups = _unitOfWork.GetRepository<Group>().Queryable();
            int groupsCount = groups.Count(x => x.GroupName == groupName && x.IsDeleted == false);
            _logger.Debug($"{nameof(GroupService)}.{nameof(ValidateGroupName)} method called.");
            return groupsCount > 0;
        }

        /// <summary>
        /// The entity returned by Insert replaces the local object, and the caller reads GroupId
        /// from that returned instance. IsDeleted keeps its default.
        /// </summary>
        private Group InsertNewGroup(string groupName, bool isActive)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(InsertNewGroup)} method calling.");
            Group group = new Group { GroupName = groupName, IsActive = isActive };
            group = _unitOfWork.GetRepository<Group>().Insert(group);
            _logger.Debug($"{nameof(GroupService)}.{nameof(InsertNewGroup)} method called.");
            return group;
        }
        /// <summary>
        /// GroupId comes from the argument. Only RoleId and the five permission flags are copied
        /// from the incoming role, and IsActive is forced to true.
        /// </summary>
        private GroupRole InsertNewGroupRole(long groupId, GroupRole groupRole)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(InsertNewGroupRole)} method calling.");
            var role = new GroupRole
            {
                GroupId = groupId,
                RoleId = groupRole.RoleId,
                Add = groupRole.Add,
                View = groupRole.View,
                Edit = groupRole.Edit,
                Delete = groupRole.Delete,
                Allow = groupRole.Allow,
                IsActive = true
            };
            role = _unitOfWork.GetRepository<GroupRole>().Insert(role);
            _logger.Debug($"{nameof(GroupService)}.{nameof(InsertNewGroupRole)} method called.");
            return role;
        }
        /// <summary>
        /// Stages one map row and does not save it. The caller persists it through its own Save and
        /// Commit.
        /// </summary>
        public UserGroupMap InsertNewUser(long userId, long groupId, bool isAssigned)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(InsertNewUser)} method calling.");
            var user = new UserGroupMap { UserId = userId, GroupId = groupId, IsAssigned = true, IsActive = true };
            user = _unitOfWork.GetRepository<UserGroupMap>().Insert(user);
            return user;
        }
        /// <summary>
        /// Runs the same name checks as creation but tests duplicates with the group-aware
        /// overload, which returns true when the name is acceptable for this group. Only then does
        /// it stage the group, its users and its roles, in that order, and persist them with one
        /// Save and Commit.
        /// </summary>
        public MessageInfo UpdateGroupAndGroupRoles(GroupInformation groupInfo)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(UpdateGroupAndGroupRoles)} method calling.");
            MessageInfo message = new MessageInfo();
            message.IsValid = false;
            var validationMessage = CheckIsNullOrWhiteSpace(groupInfo.GroupName);
            message.Message = validationMessage.Message;
            if (validationMessage.IsValid == false)
                return message;
            // The trimmed name is written back into groupInfo, so UpdateGroup stores the trimmed
            // form.
            groupInfo.GroupName = validationMessage.Name;
            bool isDuplicate = ValidateGroupName(groupInfo.GroupId, groupInfo.GroupName);
            if (!isDuplicate)
            {
                message.Message = "Group already exists. Please choose correct group name.";
                _logger.Debug($"{nameof(GroupService)}.{nameof(UpdateGroupAndGroupRoles)} method called.");
                return message;
            }
            UpdateGroup(groupInfo);
            UpdateGroupUsers(groupInfo);
            UpdateGroupRoles(groupInfo);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            message.IsValid = true;
            _logger.Debug($"{nameof(GroupService)}.{nameof(UpdateGroupAndGroupRoles)} method called.");
            return message;
        }

        /// <summary>
        /// Returns true when no non-deleted group uses the name, or when the group using it is
        /// groupId itself. Example: if group 5 is named "Ops", renaming it "Ops" gives a count of 1
        /// and true. Renaming it "Dev" while group 7 owns "Dev" finds the name with a count of 0
        /// and gives false. An unused name returns true early.
        /// </summary>
        private bool ValidateGroupName(long groupId, string groupName)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(ValidateGroupName)} method calling.");
            var groups = _unitOfWork.GetRepository<Group>().Queryable().Where(x => x.IsDeleted == false);
            int groupsCount = groups.Count(x => x.GroupId == groupId && x.GroupName == groupName && x.IsDeleted == false);
            var groupNames = groups.Select(x => x.GroupName);
            if (!groupNames.Contains(groupName))
                return true;
            _logger.Debug($"{nameof(GroupService)}.{nameof(ValidateGroupName)} method called.");
            return groupsCount > 0;
        }

        /// <summary>
        /// There is no IsDeleted filter, so a soft-deleted group is found too. Returns null when no
        /// row matches.
        /// </summary>
        private Group GetGroupByGroupId(long groupId)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(GetGroupByGroupId)} method called.");
            return _unitOfWork.GetRepository<Group>().Queryable().FirstOrDefault(x => x.GroupId == groupId);
        }

        /// <summary>
        /// Copies only the name and the active flag onto the stored row. Returns false and stages
        /// nothing when the id has no row.
        /// </summary>
        private bool UpdateGroup(GroupInformation groupInfo)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(UpdateGroup)} method calling.");
            var group = GetGroupByGroupId(groupInfo.GroupId);
            if (group == null)
                return false;
            group.GroupName = groupInfo.GroupName;
            group.IsActive = groupInfo.IsActive;
            _unitOfWork.GetRepository<Group>().Update(group);
            _logger.Debug($"{nameof(GroupService)}.{nameof(UpdateGroup)} method called.");
            return true;
        }

        /// <summary>
        /// Upserts each incoming role, keyed by group id and role id. A matching row has its five
        /// flags overwritten, and a missing one is inserted. Rows in the database that are not in
        /// the incoming list are left unchanged.
        /// </summary>
        private void UpdateGroupRoles(GroupInformation groupInfo)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(UpdateGroupRoles)} method calling.");
            groupInfo.GroupRoles.ToList().ForEach(groupRole =>
            {
                var fromDB = _unitOfWork.GetRepository<GroupRole>().Queryable().FirstOrDefault(x => x.GroupId == groupInfo.GroupId && x.RoleId == groupRole.RoleId);
                if (fromDB != null)
                {
                    fromDB.Add = groupRole.Add;
                    fromDB.Edit = groupRole.Edit;
                    fromDB.Delete = groupRole.Delete;
                    fromDB.View = groupRole.View;
                    fromDB.Allow = groupRole.Allow;
                    _unitOfWork.GetRepository<GroupRole>().Update(fromDB);
                }
                else
                    InsertNewGroupRole(groupInfo.GroupId, groupRole);
            });
            _logger.Debug($"{nameof(GroupService)}.{nameof(UpdateGroupRoles)} method called.");
        }

        /// <summary>
        /// Makes the assigned users match AssignedUsers without saving; the changes persist through
        /// the caller's Save. Example: assigned {1,2,3} and incoming [2,3,4] clear the flag on 1,
        /// keep 2 and 3, and insert 4. The returned count stays 0.
        /// </summary>
        public int UpdateGroupUsers(GroupInformation groupInfo)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(UpdateGroupUsers)} method calling.");
            int result = 0;
            // Only currently assigned rows are compared. A returning user whose old row was
            // unassigned gets a fresh row instead of having the old one reactivated.
            var existingUserGroupMap = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(x => x.GroupId == groupInfo.GroupId && x.IsAssigned == true);
            var newUserGroupMap = groupInfo.AssignedUsers.ToList();
            existingUserGroupMap.ToList().ForEach(oldUser =>
            {
                if (!newUserGroupMap.Contains(oldUser.UserId))
                {
                    oldUser.IsAssigned = false;
                    _unitOfWork.GetRepository<UserGroupMap>().Update(oldUser);
                }
                else
                {
                    // Removing matched ids leaves only the users who still need new rows. Remove
                    // drops one occurrence, so with incoming [4,4] and user 4 already assigned,
                    // one 4 is left and gets a new row.
                    newUserGroupMap.Remove(oldUser.UserId);
                }
            });
            newUserGroupMap.ForEach(newUserId =>
            {
                var newUser = new UserGroupMap
                {
                    UserId = newUserId,
                    GroupId = groupInfo.GroupId,
                    IsAssigned = true,
                    IsActive = true
                };
                newUser = _unitOfWork.GetRepository<UserGroupMap>().Insert(newUser);
            });
            _logger.Debug($"{nameof(GroupService)}.{nameof(UpdateGroupUsers)} method called.");
            return result;
        }

        /// <summary>
        /// Returns a RoleDependency listing blocking user names when the group still has assigned
        /// users. Otherwise it soft-deletes the group and returns null, so callers treat null as
        /// success.
        /// </summary>
        public RoleDependency DeleteGroupAndGroupRoles(long groupId)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(DeleteGroupAndGroupRoles)} method calling.");
            RoleDependency roleDependents = new RoleDependency();
            // Any user with an assigned map to this group blocks the delete, and nothing is staged
            // in that case.
            roleDependents.UserRoles = GetAllUserGroupDependency(groupId);
            if (roleDependents.UserRoles.Count() != 0)
            {
                _logger.Debug($"{nameof(GroupService)}.{nameof(DeleteGroupAndGroupRoles)} method called.");
                return roleDependents;
            }

            // The group and its role rows are flagged deleted and persisted together by the single
            // Save and Commit.
            DeleteGroup(groupId);
            DeleteGroupRoles(groupId);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug($"{nameof(GroupService)}.{nameof(DeleteGroupAndGroupRoles)} method called.");
            return null;
        }

        /// <summary>
        /// Gathers the names of users with an assigned map to the group. User rows are not filtered
        /// by deleted or active state, so every such map counts.
        /// </summary>
        private string[] GetAllUserGroupDependency(long groupId)
        {
            var user = _unitOfWork.GetRepository<User>().Queryable();
            var usergroupmap = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(x => x.IsAssigned == true);
            var group = _unitOfWork.GetRepository<Group>().Queryable().Where(x => x.GroupId == groupId);
            var userName = group.Join(usergroupmap, g => g.GroupId, ug => ug.GroupId, (g, ug) => new { g, ug })
                .Join(user, h => h.ug.UserId, u => u.UserId, (h, u) => u.UserName).ToArray();
            return userName;
        }

        private bool DeleteGroup(long groupId)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(DeleteGroup)} method calling.");
            var group = GetGroupByGroupId(groupId);
            if (group == null)
                return false;
            group.IsDeleted = true;
            _unitOfWork.GetRepository<Group>().Update(group);
            _logger.Debug($"{nameof(GroupService)}.{nameof(DeleteGroup)} method called.");
            return true;
        }

        /// <summary>
        /// Flags every role row of the group as deleted, including rows that are already flagged.
        /// </summary>
        private bool DeleteGroupRoles(long groupId)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(DeleteGroupRoles)} method calling.");
            var fromDB = _unitOfWork.GetRepository<GroupRole>().Queryable().Where(x => x.GroupId == groupId);
            if (fromDB == null)
                return false;
            fromDB.ToList().ForEach(groupRole =>
            {
                groupRole.IsDeleted = true;
                _unitOfWork.GetRepository<GroupRole>().Update(groupRole);
            });
            _logger.Debug($"{nameof(GroupService)}.{nameof(DeleteGroupRoles)} method called.");
            return true;
        }

        /// <summary>
        /// Saves and commits immediately. It finds the group whether or not it is soft-deleted, and
        /// returns false only when no row exists.
        /// </summary>
        public bool ActiveOrInActiveGroup(long groupId, bool isActive)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(ActiveOrInActiveGroup)} method calling.");
            var group = _unitOfWork.GetRepository<Group>().Queryable().FirstOrDefault(x => x.GroupId == groupId);
            if (group == null)
                return false;
            group.IsActive = isActive;
            _unitOfWork.GetRepository<Group>().Update(group);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug($"{nameof(GroupService)}.{nameof(ActiveOrInActiveGroup)} method called.");
            return true;
        }
        #endregion (-)GroupInformation
        /// <summary>
        /// The result codes are: 1 when maps were inserted for every assigned project user, 2 when
        /// assigned maps were cleared, and 0 when nothing changed (no assigned project users, an
        /// assign while some map already exists, or an unassign with none).
        /// </summary>
        public int AssignedOrUnassignedGroupToProjectUser(long groupId, long projectId, bool isAssigned)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(AssignedOrUnassignedGroupToProjectUser)} method calling.");
            int result = 0;
            var projectUserIds = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.ProjectId == projectId && x.IsAssigned == true);
            if (projectUserIds.Count() == 0)
            {
                return result;
            }
            // Selects the assigned maps between this group and the users assigned to the project.
            var usergroupmap = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(x => x.GroupId == groupId && projectUserIds.Any(y => y.UserId == x.UserId) && x.IsAssigned == true);

            if (isAssigned)
            {
                // Assigning is all or nothing: rows are inserted only when none of the project's
                // users is already mapped to the group. If even one is, nothing happens and 0 is
                // returned.
                if (usergroupmap.Count() == 0)
                {
                    projectUserIds.ToList().ForEach(userMap =>
                    {
                        var userGroup = new UserGroupMap
                        {
                            GroupId = groupId,
                            UserId = userMap.UserId,
                            IsAssigned = true,
                            IsActive = true
                        };
                        userGroup = _unitOfWork.GetRepository<UserGroupMap>().Insert(userGroup);
                    });
                    result = 1;
                    _unitOfWork.Save();
                    _unitOfWork.Commit();
                }
            }
            else
            {
                // If group is not assigned for user then no need to do anything to UnAssign it.
                if (usergroupmap.Count() == 0)
                    return result;
                // This helper saves and commits by itself, which is why this branch has no Save of
                // its own.
                UpdateAssignedFlagforGroup(usergroupmap, isAssigned);
                _logger.Debug($"{nameof(GroupService)}.{nameof(AssignedOrUnassignedGroupToProjectUser)} method called.");
                result = 2;
            }

            return result;
        }

        /// <summary>
        /// Takes the query as dynamic. Enumerating it runs the query, and each resulting map gets
        /// the flag and an update before one Save and Commit.
        /// </summary>
        private void UpdateAssignedFlagforGroup(dynamic usergroupmap, bool isAssigned)
        {
            foreach (var currentUserGroupMap in usergroupmap)
            {
                currentUserGroupMap.IsAssigned = isAssigned;
                _unitOfWork.GetRepository<UserGroupMap>().Update(currentUserGroupMap);
            }
            _unitOfWork.Save();
            _unitOfWork.Commit();
        }

        /// <summary>
        /// Lists the assigned members that are neither deleted nor inactive. Each entry is marked
        /// assigned with the "Remove User" label.
        /// </summary>
        public IEnumerable<UserInformation> GetUserForSelectedGroup(long groupId)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(GetUserForSelectedGroup)} method calling.");
            var usergroupmap = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(x => x.GroupId == groupId && x.IsAssigned);
            var users = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.IsDeleted == false);
            var userInformations = usergroupmap.Join(users, up => up.UserId, u => u.UserId, (up, u)
                                                    => new UserInformation()
                                                    {
                                                        UserId = up.UserId,
                                                        UserName = u.UserName,
                                                        IsActive = u.IsActive,
                                                        DomainName = u.DomainName,
                                                        IsActiveDesc = u.IsActive == true ? "Active" : "Inactive",
                                                        IsAssigned = true,
                                                        IsAssignedDesc = "Remove User"
                                                    }).Where(x => x.IsActive).ToList();
            _logger.Debug($"{nameof(GroupService)}.{nameof(GetUserForSelectedGroup)} method called.");
            return userInformations;
        }

        /// <summary>
        /// Returns 1 when a new map was inserted, 2 when an existing assigned map was cleared, and
        /// 0 otherwise. Only assigned rows are looked up, so assigning again after an unassignment
        /// inserts a new row.
        /// </summary>
        public int AssignedOrUnassignedUserToGroup(long userId, long groupId, bool isAssigned)
        {
            _logger.Debug($"{nameof(GroupService)}.AssignedOrUnassignedUserToUser method calling.");
            int result = 0;
            var fromDb = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(x => x.GroupId == groupId && x.UserId == userId && x.IsAssigned == true).FirstOrDefault();
            if (isAssigned)
            {
                if (fromDb == null)
                {
                    var userGroupMaps = new UserGroupMap() { UserId = userId, GroupId = groupId, IsAssigned = true, IsActive = true };
                    userGroupMaps = _unitOfWork.GetRepository<UserGroupMap>().Insert(userGroupMaps);
                    result = 1;
                    _unitOfWork.Save();
                    _unitOfWork.Commit();
                }
            }
            else
            {
                if (fromDb == null)
                    return result;
                fromDb.IsAssigned = isAssigned;
                _unitOfWork.GetRepository<UserGroupMap>().Update(fromDb);
                _logger.Debug($"{nameof(GroupService)}.AssignedOrUnassignedUserToUser method called.");
                result = 2;
                _unitOfWork.Save();
                _unitOfWork.Commit();
            }

            return result;
        }

        public IEnumerable<UserInformation> GetAllUserForSelectedGroup(long groupId)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(GetAllUserForSelectedGroup)} method calling.");
            // Lists every active, non-deleted user, each flagged as a member of the group or not.
            var users = _unitOfWork.GetRepository<User>().Queryable().Where(u => u.IsDeleted == false && u.IsActive == true);
            var usergroupmap = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(x => x.GroupId == groupId && x.IsAssigned);
            var allUsers = users.Select(u => new UserInformation
            {
                UserId = u.UserId,
                UserName = u.UserName,
                IsActive = u.IsActive,
                IsActiveDesc = u.IsActive == true ? "Active" : "Inactive",
                DomainName = u.DomainName
            }).ToList();
            allUsers.ForEach(user =>
            {
                // The map query is run again for each user, and any assigned row for that user id
                // marks the user as a member.
                user.IsAssigned = (usergroupmap.ToList().Where(x => x.UserId == user.UserId).Count() > 0) ? true : false;
                user.IsAssignedDesc = user.IsAssigned ? "Remove User" : "Add User";
            });
            _logger.Debug($"{nameof(GroupService)}.{nameof(GetAllUserForSelectedGroup)} method called.");
            return allUsers.Where(x => x.IsActive == true);
        }

        /// <summary>
        /// Runs the same name checks as group creation, as a dry run that writes nothing.
        /// </summary>
        public MessageInfo ValidateNewGroupName(string groupName)
        {
            _logger.Debug($"{nameof(GroupService)}.{nameof(ValidateNewGroupName)} method calling.");
            MessageInfo message = new MessageInfo();
            message.IsValid = false;
            var validationMessage = CheckIsNullOrWhiteSpace(groupName);
            message.Message = validationMessage.Message;
            if (validationMessage.IsValid == false)
                return message;
            bool isDuplicate = ValidateGroupName(groupName);
            if (isDuplicate)
            {
                message.Message = "Group already exists. Please choose correct group name.";
                _logger.Debug($"{nameof(GroupService)}.{nameof(ValidateNewGroupName)} method called.");
                return message;
            }
            message.IsValid = true;
            _logger.Debug($"{nameof(GroupService)}.{nameof(ValidateNewGroupName)} method called.");
            return message;
        }
    }
}
