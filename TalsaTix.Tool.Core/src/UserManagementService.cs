/*
 * Manages application user accounts, their group and project assignments and their role rights,
 * and lists Active Directory users. Reads query repositories taken from the shared unit of work,
 * filter out soft-deleted rows and map entities into lightweight detail objects. Passwords are
 * encrypted through the encryption service before they are stored and decrypted again when users
 * are listed. Writes stage Insert and Update calls on those repositories and then call Save
 * followed by Commit on the same unit of work, except for new project assignments, which go
 * through a stored procedure. Users are removed by setting IsDeleted, and assignments by clearing
 * IsAssigned, so a later reassignment can reuse the old mapping row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Auth;
using TalsaTix.Tool.Abstractions.Messages;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices.ActiveDirectory;

namespace TalsaTix.Tool.Core
{
    public class UserManagementService : IUserManagementService
    {
        /// <summary>
        /// Shared unit of work that supplies every entity repository and is saved and committed
        /// once at the end of each write path.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        /// <summary>
        /// Directory authenticator; it is used only by ChangePassword to check the current
        /// credentials.
        /// </summary>
        private readonly ILdapAuthenticationService _authService;
        /// <summary>
        /// Encrypts passwords before they are stored and decrypts them for GetAllUsers.
        /// </summary>
        private readonly IEncryptionService _encryptionService;
        /// <summary>
        /// Runs the stored procedure that sets up a user's project assignment, outside the entity
        /// repositories.
        /// </summary>
        private readonly IGenericStoredProcRepository _genericStoredProcedureRepository;

        public UserManagementService(IUnitOfWork unitOfWork, ILogger logger, ILdapAuthenticationService authService, IEncryptionService encryptionService, IGenericStoredProcRepository genericStoredProcedureRepository)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _authService = authService;
            _encryptionService = encryptionService;
            _genericStoredProcedureRepository = genericStoredProcedureRepository;
        }

        /*Method to get All User List*/
        public IEnumerable<UserInformation> GetAllUsers()
        {
            // Loads every non-deleted user into memory, so the ordering and projection below run
            // as LINQ to Objects. Users are ordered by the date part of CreatedDate, newest first,
            // with ties ordered by user name. Users created at 09:00 and 17:00 on the same day
            // therefore sort alphabetically.
            _logger.Debug("UserManagementService.GetAllUsers method calling.");

            var userEntities = _unitOfWork.GetRepository<User>().Queryable()
                                          .Where(u => !u.IsDeleted);

            var userList = userEntities.ToList().OrderByDescending(x => x.CreatedDate.Date)
                                       .ThenBy(x1 => x1.UserName)
                                       .Select(u => new UserInformation
                                       {
                                           UserId = u.UserId,
                                           UserName = u.UserName,
                                           FirstName = u.FirstName,
                                           LastName = u.LastName,
                                           EmailAddress = u.EmailAddress,
                                           IsActive = u.IsActive,
                                           IsActiveDesc = u.IsActive == true ? "Active" : "Inactive",
                                           DomainName = u.DomainName,
                                           UserPassword = u.UserPassword
                                       }).ToList();

            // Enriches each user after projection: decrypts the stored password and attaches group
            // and project lists. The comma-joined name strings call GetUserGroups and
            // GetUserProjects a second time, so each user costs four extra queries.
            userList.ForEach(user =>
            {
                user.UserPassword = PasswordDecrypt(user.UserPassword);
                user.GroupDetails = GetUserGroups(user.UserId);
                user.ProjectDetails = GetUserProjects(user.UserId);
                user.UserProjectList = string.Join(",", GetUserProjects(user.UserId).Select(p => p.ProjectName.ToString()));
                user.UserGroupList = string.Join(",", GetUserGroups(user.UserId).Select(p => p.GroupName.ToString()));
            });
            _logger.Debug("UserManagementService.GetAllUsers method called.");
            return userList;
        }

        /// <summary>
        /// Returns null for a null, empty or whitespace-only stored password instead of passing it
        /// to the decryptor.
        /// </summary>
        private string PasswordDecrypt(string password)
        {
            _logger.Debug("UserManagementService.PasswordDecrypt method called.");
            if (string.IsNullOrWhiteSpace(password))
                return null;
            else
                return _encryptionService.DecryptText(password);
        }

        /// <summary>
        /// Returns only mappings still flagged IsAssigned, joined to Group to pick up each name.
        /// Unassigned or missing groups do not appear.
        /// </summary>
        private IEnumerable<GroupDetail> GetUserGroups(long userId)
        {
            _logger.Debug("UserManagementService.GetUserGroups method calling.");
            var userGroups = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(x => x.UserId == userId && x.IsAssigned == true);
            var groups = _unitOfWork.GetRepository<Group>().Queryable();

            var result = userGroups.Join(groups,
                ug => ug.GroupId,
                g => g.GroupId,
                (ug, g) => new GroupDetail()
                {
                    GroupId = ug.GroupId,
                    GroupName = g.GroupName
                });
            _logger.Debug("UserManagementService.GetUserGroups method called.");
            return result.ToList();
        }


        /// <summary>
        /// Same join pattern as GetUserGroups, over project mappings and projects. ToList forces
        /// the query to run before the result is returned.
        /// </summary>
        private IEnumerable<ProjectDetail> GetUserProjects(long userId)
        {
            _logger.Debug("UserManagementService.GetUserProjects method calling.");
            var userProjects = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.UserId == userId && x.IsAssigned == true);
            var projects = _unitOfWork.GetRepository<Project>().Queryable();

            var result = userProjects.Join(projects,
                up => up.ProjectId,
                p => p.ProjectId,
                (up, p) => new ProjectDetail()
                {
                    ProjectId = up.ProjectId,
                    ProjectName = p.ProjectName
                });
            _logger.Debug("UserManagementService.GetUserProjects method called.");
            return result.ToList();
        }

        /*Method to create new user*/
        public MessageInfo CreateUser(UserInformation request)
        {
            // Rejects a user name already held by a non-deleted user. In that check a true result
            // means the name is taken. Otherwise it inserts the user, assigns groups, saves and
            // commits, and only then sets up projects through the stored procedure.
            _logger.Debug("UserManagementService.SaveUserDetail method calling.");
            MessageInfo message = new MessageInfo();
            bool isValidUser = ValidateUserName(request.UserName);
            if (isValidUser)
            {
                message.Message = "User already exists. Please choose correct user name.";
                message.IsValid = false;
                _logger.Debug("UserManagementService.SaveUserDetail method called.");
                return message;
            }
            else
            {
                var user = SaveNewUser(request);

                // With no groups requested, the user goes into the group whose name is "default"
                // in any letter case. FirstOrDefault yields group id 0 if no such undeleted group
                // exists.
                if (!request.GroupDetails.Any())
                {
                    var defaultGroupId = _unitOfWork.GetRepository<Group>().Queryable().Where(g => !g.IsDeleted && g.GroupName.ToLower() == "default").Select(y => y.GroupId).FirstOrDefault();
                    var result = SaveUserGroups(user.UserId, defaultGroupId);
                }
                else
                {
                    foreach (var group in request.GroupDetails)
                    {
                        var result = SaveUserGroups(user.UserId, group.GroupId);
                    }
                }
                // The user and group-map inserts are persisted here. Project setup below uses the
                // stored-procedure repository, which is not part of this Save and Commit.
                _unitOfWork.Save();
                _unitOfWork.Commit();

                foreach (var project in request.ProjectDetails)
                {
                    var id = SetupUserProject(project.ProjectId, user.UserId);
                }

                message.IsValid = true;
            }
            _logger.Debug("UserManagementService.SaveUserDetail method called.");
            return message;
        }

        /// <summary>
        /// Calls sUserProjectSetup with UserId and ProjectId and returns the value from
        /// ExecuteNonQuery. The catch block rethrows unchanged, so errors reach the caller as they
        /// are.
        /// </summary>
        private long SetupUserProject(long projectId, long userId)
        {
            long result = 0;
            try
            {
                _logger.Debug("UserManagementService.SetupUserProject method calling.");
                var parameters = new ProcParameter[]
                {
                    new ProcParameter{Name = "UserId",Value= userId},
                    new ProcParameter{Name = "ProjectId", Value= projectId}
                };

                result = _genericStoredProcedureRepository.ExecuteNonQuery("sUserProjectSetup", parameters);


                _logger.Debug("UserManagementService.SetupUserProject method called.");
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }

        /*Method to validate user name.*/
        private bool ValidateUserName(string userName)
        {
            // Counts non-deleted users with exactly this name. It returns true when one or more
            // exist, which makes CreateUser reject the request.
            _logger.Debug("UserManagementService.ValidateUserName method calling.");
            var isValidUser = _unitOfWork.GetRepository<User>().Queryable().Count(x => x.UserName == userName && !x.IsDeleted) > 0 ? true : false;
            _logger.Debug("UserManagementService.ValidateUserName method called.");
            return isValidUser;
        }

        /// <summary>
        /// Builds the entity from the request and encrypts the password only when one is supplied.
        /// IsNewUser is true whenever DomainName is non-null.
        /// </summary>
        private User SaveNewUser(UserInformation request)
        {
            _logger.Debug("UserManagementService.SaveNewUser method calling.");
            var newUser = new User
            {
                FirstName = request.FirstName,
                LastName = request.LastName,
                UserName = request.UserName,
                DomainName = request.DomainName,
                EmailAddress = request.EmailAddress,
                UserPassword = request.UserPassword == null ? null : PasswordEncrypt(request.UserPassword),
                IsActive = request.IsActive,
                IsNewUser = request.DomainName != null ? true : false
            };

            newUser = _unitOfWork.GetRepository<User>().Insert(newUser);
            _logger.Debug("UserManagementService.SaveNewUser method called.");
            return (newUser);
        }

        /// <summary>
        /// Inserts a mapping that is active and assigned. The result reports only whether Insert
        /// returned a non-null entity.
        /// </summary>
        private bool SaveUserGroups(long userId, long groupId)
        {
            _logger.Debug("UserManagementService.SaveUserGroups method calling.");
            UserGroupMap newUserGroupMap = new UserGroupMap
            {
                UserId = userId,
                GroupId = groupId,
                IsActive = true,
                IsAssigned = true
            };

            newUserGroupMap = _unitOfWork.GetRepository<UserGroupMap>().Insert(newUserGroupMap);
            _logger.Debug("UserManagementService.SaveUserGroups method called.");
            return newUserGroupMap != null ? true : false;
        }

        private bool SaveUserProjects(long userId, long projectId)
        {
            _logger.Debug("UserManagementService.SaveUserProjects method calling.");
            var newUserProjectMap = new UserProjectMap
            {
                UserId = userId,
                ProjectId = projectId,
                IsActive = true
            };

            newUserProjectMap = _unitOfWork.GetRepository<UserProjectMap>().Insert(newUserProjectMap);

            _logger.Debug("UserManagementService.SaveUserProjects method called.");
            return newUserProjectMap != null ? true : false;
        }

        /*Method to delete user*/
        public UserDependency DeleteUser(long userId)
        {
            // Looks up the user by id. The built-in "UserAdmin" account can never be deleted.
            _logger.Debug("UserManagementService.DeleteUser method calling.");
            var user = _unitOfWork.GetRepository<User>()
                                  .Queryable().FirstOrDefault(x => x.UserId == userId);

            UserDependency message = new UserDependency();

            if (user.UserName == "UserAdmin")
            {
                message.IsValid = false;
                message.Message = "Can't Delete a system administrator.";
                _logger.Debug("UserManagementService.DeleteUser method called.");
                return message;
            }

            // The user name and the assigned project and group names are always filled in, so the
            // caller can show what blocks the deletion.
            message.UserName = user.UserName;
            message.ProjectRoles = GetAllUserProjectDependency(userId);
            message.GroupRoles = GetAllUserGroupDependency(userId);

            // && binds tighter than ||, so deletion is blocked when any project is assigned or
            // when the first group name is not "Default". Groups ["Default"] with no projects
            // proceed to soft delete. Groups ["Admin"] return early with IsValid left unset. Only
            // element 0 of the group list is checked.
            if (message.GroupRoles.Length > 0 && message.GroupRoles[0] != "Default" || message.ProjectRoles.Length > 0)
            {
                _logger.Debug("UserManagementService.DeleteUser method called.");
                return message;
            }
            else
            {
                // Soft delete: the row stays and is only flagged IsDeleted, which every user query
                // here filters on.
                user.IsDeleted = true;
                _unitOfWork.GetRepository<User>().Update(user);
                _unitOfWork.Save();
                _unitOfWork.Commit();

                message.IsValid = true;
            }
            _logger.Debug("UserManagementService.DeleteUser method called.");
            return message;
        }

        /// <summary>
        /// Three-way join from the user through assigned project mappings to project names. It
        /// returns an empty array when the user has no assigned projects.
        /// </summary>
        private string[] GetAllUserProjectDependency(long userId)
        {
            var user = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserId == userId);
            var userProjectMap = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.IsAssigned == true);
            var project = _unitOfWork.GetRepository<Project>().Queryable();

            var result = from u in user
                         join up in userProjectMap on u.UserId equals up.UserId
                         join p in project on up.ProjectId equals p.ProjectId
                         select p.ProjectName;

            return result.ToArray();
        }

        /// <summary>
        /// Mirrors the project dependency query for groups. Group names come back in whatever order
        /// the query yields, and DeleteUser inspects the first one.
        /// </summary>
        private string[] GetAllUserGroupDependency(long userId)
        {
            var user = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserId == userId);
            var userGroupMap = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(x => x.IsAssigned == true);
            var group = _unitOfWork.GetRepository<Group>().Queryable();

            var result = from u in user
                         join ug in userGroupMap on u.UserId equals ug.UserId
                         join g in @group on ug.GroupId equals g.GroupId
                         select g.GroupName;

            return result.ToArray();
        }

        /*Method to active or inactive user*/
        public MessageInfo ActiveOrInActiveUser(long userId, bool isActive)
        {
            // Returns IsValid false with no message for an unknown id. For "UserAdmin" it returns
            // IsValid false with a message. Otherwise it sets the active flag and commits.
            _logger.Debug("UserManagementService.DeleteUser method calling.");
            var message = new MessageInfo();
            var user = _unitOfWork.GetRepository<User>().Queryable().FirstOrDefault(x => x.UserId == userId);
            message.IsValid = false;
            if (user == null)
                return message;

            else if (user.UserName == "UserAdmin")
            {
                message.Message = "Can't Deactivate a system administrator.";
                return message;
            }

            user.IsActive = isActive;
            _unitOfWork.GetRepository<User>().Update(user);
            _unitOfWork.Save();
            _unitOfWork.Commit();

            message.IsValid = true;
            _logger.Debug("UserManagementService.ActiveOrInActiveUser method called.");
            return message;
        }

        /*Method to update user details*/
        public MessageInfo UpdateUserDetails(UserInformation request)
        {
            // Validation, the user update, group reconciliation and project reconciliation all
            // stage changes. A single Save and Commit at the end persists them together.
            _logger.Debug("UserManagementService.UpdateUserDetails method calling.");
            var message = new MessageInfo();
            var validateUser = ValidateUserName(request.UserId, request.UserName);
            if (!validateUser)
            {
                message.Message = "User already exists. Please choose correct user name.";
                message.IsValid = false;
                _logger.Debug("UserManagementService.UpdateUserDetails method called.");
                return message;
            }

            var result = UpdateUser(request);
            message.IsValid = false;
            if (!result)
                return message;
            else
            {
                var requestGroupIds = request.GroupDetails.Select(x => x.GroupId);
                // With no groups requested, every mapping outside the default group is unassigned,
                // and the default group is then assigned. First throws InvalidOperationException
                // if no undeleted group named "default" exists.
                if (!request.GroupDetails.Any())
                {
                    var defaultGroupId = _unitOfWork.GetRepository<Group>().Queryable().Where(g => !g.IsDeleted && g.GroupName.ToLower() == "default").Select(x => x.GroupId);
                    RemoveExistingUserGroup(request.UserId, defaultGroupId);
                    UpdateUserGroup(request.UserId, defaultGroupId.First());
                }
                else
                {
                    // Unassigns mappings for groups not in the request, then makes sure each
                    // requested group is assigned.
                    RemoveExistingUserGroup(request.UserId, requestGroupIds);
                    request.GroupDetails.ToList().ForEach(group =>
                    {
                        UpdateUserGroup(request.UserId, group.GroupId);
                    });
                }


                // Projects are reconciled the same way. An empty request list unassigns all of the
                // user's projects.
                var requestProjectIds = request.ProjectDetails.Select(x => x.ProjectId);
                RemoveExistingUserProject(request.UserId, requestProjectIds);
                request.ProjectDetails.ToList().ForEach(project =>
                {
                    UpdateUserProject(request.UserId, project.ProjectId);
                });
                _unitOfWork.Save();
                _unitOfWork.Commit();
                message.IsValid = true;
                _logger.Debug("UserManagementService.UpdateUserDetails method called.");
                return message;
            }
        }

        /*Method overload to validate user name.*/
        private bool ValidateUserName(long userId, string userName)
        {
            // Returns true if no non-deleted user holds the name, or if the holder is this same
            // user id. Example: renaming user 5 to "bob" while user 9 is "bob" gives Contains true
            // and count 0, so it returns false.
            _logger.Debug("UserManagementService.ValidateUserName method calling.");
            var userRepository = _unitOfWork.GetRepository<User>().Queryable().Where(x => !x.IsDeleted);
            var result = userRepository.Count(x => x.UserName == userName && x.UserId == userId && !x.IsDeleted);

            var userNameResult = userRepository.Select(x => x.UserName);
            if (!userNameResult.Contains(userName))
                return true;

            _logger.Debug("UserManagementService.ValidateUserName method called.");
            return result > 0;
        }

        /*Method to update user*/
        private bool UpdateUser(UserInformation request)
        {
            // Reads the target user and resolves the editor's id from ModifiedBy. The id is 0 when
            // no such non-deleted user exists.
            _logger.Debug("UserManagementService.UpdateUser method calling.");
            var userInfo = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserId == request.UserId).FirstOrDefault();
            var modifiedUserId = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserName == request.ModifiedBy && !x.IsDeleted).Select(y => y.UserId).FirstOrDefault();
            var encryptPassword = default(string);
            if (userInfo == null)
                return false;

            // When someone other than the user supplies a password whose encrypted form differs
            // from the stored one, IsNewUser is cleared. A matching value is seen only if
            // EncryptText gives the same output for the same input.
            if (modifiedUserId != userInfo.UserId)
            {
                if (request.UserPassword != null)
                {
                    encryptPassword = PasswordEncrypt(request.UserPassword);

                    if (userInfo.UserPassword != encryptPassword)
                        userInfo.IsNewUser = false;
                }
            }
            

            userInfo.FirstName = request.FirstName;
            userInfo.LastName = request.LastName;
            userInfo.UserName = request.UserName;
            userInfo.EmailAddress = request.EmailAddress;
            userInfo.DomainName = request.DomainName;
            // The stored password is always replaced. A null request password stores null, and any
            // other value is stored encrypted.
            userInfo.UserPassword = request.UserPassword == null ? request.UserPassword : PasswordEncrypt(request.UserPassword);
            userInfo.IsActive = request.IsActive;
           
            _unitOfWork.GetRepository<User>().Update(userInfo);
            _logger.Debug("UserManagementService.UpdateUser method called.");
            return true;
        }

        /// <summary>
        /// Three steps keep one live mapping per user and group: if an assigned mapping exists,
        /// nothing changes. Otherwise an unassigned mapping is reassigned, and only as a last
        /// resort a new row is inserted.
        /// </summary>
        private bool UpdateUserGroup(long userId, long groupId)
        {
            _logger.Debug("UserManagementService.UpdateUserGroup method calling.");
            var userGroupMap = _unitOfWork.GetRepository<UserGroupMap>().Queryable()
                                          .Where(x => x.UserId == userId && x.GroupId == groupId && x.IsAssigned == true)
                                          .FirstOrDefault();
            if (userGroupMap != null) return true;

            var result = UpdateExistingUserGroup(userId, groupId);
            if (result) return true;

            var SaveResult = SaveUserGroups(userId, groupId);
            if (SaveResult) return true;
            _logger.Debug("UserManagementService.UpdateUserGroup method called.");
            return false;
        }

        /// <summary>
        /// Re-flags the first unassigned mapping for this pair. It returns false when none exists,
        /// so the caller inserts a new one.
        /// </summary>
        private bool UpdateExistingUserGroup(long userId, long groupId)
        {
            _logger.Debug("UserManagementService.UpdateExistingUserGroup method calling.");
            var userGroupMap = _unitOfWork.GetRepository<UserGroupMap>().Queryable()
                                          .Where(x => x.UserId == userId && x.GroupId == groupId && x.IsAssigned == false)
                                          .FirstOrDefault();
            if (userGroupMap == null) return false;
            userGroupMap.IsAssigned = true;
            _unitOfWork.GetRepository<UserGroupMap>().Update(userGroupMap);
            _logger.Debug("UserManagementService.UpdateExistingUserGroup method called.");
            return true;
        }

        /// <summary>
        /// Clears IsAssigned on all of the user's mappings whose group is not in groupIds,
        /// including mappings that are already unassigned.
        /// </summary>
        private bool RemoveExistingUserGroup(long userId, IEnumerable<long> groupIds)
        {
            _logger.Debug("UserManagementService.RemoveExistingUserGroup method calling.");
            var userGroups = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(x => x.UserId == userId && !groupIds.Contains(x.GroupId)).ToList();
            userGroups.ForEach(userGroup =>
            {
                userGroup.IsAssigned = false;
                _unitOfWork.GetRepository<UserGroupMap>().Update(userGroup);
            });
            _logger.Debug("UserManagementService.RemoveExistingUserGroup method called.");
            return true;
        }

        /// <summary>
        /// Same reuse order as UpdateUserGroup, but a missing mapping is created through the stored
        /// procedure. It returns true in every case.
        /// </summary>
        private bool UpdateUserProject(long userId, long projectId)
        {
            _logger.Debug("UserManagementService.UpdateUserProject method calling.");
            var userProjectMap = _unitOfWork.GetRepository<UserProjectMap>().Queryable()
                                          .Where(x => x.UserId == userId && x.ProjectId == projectId && x.IsAssigned == true)
                                          .FirstOrDefault();

            if (userProjectMap != null) return true;

            var result = UpdateExistingUserProject(userId, projectId);
            if (result) return true;

            var resultId = SetupUserProject(projectId, userId);
            return true;
        }

        /// <summary>
        /// Reactivates a previously unassigned project mapping so that no duplicate row is created.
        /// </summary>
        private bool UpdateExistingUserProject(long userId, long projectId)
        {
            _logger.Debug("UserManagementService.UpdateExistingUserProject method calling.");
            var userProjectMap = _unitOfWork.GetRepository<UserProjectMap>().Queryable()
                                          .Where(x => x.UserId == userId && x.ProjectId == projectId && x.IsAssigned == false)
                                          .FirstOrDefault();

            if (userProjectMap == null) return false;
            userProjectMap.IsAssigned = true;
            _unitOfWork.GetRepository<UserProjectMap>().Update(userProjectMap);
            _logger.Debug("UserManagementService.UpdateExistingUserProject method called.");
            return true;
        }

        /// <summary>
        /// Unassigns every project mapping of the user that is absent from projectIds.
        /// </summary>
        private bool RemoveExistingUserProject(long userId, IEnumerable<long> projectIds)
        {
            _logger.Debug("UserManagementService.RemoveExistingUserProject method calling.");
            var userProjects = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.UserId == userId && !projectIds.Contains(x.ProjectId)).ToList();
            userProjects.ForEach(userProject =>
            {
                userProject.IsAssigned = false;
                _unitOfWork.GetRepository<UserProjectMap>().Update(userProject);
            });
            _logger.Debug("UserManagementService.RemoveExistingUserProject method called.");
            return true;
        }

        /*Method to change password*/
        public string ChangePassword(string userName, string currentpassword, string newpassword)
        {
            // The current password is encrypted before it goes to the authenticator, so the login
            // request carries the encrypted value. The new password is stored only when
            // authentication succeeds.
            _logger.Debug("UserManagementService.ChangePassword method calling.");
            var currentPassword = PasswordEncrypt(currentpassword);
            var responseMessage = _authService.Authenticate(new LoginRequest { UserName = userName, Password = currentPassword });
            if (responseMessage.Success)
            {
                var userId = GetUserByName(userName);
                var userInfo = _unitOfWork.GetRepository<User>().GetById(userId);

                userInfo.UserPassword = PasswordEncrypt(newpassword);
                // After a successful change, IsNewUser is set to true.
                userInfo.IsNewUser = true;
                _unitOfWork.GetRepository<User>()
                .Update(userInfo);
                _unitOfWork.Save();
                _unitOfWork.Commit();
                _logger.Debug("UserManagementService.ChangePassword method called.");
                return ResponseCodes.PasswordChanged;
            }
            _logger.Debug("UserManagementService.ChangePassword method called.");
            return ResponseCodes.InvalidCredentials;
        }

        private string PasswordEncrypt(string password)
        {
            _logger.Debug("UserManagementService.PasswordEncrypt method called.");
            return _encryptionService.EncryptText(password);
        }

        /// <summary>
        /// Takes the first user with an exact name match, deleted or not, and returns its id.
        /// </summary>
        private long GetUserByName(string username)
        {
            _logger.Debug("UserManagementService.GetUserByName method called.");
            return _unitOfWork.GetRepository<User>().Get(x => x.UserName == username).FirstOrDefault().UserId;
        }

        /*Method to get all groups*/
        public IEnumerable<GroupDetail> GetGroups()
        {
            // Lists active, non-deleted groups by name, leaving out the exact name "Default".
            // CreateUser matches that group by name in any letter case.
            _logger.Debug("UserManagementService.GetGroups method calling.");
            var groups = _unitOfWork.GetRepository<Group>().Queryable().
                        Where(g => g.IsActive == true && g.IsDeleted == false && g.GroupName != "Default");

            var result = groups.OrderBy(g => g.GroupName).
                         Select(g => new GroupDetail()
                         {
                             GroupId = g.GroupId,
                             GroupName = g.GroupName
                         });
            _logger.Debug("UserManagementService.GetGroups method called.");
            return result.ToList();
        }

        /*Method to get all projects*/
        public IEnumerable<ProjectDetail> GetProjects()
        {
            // Lists active, non-deleted projects ordered by name.
            _logger.Debug("UserManagementService.GetProjects method calling.");
            var projects = _unitOfWork.GetRepository<Project>().Queryable().
                        Where(p => p.IsActive == true && p.IsDeleted == false);

            var result = projects.OrderBy(p => p.ProjectName).
                         Select(p => new ProjectDetail()
                         {
                             ProjectId = p.ProjectId,
                             ProjectName = p.ProjectName
                         });
            _logger.Debug("UserManagementService.GetProjects method called.");
            return result.ToList();
        }

        /// <summary>
        /// Collects the name of every domain in the forest of the current security context.
        /// </summary>
        private List<string> GetLdapDomainList()
        {
            _logger.Debug("UserManagementService.GetLdapDomainList method calling.");
            Forest forest = Forest.GetCurrentForest();
            var domainCollection = forest.Domains;
            List<string> ldapDomainList = new List<string>();
            foreach (Domain domain in domainCollection)
            {
                ldapDomainList.Add(domain.Name);
            }
            _logger.Debug("UserManagementService.GetLdapDomainList method called.");
            return ldapDomainList;
        }

        /// <summary>
        /// Searches each forest domain in turn and flattens all matching principals into one list.
        /// The domain names are returned alongside the users.
        /// </summary>
        public LdapUserResponse GetAllLdapUsers()
        {
            _logger.Debug("UserManagementService.GetAllLdapUsers method calling.");
            List<string> ldapDomainList = GetLdapDomainList();
            List<LdapUser> ldapUsers = new List<LdapUser>();
            var ldapDomainListCopy = new List<string>();

            ldapDomainList.ToList().ForEach(y =>
            {
                var ldapUserResult = GetLdapUserInformation(y);
                // A domain that yields no result adds no users, while later domains are still
                // searched.
                if (ldapUserResult != null)
                {
                    ldapUserResult.ToList().ForEach(x =>
                    {
                        var user = SetLdapUserAttribute(x);
                        ldapUsers.Add(user);
                    });
                }
            }
          );
            var ldapUserResponse = LdapUserResponse(ldapDomainList, ldapUsers);

            _logger.Debug("UserManagementService.GetAllLdapUsers method called.");
            return ldapUserResponse;
        }

        /// <summary>
        /// Query-by-example search: wildcard values make the match require that the attribute is
        /// present.
        /// </summary>
        private PrincipalSearchResult<Principal> GetLdapUserInformation(string ldapDomainController)
        {
            _logger.Debug("UserManagementService.GetLdapUserInformation method calling.");
            PrincipalContext principalContext = new PrincipalContext(ContextType.Domain, ldapDomainController);

            UserPrincipal user = new UserPrincipal(principalContext);
            //This will pull all users with email since I have an asterix. No email will pull everyone in AD
            user.SamAccountName = "*";
            user.EmailAddress = "*";

            PrincipalSearcher search = new PrincipalSearcher(user);
            search.QueryFilter = user;

            var result = search.FindAll();
            _logger.Debug("UserManagementService.GetLdapUserInformation method called.");
            return result;
        }

        /// <summary>
        /// Reads the directory entry behind the principal. Mail and samAccountName are converted
        /// directly, while a missing givenName or sn becomes an empty string.
        /// </summary>
        private LdapUser SetLdapUserAttribute(Principal result)
        {
            _logger.Debug("UserManagementService.SetLdapUserAttribute method called.");
            var de = result.GetUnderlyingObject() as System.DirectoryServices.DirectoryEntry;
            var ldapUser = new LdapUser
            {
                Email = de.Properties["mail"].Value.ToString(),
                UserName = de.Properties["samAccountName"].Value.ToString(),
                FirstName = de.Properties["givenName"].Value == null ? "" : de.Properties["givenName"].Value.ToString(),
                LastName = de.Properties["sn"].Value == null ? "" : de.Properties["sn"].Value.ToString()
            };
            return ldapUser;
        }

        /// <summary>
        /// Wraps the domain list and the user list into the response object unchanged.
        /// </summary>
        private LdapUserResponse LdapUserResponse(List<string> ldapDomainList, List<LdapUser> ldapUsers)
        {
            _logger.Debug("UserManagementService.LdapUserResponse method called.");
            var ldapUserResponse = new LdapUserResponse()
            {
                LdapDomains = ldapDomainList,
                LdapUsers = ldapUsers
            };
            return ldapUserResponse;
        }

        /// <summary>
        /// Lists active, non-deleted users and flags whether each one holds an assigned mapping to
        /// the selected project. The flag drives the "Remove User" or "Add User" label.
        /// </summary>
        public IEnumerable<UserInformation> GetAllUserWithSelectedProject(long selectedProjectId)
        {
            _logger.Debug("UserManagementService.GetAllUserWithSelectedProject method calling.");
            var userEntities = _unitOfWork.GetRepository<User>().Queryable()
                                          .Where(u => !u.IsDeleted && u.IsActive);

            var userList = userEntities.Select(u => new UserInformation
            {
                UserId = u.UserId,
                UserName = u.UserName,
                FirstName = u.FirstName,
                LastName = u.LastName,
                IsActive = u.IsActive,
                IsActiveDesc = u.IsActive == true ? "Active" : "Inactive",
                DomainName = u.DomainName,
            }).ToList();

            userList.ForEach(user =>
            {
                // Runs one project query per user, and the user counts as assigned when any of
                // those projects matches the selected id.
                user.IsAssigned = GetUserProjects(user.UserId).ToList().Where(x => x.ProjectId == selectedProjectId).Count() > 0 ? true : false;
                user.IsAssignedDesc = user.IsAssigned ? "Remove User" : "Add User";
            });
            _logger.Debug("UserManagementService.GetAllUserWithSelectedProject method called.");
            return userList.Where(x => x.IsActive);
        }

        /// <summary>
        /// Returns 0 when nothing changes, 1 when a mapping is inserted and 2 when one is
        /// unassigned. Only assigned mappings are looked up, so assigning over an unassigned
        /// mapping inserts a new row.
        /// </summary>
        public int AssignedOrUnassignedUserToProject(long userId, long projectId, bool isAssigned)
        {
            _logger.Debug("UserService.AssignedOrUnassignedUserToProject method calling.");
            int result = 0;
            var userProjectInfo = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.ProjectId == projectId && x.UserId == userId && x.IsAssigned).FirstOrDefault();
            // Id of the master version repository named "None", stored on newly inserted mappings.
            // It is 0 when that row is absent.
            var noneVersionId = _unitOfWork.GetRepository<MasterVersionRepository>().Queryable()
                                           .Where(x => x.MasterVersionRepositoryName == "None")
                                           .Select(y => y.MasterVersionRepositoryId).FirstOrDefault();
            // Assigning a user who already holds an assigned mapping leaves the data untouched and
            // returns 0.
            if (isAssigned)
            {
                if (userProjectInfo == null)
                {
                    var newUserProject = new UserProjectMap
                    {
                        UserId = userId,
                        ProjectId = projectId,
                        MasterVersionRepositoryId = noneVersionId,
                        IsAssigned = true,
                        IsActive = true
                    };

                    newUserProject = _unitOfWork.GetRepository<UserProjectMap>().Insert(newUserProject);
                    result = 1;
                    _unitOfWork.Save();
                    _unitOfWork.Commit();
                }
            }
            else
            {
                if (userProjectInfo == null)
                    return result;
                userProjectInfo.IsAssigned = isAssigned;
                _unitOfWork.GetRepository<UserProjectMap>()
                .Update(userProjectInfo);
                _logger.Debug("UserService.AssignedOrUnassignedUserToProject method called.");
                result = 2;
                _unitOfWork.Save();
                _unitOfWork.Commit();
            }
            return result;
        }

        public IEnumerable<RoleMapping> GetUserGroupRole(string userName)
        {
            _logger.Debug("ReportService.GetUserGroupRole method calling.");
            // Resolves the id of an active user with this name. It is 0 when no such user exists.
            var getUserID = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserName == userName && x.IsActive).Select(y => y.UserId).FirstOrDefault();
            var userGroupMap = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(p => p.UserId == getUserID && p.IsActive == true && p.IsAssigned == true);
            var groupRole = _unitOfWork.GetRepository<GroupRole>().Queryable();
            var roles = _unitOfWork.GetRepository<Role>().Queryable();
            // Joins the user's active, assigned group mappings to GroupRole and Role, giving one
            // RoleMapping per role per group, with that group's add, edit, view, allow and delete
            // rights.
            var result = from u in userGroupMap
                         join g in groupRole on u.GroupId equals g.GroupId
                         join r in roles on g.RoleId equals r.RoleId
                         select new RoleMapping
                         {
                             RoleId = g.RoleId,
                             RoleType = r.RoleType,
                             Add = g.Add,
                             Edit = g.Edit,
                             View = g.View,
                             Allow = g.Allow,
                             Delete = g.Delete
                         };
            // This in-memory comparison is case-sensitive, so only exactly "useradmin" takes this
            // branch. For that name the group-based result is replaced by all roles of the active
            // "Admin" group.
            if (userName == "useradmin")
            {
                var userGroupID = _unitOfWork.GetRepository<Group>().Queryable().Where(x => x.GroupName == "Admin" && x.IsActive).Select(y => y.GroupId).FirstOrDefault();
                var groupRoles = _unitOfWork.GetRepository<GroupRole>().Queryable().Where(x => x.GroupId == userGroupID);
                result = from g in groupRoles
                         join r in roles on g.RoleId equals r.RoleId
                         select new RoleMapping
                         {
                             RoleId = g.RoleId,
                             RoleType = r.RoleType,
                             Add = g.Add,
                             Edit = g.Edit,
                             View = g.View,
                             Allow = g.Allow,
                             Delete = g.Delete
                         };
            }
            _logger.Debug("ReportService.GetUserGroupRole method called.");
            return result.ToList();
        }
    }
}
