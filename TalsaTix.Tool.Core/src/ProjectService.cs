/*
 * Manages projects through a unit of work: it lists the projects a login user may see, creates,
 * renames, activates and soft-deletes projects, and reads and writes their configuration values
 * and tool settings. Reads use Queryable() on generic repositories. Writes queue Insert or Update
 * calls and are persisted by Save followed by Commit at the end of each public write method, so
 * everything one call changes is saved together. Project settings hang off a ProjectConfig row
 * named "Config", and management-tool settings hang off a ProjectConfig row named after the tool,
 * holding "URL", "USERNAME" and "PASSWORD" parameters. Version control settings live on the
 * Project row and are copied onto every UserProjectMap row of that project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.Repositories;
using TalsaTix.Tool.Abstractions.Entities;

namespace TalsaTix.Tool.Core
{
    /// <summary>
    /// Keeps no state of its own apart from the injected dependencies, so each call works from what
    /// the unit of work returns at that moment.
    /// </summary>
    public class ProjectService : IProjectService
    {
        /// <summary>
        /// Supplies the entity repositories used here. Pending Insert and Update calls on those
        /// repositories are persisted only when Save and then Commit are called on it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        private readonly IUserContext _userContext;
        /// <summary>
        /// Used only by CopyParametersToProject, which runs the "sProjectSetup" procedure for a
        /// newly created project.
        /// </summary>
        private readonly IGenericStoredProcRepository _genericStoredProcedureRepository;
        public ProjectService(IUnitOfWork unitOfWork, ILogger logger, IUserContext userContext, IGenericStoredProcRepository genericStoredProcedureRepository)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _userContext = userContext;
            _genericStoredProcedureRepository = genericStoredProcedureRepository;
        }

        /// <summary>
        /// Returns the non-deleted projects the user may see, ordered by ProjectId. These are the
        /// projects assigned to the user through a UserProjectMap row with IsAssigned set, plus the
        /// projects whose CreateUser equals loginUser. Each returned project also carries its
        /// configuration values and its tool configuration.
        /// </summary>
        public IEnumerable<ProjectInformation> GetAllProjects(string loginUser)
        {
            _logger.Debug("ProjectService.GetProjects method calling.");
            var projectQueryable = _unitOfWork.GetRepository<Project>().Queryable().Where(p => !p.IsDeleted);
            var userProjectQueryable = _unitOfWork.GetRepository<UserProjectMap>().Queryable();

            // Resolves the login name to a user id. If no non-deleted user has this name,
            // FirstOrDefault yields the default UserId, so the assignment branch below matches
            // only map rows that carry that default value.
            var loginUserId = _unitOfWork.GetRepository<User>().Queryable().Where(x => x.UserName == loginUser && !x.IsDeleted).Select(y => y.UserId).FirstOrDefault();
            // Assignment branch. For example, if map rows give user 4 projects 10 and 12 with
            // IsAssigned true, and project 12 is deleted, only project 10 comes out of this join.
            var result = from up in userProjectQueryable
                         join p in projectQueryable on up.ProjectId equals p.ProjectId
                         where up.UserId == loginUserId && up.IsAssigned
                         select new ProjectInformation
                         {
                             ProjectId = p.ProjectId,
                             ProjectName = p.ProjectName,
                             ProjectType = p.ProjectType,
                             ProjectMethodology = p.ProjectMethodology,
                             ClientName = p.ClientName,
                             StartDate = p.StartDate,
                             EndDate = p.EndDate,
                             IsActive = p.IsActive,
                             IsActiveDesc = p.IsActive == true ? "Active" : "Inactive"
                         };

            // Created-by branch, appended to the assignment branch. A project the user both
            // created and is assigned to shows up in both branches. Distinct is applied to the
            // projected rows, and the group-by after materialising keeps exactly one entry per
            // ProjectId, however Distinct compares ProjectInformation values.
            result = result.Concat(from p in projectQueryable
                                   where p.CreateUser == loginUser && !p.IsDeleted
                                   select new ProjectInformation
                                   {
                                       ProjectId = p.ProjectId,
                                       ProjectName = p.ProjectName,
                                       ProjectType = p.ProjectType,
                                       ProjectMethodology = p.ProjectMethodology,
                                       ClientName = p.ClientName,
                                       StartDate = p.StartDate,
                                       EndDate = p.EndDate,
                                       IsActive = p.IsActive,
                                       IsActiveDesc = p.IsActive == true ? "Active" : "Inactive"
                                   }).Distinct();

            // Materialises the rows before the per-project lookups, because those lookups run
            // queries of their own. ProjectConfiguration is given a deferred query that runs only
            // when the caller enumerates it, while the tool configuration is built at once. Both
            // lookups expect the project to have a "Config" ProjectConfig row.
            var projects = result.ToList();
            projects.ForEach(project =>
            {
                project.ProjectConfiguration = GetProjectConfigurations(project.ProjectId);
                project.ProjectToolConfiguration = GetProjectManagementConfigurations(project.ProjectId);
            });

            // Keeps the first row of each ProjectId group. For example, project 7 that is both
            // assigned to and created by the user gives two rows with identical Project fields,
            // and only one is returned.
            var finalResult = (from x in projects group x by x.ProjectId into g select g.First()).ToList();

            _logger.Debug("ProjectService.GetProjects method called.");
            // Sorts in memory over the deduplicated list, ascending by ProjectId.
            return finalResult.OrderBy(p => p.ProjectId);
        }

        /// <summary>
        /// Joins the parameters of the project's "Config" row that have IsConfig set with their
        /// value rows that have IsAssigned set. It yields one ProjectConfiguration per matching
        /// value, with Value copied and IsSelected set to true. For example, a parameter with two
        /// assigned values yields two entries. Only Value and IsSelected are filled in, and the
        /// query is returned without being executed.
        /// </summary>
        private IEnumerable<ProjectConfiguration> GetProjectConfigurations(long projectId)
        {
            _logger.Debug("ProjectService.GetProjectConfigurations method calling.");
            // Runs immediately. If no "Config" ProjectConfig exists for the project it throws
            // here, before the deferred query is built.
            var projectConfigId = GetProjectConfigId(projectId);
            var projectConfigParameter = _unitOfWork.GetRepository<ProjectConfigParameter>().Queryable().Where(x => x.ProjectConfigId == projectConfigId && x.IsConfig);
            var projectConfigParameterValue = _unitOfWork.GetRepository<ProjectConfigParameterValue>().Queryable().Where(x => x.IsAssigned);
            var projectConfig = projectConfigParameter.Join(projectConfigParameterValue, pcp => pcp.ProjectConfigParameterId,
                             pcpv => pcpv.ProjectConfigParameterId, (pcp, pcpv) => new ProjectConfiguration
                             {
                                 Value = pcpv.Value,
                                 IsSelected = true
                             });
            _logger.Debug("ProjectService.GetProjectConfigurations method called.");
            return projectConfig;
        }

        /// <summary>
        /// Builds the tool settings for one project. For each active master management repository
        /// it looks for a "URL" parameter under the ProjectConfig named after that tool. When a
        /// value row exists for it, the management settings are built from that tool. If no tool
        /// qualifies, an empty ProjectManagementConfiguration is returned. Version control settings
        /// are added at the end.
        /// </summary>
        private ProjectToolConfiguration GetProjectManagementConfigurations(long projectId)
        {
            _logger.Debug("ProjectService.GetProjectManagementConfigurations method calling.");
            var masterManagementRepository = _unitOfWork.GetRepository<MasterManagementRepository>().Queryable().Where(x => x.IsActive);
            var projectToolConfig = new ProjectToolConfiguration();
            var managementProjectToolConfig = new ProjectManagementConfiguration();

            // Each qualifying tool overwrites managementProjectToolConfig, so when several active
            // tools have a URL value, the one enumerated last wins. No OrderBy is applied, so that
            // order comes from the query.
            masterManagementRepository.ToList().ForEach(toolName =>
            {
                var projectConfigParameter = GetProjectConfigParameter(projectId, toolName.MasterManagementRepositoryName, "URL");
                // The null guard lets tools without a "URL" parameter for this project be skipped,
                // without a value lookup on a missing parameter.
                var projectConfigParameterValue = projectConfigParameter == null ? null : GetProjectConfigParameterValue(projectConfigParameter.ProjectConfigParameterId);
                if (projectConfigParameterValue != null)
                    managementProjectToolConfig = GetProjectManagementConfigurationValues(projectConfigParameterValue, projectId, toolName.MasterManagementRepositoryName);
            });
            projectToolConfig.ProjectManagementConfiguration = managementProjectToolConfig;

            projectToolConfig.ProjectVersionControlConfiguration = GetProjectVersionControlConfigurations(projectId);
            _logger.Debug("ProjectService.GetProjectManagementConfigurations method called.");
            return projectToolConfig;
        }

        /// <summary>
        /// Fills the settings only when the URL value row holds a non-null Value. Otherwise the
        /// returned object is blank, and ManagementConfigControl stays unset.
        /// </summary>
        private ProjectManagementConfiguration GetProjectManagementConfigurationValues(ProjectConfigParameterValue projectConfigParameterValue, long projectId, string managementRepositoryName)
        {
            _logger.Debug("ProjectService.GetProjectManagementConfigurationValues method calling.");
            var config = new ProjectManagementConfiguration();

            if (projectConfigParameterValue.Value != null)
            {
                // Unlike the URL lookup, the USERNAME and PASSWORD parameters and their value rows
                // are expected to exist. A missing one raises NullReferenceException on the
                // dereferences below.
                var usernameConfigParameter = GetProjectConfigParameter(projectId, managementRepositoryName, "USERNAME");
                var passwordConfigParameter = GetProjectConfigParameter(projectId, managementRepositoryName, "PASSWORD");
                var userNameValue = GetProjectConfigParameterValue(usernameConfigParameter.ProjectConfigParameterId);
                var passwordValue = GetProjectConfigParameterValue(passwordConfigParameter.ProjectConfigParameterId);

                config.ManagementConfigControl = managementRepositoryName;
                config.Url = projectConfigParameterValue.Value;
                config.UserName = userNameValue.Value;
                config.Password = passwordValue.Value;
            }
            _logger.Debug("ProjectService.GetProjectManagementConfigurationValues method called.");
            return config;
        }

        /// <summary>
        /// Returns the first value row for the parameter, whatever its IsAssigned or IsActive
        /// flags, or null if there is none. SaveManagementConfigValue uses this null to choose
        /// between insert and update.
        /// </summary>
        private ProjectConfigParameterValue GetProjectConfigParameterValue(long projectConfigParameterId)
        {
            _logger.Debug("ProjectService.GetProjectConfigParameterValue method called.");

            return _unitOfWork.GetRepository<ProjectConfigParameterValue>().Queryable().FirstOrDefault(x => x.ProjectConfigParameterId == projectConfigParameterId);
        }

        /// <summary>
        /// Reads version control settings from the Project row and resolves the repository name
        /// through MasterVersionRepository. VersionControlName is null when no master row matches.
        /// VersionRepositoryPassword is not copied into the result. UpdateVersionControl keeps the
        /// stored password when it receives a blank one, so a round trip leaves the password
        /// unchanged.
        /// </summary>
        private ProjectVersionControlConfiguration GetProjectVersionControlConfigurations(long projectId)
        {
            _logger.Debug("ProjectService.GetProjectVersionControlConfigurations method calling.");
            var projectList = _unitOfWork.GetRepository<Project>().Queryable().Where(x => x.ProjectId == projectId);
            // The project row must exist, because project is dereferenced below without a check.
            var project = projectList.FirstOrDefault();
            var versionControl = _unitOfWork.GetRepository<MasterVersionRepository>().Queryable().Where(x => x.MasterVersionRepositoryId == project.MasterVersionRepositoryId).Select(x => x.MasterVersionRepositoryName).FirstOrDefault();

            var ProjectConfigParameterResponse = GetProjectConfigParameter("strBrowserType", projectId);

            var masterVersionControlConfig = new ProjectVersionControlConfiguration();
            masterVersionControlConfig.MasterVersionControlId = project.MasterVersionRepositoryId;
            masterVersionControlConfig.Url = project.VersionRepositoryUrl;
            masterVersionControlConfig.UserName = project.VersionRepositoryUsername;
            masterVersionControlConfig.VersionControlName = versionControl;
            _logger.Debug("ProjectService.GetProjectVersionControlConfigurations method called.");

            return masterVersionControlConfig;
        }

        /// <summary>
        /// Checks run in a fixed order: name shape, then uniqueness, then existence. On success the
        /// project fields are updated, and the structure and test-suite rows are renamed from the
        /// old name to the new one. A missing project returns IsValid false with no Message.
        /// </summary>
        public MessageInfo UpdateProject(ProjectDetail request)
        {
            _logger.Debug("ProjectService.UpdateProject method calling.");
            var msgInfo = new MessageInfo();
            msgInfo.IsValid = false;
            var projects = _unitOfWork.GetRepository<Project>().Queryable().FirstOrDefault(x => x.ProjectId == request.ProjectId);

            // Captures the old name before the entity is changed, because the structure and
            // test-suite rows are found by that old name.
            var previousProjectName = projects?.ProjectName;

            var isValid = CheckIsNullOrWhiteSpace(request.ProjectName);
            if (!isValid.IsValid)
            {
                msgInfo.Message = isValid.Message;
                msgInfo.IsValid = false;
                _logger.Debug("ProjectService.UpdateProject method called.");
                return msgInfo;
            }

            //Validate Project Name
            var validationResult = ValidateProjectName(request.ProjectId, request.ProjectName);
            if (validationResult == false)
            {
                msgInfo.Message = "Project already exists. Please choose correct project name.";
                _logger.Debug("ProjectService.UpdateProject method called.");
                return msgInfo;
            }

            if (projects == null) return msgInfo;

            projects.ProjectName = request.ProjectName;
            projects.ProjectType = request.ProjectType;
            projects.ProjectMethodology = request.ProjectMethodology;
            projects.ClientName = request.ClientName;
            projects.StartDate = request.StartDate;
            projects.EndDate = request.EndDate;
            projects.IsActive = request.IsActive;

            // Queues the update only. It is persisted together with both renames by the Save and
            // Commit further down.
            _unitOfWork.GetRepository<Project>().Update(projects);

            //Update Project structure master table
            UpdateProjectStructure(previousProjectName, request.ProjectName);

            //Update ProjectTestSuite master table
            UpdateProjectTestSuiteStructure(previousProjectName, request.ProjectName);

            // Save is followed by Commit in every write path of this class. Queued changes are
            // persisted only after both calls.
            _unitOfWork.Save();
            _unitOfWork.Commit();

            msgInfo.IsValid = true;
            _logger.Debug("ProjectService.UpdateProject method called.");
            return msgInfo;
        }
        /// <summary>
        /// Returns true when no non-deleted project has this name, or when the project with this id
        /// already has it. For example, renaming project 5 "Alpha" to "Alpha" finds the name,
        /// counts 1 and returns true. Renaming project 5 to "Beta" while project 9 is "Beta" finds
        /// the name, counts 0 and returns false.
        /// </summary>
        private bool ValidateProjectName(long projectId, string projectName)
        {
            _logger.Debug("ProjectService.ValidateProjectName method calling.");
            //To update a project, name should be unique across the table except the current project.
            var projectQueryable = _unitOfWork.GetRepository<Project>().Queryable().Where(x=>!x.IsDeleted);
            var projectCountResult = projectQueryable.Count(x => x.ProjectName == projectName && x.ProjectId == projectId && !x.IsDeleted);
            var projectNameResult = projectQueryable.Select(x => x.ProjectName);

            if (!projectNameResult.Contains(projectName))
                return true;
            _logger.Debug("ProjectService.ValidateProjectName method called.");
            return projectCountResult > 0;
        }
        /// <summary>
        /// Renames only the first ProjectStructure whose name equals the old project name. A row
        /// must exist, because the result of FirstOrDefault is dereferenced.
        /// </summary>
        private void UpdateProjectStructure(string previousProjectName, string newProjectName)
        {
            _logger.Debug("ProjectService.UpdateProjectStructure method calling.");
            var projectStructure = _unitOfWork.GetRepository<ProjectStructure>().Queryable().FirstOrDefault(x => x.ProjectStructureName == previousProjectName);
            projectStructure.ProjectStructureName = newProjectName;
            _unitOfWork.GetRepository<ProjectStructure>().Update(projectStructure);
            _logger.Debug("ProjectService.UpdateProjectStructure method called.");
        }
        /// <summary>
        /// Same rename for ProjectTestSuiteStructure, also limited to the first match and also
        /// requiring a row to exist.
        /// </summary>
        private void UpdateProjectTestSuiteStructure(string previousProjectName, string newProjectName)
        {
            _logger.Debug("ProjectService.UpdateProjectTestSuiteStructure method calling.");
            var projectStructure = _unitOfWork.GetRepository<ProjectTestSuiteStructure>().Queryable().FirstOrDefault(x => x.ProjectTestSuiteStructureName == previousProjectName);
            projectStructure.ProjectTestSuiteStructureName = newProjectName;
            _unitOfWork.GetRepository<ProjectTestSuiteStructure>().Update(projectStructure);
            _logger.Debug("ProjectService.UpdateProjectTestSuiteStructure method called.");
        }

        /// <summary>
        /// For each entry that has a MasterConfigParameterName, it makes sure the project-level
        /// parameter and every per-user parameter with that key exist, creating any that are
        /// missing. No values are written. Entries with a null name are skipped, and the method
        /// returns true once Save and Commit finish.
        /// </summary>
        public bool UpdateProjectConfigurations(IEnumerable<ProjectConfiguration> projectConfigs, long projectId)
        {
            _logger.Debug("ProjectService.UpdateProjectConfigurations method calling.");
            projectConfigs.ToList().ForEach(projectConfig =>
            {
                // Looked up again for every entry. It throws if the project has no "Config"
                // ProjectConfig.
                var projectConfigId = GetProjectConfigId(projectId);
                if (projectConfig.MasterConfigParameterName != null)
                {
                    var projectConfigParameterId = GetProjectConfigParameterId(projectConfigId, projectConfig.MasterConfigParameterName, projectId);
                    //Update user project parameters name only
                    UpdateUserProjectConfiguration(projectConfig, projectConfig.MasterConfigParameterName, projectId);
                }
            });
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("ProjectService.UpdateProjectConfigurations method called.");
            return true;
        }

        /// <summary>
        /// Makes sure each user "Config" row of the project has a parameter with this key;
        /// GetUserProjectConfigParameterId inserts any that are missing. Returns false, and changes
        /// nothing, when the project has no user "Config" rows.
        /// </summary>
        private bool UpdateUserProjectConfiguration(ProjectConfiguration projectConfig, string masterConfigParameterName, long projectId)
        {
            _logger.Debug("ProjectService.UpdateUserProjectConfiguration method calling.");
            var userProjectConfigIds = GetUserProjectConfigId(projectId);
            // Count() runs the join once to test for empty input, and ToList() runs it again to
            // iterate.
            if (userProjectConfigIds.Count() == 0)
                return false;
            userProjectConfigIds.ToList().ForEach(userProject =>
            {
                GetUserProjectConfigParameterId(userProject, masterConfigParameterName, projectId);
            });

            _logger.Debug("ProjectService.UpdateUserProjectConfiguration method called.");
            return true;
        }

        /// <summary>
        /// Same walk over the project's user "Config" rows, but it also upserts the value under
        /// each user's parameter, creating the parameter first where it is missing.
        /// </summary>
        private bool UpdateUserProjectConfigurationValues(ProjectConfiguration projectConfig, string masterConfigParameterName, long projectId)
        {
            _logger.Debug("ProjectService.UpdateUserProjectConfigurationValues method calling.");
            var userProjectConfigIds = GetUserProjectConfigId(projectId);
            if (userProjectConfigIds.Count() == 0)
                return false;
            userProjectConfigIds.ToList().ForEach(userProject =>
            {
                var userProjectConfigParameterId = GetUserProjectConfigParameterId(userProject, masterConfigParameterName, projectId);

                UpdateUserProjectConfigurationValue(projectConfig, userProjectConfigParameterId);
            });
            _logger.Debug("ProjectService.UpdateUserProjectConfigurationValues method called.");
            return true;
        }

        /// <summary>
        /// The lookup matches on both the parameter id and the exact value. A hit updates
        /// IsAssigned, and Value is written back unchanged. Any other value inserts a new row. For
        /// example, with a "Chrome" row present, an incoming "Firefox" adds a second row and leaves
        /// "Chrome" as it was.
        /// </summary>
        private void UpdateUserProjectConfigurationValue(ProjectConfiguration projectConfig, long userProjectConfigParameterId)
        {
            _logger.Debug("ProjectService.UpdateUserProjectConfigurationValue method calling.");
            var userProjectConfigParameterValue = _unitOfWork.GetRepository<UserProjectConfigParameterValue>().Queryable().FirstOrDefault(x => x.UserProjectConfigParameterId == userProjectConfigParameterId && x.Value == projectConfig.Value);
            var userProjectConfigParameterValueRepository = _unitOfWork.GetRepository<UserProjectConfigParameterValue>();
            if (userProjectConfigParameterValue == null)
                InsertUserProjectConfigurationValue(projectConfig, userProjectConfigParameterId);
            else
            {
                userProjectConfigParameterValue.Value = projectConfig.Value;
                userProjectConfigParameterValue.IsAssigned = projectConfig.IsSelected;
                userProjectConfigParameterValueRepository.Update(userProjectConfigParameterValue);
            }
            _logger.Debug("ProjectService.UpdateUserProjectConfigurationValue method called.");
        }

        /// <summary>
        /// For each entry with a MasterConfigParameterName, it finds or creates the project
        /// parameter, upserts the project-level value, then upserts the matching value for every
        /// user of the project. All of these changes are persisted by one Save and Commit at the
        /// end.
        /// </summary>
        public bool UpdateProjectConfigurationValues(IEnumerable<ProjectConfiguration> projectConfigs, long projectId)
        {
            _logger.Debug("ProjectService.UpdateProjectConfigurationValues method calling.");
            projectConfigs.ToList().ForEach(projectConfig =>
            {
                var projectConfigId = GetProjectConfigId(projectId);
                if (projectConfig.MasterConfigParameterName != null)
                {
                    var projectConfigParameterId = GetProjectConfigParameterId(projectConfigId, projectConfig.MasterConfigParameterName, projectId);

                    UpdateProjectConfigurationValue(projectConfig, projectConfigParameterId);
                    UpdateUserProjectConfigurationValues(projectConfig, projectConfig.MasterConfigParameterName, projectId);
                }
            });
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("ProjectService.UpdateProjectConfigurationValues method called.");
            return true;
        }

        /// <summary>
        /// Project-level counterpart of UpdateUserProjectConfigurationValue. A matching parameter
        /// id and value updates IsAssigned, and any other value inserts a new value row.
        /// </summary>
        private void UpdateProjectConfigurationValue(ProjectConfiguration projectConfig, long projectConfigParameterId)
        {
            _logger.Debug("ProjectService.UpdateProjectConfigurationValue method calling.");
            var projectConfigParameterValue = _unitOfWork.GetRepository<ProjectConfigParameterValue>().Queryable().FirstOrDefault(x => x.ProjectConfigParameterId == projectConfigParameterId && x.Value == projectConfig.Value);
            var projectConfigParameterValueRepository = _unitOfWork.GetRepository<ProjectConfigParameterValue>();
            if (projectConfigParameterValue == null)
                InsertProjectConfigurationValue(projectConfig, projectConfigParameterId);
            else
            {
                projectConfigParameterValue.Value = projectConfig.Value;
                projectConfigParameterValue.IsAssigned = projectConfig.IsSelected;
                projectConfigParameterValueRepository.Update(projectConfigParameterValue);
            }
            _logger.Debug("ProjectService.UpdateProjectConfigurationValue method called.");
        }

        /// <summary>
        /// Inserts a per-user value row marked IsActive, with IsAssigned taken from IsSelected.
        /// </summary>
        private void InsertUserProjectConfigurationValue(ProjectConfiguration projectConfig, long userProjectConfigParameterId)
        {
            _logger.Debug("ProjectService.InsertUserProjectConfigurationValue method calling.");
            var userProjectConfigParameterValueRepository = _unitOfWork.GetRepository<UserProjectConfigParameterValue>();
            UserProjectConfigParameterValue userProjectConfigParameterValue = null;

            userProjectConfigParameterValue = new UserProjectConfigParameterValue
            {
                UserProjectConfigParameterId = userProjectConfigParameterId,
                Value = projectConfig.Value,
                IsActive = true,
                IsAssigned = projectConfig.IsSelected,
            };

            userProjectConfigParameterValueRepository.Insert(userProjectConfigParameterValue);
            _logger.Debug("ProjectService.InsertUserProjectConfigurationValue method called.");
        }

        /// <summary>
        /// Pairs each UserProjectConfig named "Config" with the project's UserProjectMap rows on
        /// UserProjectId. Map rows are not filtered on IsAssigned, so unassigned users are
        /// included. The query is returned unexecuted.
        /// </summary>
        private IEnumerable<UserProjectResponse> GetUserProjectConfigId(long projectId)
        {
            _logger.Debug("ProjectService.GetUserProjectConfigId method calling.");
            //Find user project config id
            var userProjectConfig = _unitOfWork.GetRepository<UserProjectConfig>().Queryable().Where(x => x.UserProjectConfigName == "Config");
            var userProjectQueryable = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.ProjectId == projectId);
            var result = userProjectConfig.Join(userProjectQueryable, upc => upc.UserProjectId,
                                up => up.UserProjectId, (upc, up) => new UserProjectResponse
                                {
                                    UserProjectId = up.UserProjectId,
                                    UserProjectConfigId = upc.UserProjectConfigId
                                });
            _logger.Debug("ProjectService.GetUserProjectConfigId method called.");
            return result;
        }

        /// <summary>
        /// Find-or-create. It returns the id of the user parameter matching the key under this
        /// user's config, or inserts one and returns the inserted entity's id.
        /// </summary>
        private long GetUserProjectConfigParameterId(UserProjectResponse userProject, string masterConfigParameterName, long projectId)
        {
            _logger.Debug("ProjectService.GetUserProjectConfigParameterId method calling.");
            var userProjectConfigParameter = _unitOfWork.GetRepository<UserProjectConfigParameter>().Queryable().FirstOrDefault(x => x.UserProjectConfigId == userProject.UserProjectConfigId && x.KeyName == masterConfigParameterName);
            if (userProjectConfigParameter != null)
                return userProjectConfigParameter.UserProjectConfigParameterId;

            //config param not exists. So add new configparameter
            var config = InsertUserProjectConfiguration(masterConfigParameterName, userProject.UserProjectId);
            _logger.Debug("ProjectService.GetUserProjectConfigParameterId method called.");
            return config.UserProjectConfigParameterId;
        }

        /// <summary>
        /// Requires a MasterConfigParameter with this name and a "Config" UserProjectConfig for the
        /// user project; both results are dereferenced. ParameterDescription simply repeats the key
        /// name.
        /// </summary>
        private UserProjectConfigParameter InsertUserProjectConfiguration(string masterConfigParameterName, long userProjectId)
        {
            _logger.Debug("ProjectService.InsertUserProjectConfiguration method calling.");
            var masterConfigParameterId = _unitOfWork.GetRepository<MasterConfigParameter>().Queryable().FirstOrDefault(x => x.MasterConfigParameterName == masterConfigParameterName).MasterConfigParameterId;
            var userProjectConfig = _unitOfWork.GetRepository<UserProjectConfig>().Queryable().FirstOrDefault(x => x.UserProjectConfigName == "Config" && x.UserProjectId == userProjectId);

            //Insert ProjectConfigParameter
            var userProjectConfigParameter = new UserProjectConfigParameter
            {
                UserProjectConfigId = userProjectConfig.UserProjectConfigId,
                MasterConfigParameterId = masterConfigParameterId,
                KeyName = masterConfigParameterName,
                IsActive = true,
                ParameterDescription = masterConfigParameterName
            };

            _logger.Debug("ProjectService.InsertUserProjectConfiguration method called.");
            return _unitOfWork.GetRepository<UserProjectConfigParameter>().Insert(userProjectConfigParameter);
        }

        /// <summary>
        /// Management settings are skipped when no tool name is given, while version control
        /// settings are always written. Both are persisted by one Save and Commit, after which the
        /// method returns true.
        /// </summary>
        public bool UpdateProjectToolConfiguration(ProjectToolConfiguration toolConfig, long projectId)
        {
            _logger.Debug("ProjectService.UpdateProjectToolConfiguration method calling.");
            InsertManagementConfiguration(toolConfig.ProjectManagementConfiguration, projectId);
            UpdateVersionControl(toolConfig.ProjectVersionControlConfiguration, projectId);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("ProjectService.UpdateProjectToolConfiguration method called.");
            return true;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure. "  " fails the blank check, "123"
        /// fails the letter check, " a " passes the letter check but trims to length 1 and fails
        /// the length check, and "ab" passes. Only a passing result sets Name, to the trimmed
        /// input.
        /// </summary>
        private Validation CheckIsNullOrWhiteSpace(string ProjectName)
        {
            _logger.Debug("ProjectService.CheckIsNullOrWhiteSpace method calling.");
            var validation = new Validation();
            validation.IsValid = false;

            if (string.IsNullOrWhiteSpace(ProjectName))
            {
                validation.Message = "Space or null not allowed in project name.";
                _logger.Debug("ProjectService.CheckIsNullOrWhiteSpace method called.");
                return validation;
            }
            // Char.IsLetter accepts any Unicode letter, not only ASCII.
            if (!ProjectName.Any(x => Char.IsLetter(x)))
            {
                validation.Message = "Project name should contain at least one alphabet.";
                _logger.Debug("ProjectService.CheckIsNullOrWhiteSpace method called.");
                return validation;
            }
            if (ProjectName.Trim().Length < 2)
            {
                validation.Message = "Project name should contain at least two character.";
                _logger.Debug("ProjectService.CheckIsNullOrWhiteSpace method called.");
                return validation;
            }
            validation.IsValid = true;
            validation.Name = ProjectName.Trim();
            _logger.Debug("ProjectService.CheckIsNullOrWhiteSpace method called.");
            return validation;
        }

        /// <summary>
        /// Validates the name shape and checks that no non-deleted project has the name. It then
        /// inserts the project, persists it, and runs the setup procedure. On success Id holds the
        /// value returned by CopyParametersToProject, not the ProjectId.
        /// </summary>
        public MessageInfo CreateNewProject(ProjectDetail request)
        {
            _logger.Debug("ProjectService.CreateNewProject method calling.");
            var msgInfo = new MessageInfo();

            var isValid = CheckIsNullOrWhiteSpace(request.ProjectName);
            if (!isValid.IsValid)
            {
                msgInfo.Message = isValid.Message;
                msgInfo.IsValid = false;
                _logger.Debug("ProjectService.CreateNewProject method called.");
                return msgInfo;
            }

            //Validate Project Name
            var validationResult = ValidateProjectName(request.ProjectName);
            if (validationResult == true)
            {
                msgInfo.Message = "Project already exists. Please choose correct project name.";
                msgInfo.IsValid = false;
                _logger.Debug("ProjectService.CreateNewProject method called.");
                return msgInfo;
            }

            //Insert Project
            var project = new Project
            {
                ProjectName = request.ProjectName,
                ProjectType = request.ProjectType,
                ProjectMethodology = request.ProjectMethodology,
                ClientName = request.ClientName,
                StartDate = request.StartDate,
                EndDate = request.EndDate,
                IsActive = request.IsActive,
                CreateUser =  request.CreatedBy
            };
            // Save and Commit run before the stored procedure, so the new row is persisted when
            // the procedure is called with insertedProjects.ProjectId. The procedure runs through
            // a separate repository.
            var insertedProjects = _unitOfWork.GetRepository<Project>().Insert(project);
            _unitOfWork.Save();
            _unitOfWork.Commit();

            //Initial configuration values
            msgInfo.Id = CopyParametersToProject(insertedProjects.ProjectId);
            msgInfo.IsValid = true;
            return msgInfo;
        }

        /// <summary>
        /// Here true means the name is already taken by a non-deleted project. This is the opposite
        /// sense of the two-argument overload, which returns true when a name may be used.
        /// </summary>
        private bool ValidateProjectName(string projectName)
        {
            _logger.Debug("ProjectService.ValidateProjectName method calling.");
            //New project name should be unique across the table
            var projectQueryable = _unitOfWork.GetRepository<Project>().Queryable();
            var projectCountResult = projectQueryable.Count(x => x.ProjectName == projectName && !x.IsDeleted);
            _logger.Debug("ProjectService.ValidateProjectName method called.");
            return projectCountResult > 0;
        }

        /// <summary>
        /// Runs "sProjectSetup" with a single ProjectId parameter and passes its result back
        /// unchanged.
        /// </summary>
        private long CopyParametersToProject(long projectId)
        {
            _logger.Debug("ProjectService.CopyParametersToProject method calling.");
            var procParameters = new ProcParameter[]
            {
                                new ProcParameter
                                {
                                   Name = "ProjectId",
                                   Value = projectId
                                }
            };
            var result = _genericStoredProcedureRepository.ExecuteNonQuery("sProjectSetup", procParameters);
            _logger.Debug("ProjectService.CopyParametersToProject method called.");
            return result;
        }

        /// <summary>
        /// Upserts project-level values for every entry, without the null-name filter used in
        /// UpdateProjectConfigurationValues, and writes no per-user values. It then applies the
        /// management and version control settings. Everything is persisted by one Save and Commit.
        /// </summary>
        public bool UpdateProjectConfigurationAndToolConfiguration(ProjectInformation request, long projectId)
        {
            _logger.Debug("ProjectService.UpdateProjectConfigurationAndToolConfiguration method calling.");
            request.ProjectConfiguration.ToList().ForEach(projectConfig =>
            {
                var projectConfigId = GetProjectConfigId(projectId);

                var projectConfigParameterId = GetProjectConfigParameterId(projectConfigId, projectConfig.MasterConfigParameterName, projectId);

                UpdateProjectConfigurationValue(projectConfig, projectConfigParameterId);
            });

            InsertManagementConfiguration(request.ProjectToolConfiguration.ProjectManagementConfiguration, projectId);
            UpdateVersionControl(request.ProjectToolConfiguration.ProjectVersionControlConfiguration, projectId);

            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("ProjectService.UpdateProjectConfigurationAndToolConfiguration method called.");
            return true;
        }

        private void InsertProjectConfigurations(IEnumerable<ProjectConfiguration> projectConfigs, long projectId)
        {
            _logger.Debug("ProjectService.InsertProjectConfigurations method calling.");
            projectConfigs.ToList().ForEach(projectConfig =>
            {
                var projectConfigId = GetProjectConfigId(projectId);

                var projectConfigParameterId = GetProjectConfigParameterId(projectConfigId, projectConfig.MasterConfigParameterName, projectId);

                InsertProjectConfigurationValue(projectConfig, projectConfigParameterId);
            });
            _logger.Debug("ProjectService.InsertProjectConfigurations method called.");
        }

        /// <summary>
        /// Always adds a new value row, marked IsActive, with IsAssigned taken from IsSelected. It
        /// is reached when UpdateProjectConfigurationValue finds no row with the same value.
        /// </summary>
        private void InsertProjectConfigurationValue(ProjectConfiguration projectConfig, long projectConfigParameterId)
        {
            _logger.Debug("ProjectService.InsertProjectConfigurationValue method calling.");
            var projectConfigParameterValueRepository = _unitOfWork.GetRepository<ProjectConfigParameterValue>();
            var projectConfigParameterValue = new ProjectConfigParameterValue
            {
                ProjectConfigParameterId = projectConfigParameterId,
                Value = projectConfig.Value,
                IsAssigned = projectConfig.IsSelected,
                IsActive = true
            };
            projectConfigParameterValueRepository.Insert(projectConfigParameterValue);
            _logger.Debug("ProjectService.InsertProjectConfigurationValue method called.");
        }

        /// <summary>
        /// Assumes the project has a ProjectConfig named "Config". If it has none, dereferencing
        /// the null from FirstOrDefault throws.
        /// </summary>
        private long GetProjectConfigId(long projectId)
        {
            _logger.Debug("ProjectService.GetProjectConfigId method called.");
            return _unitOfWork.GetRepository<ProjectConfig>().Queryable().FirstOrDefault(x => x.ProjectConfigName == "Config" && x.ProjectId == projectId).ProjectConfigId;
        }

        /// <summary>
        /// Find-or-create. It returns the id of the parameter with this key under the given config,
        /// or creates the parameter and returns the inserted entity's id.
        /// </summary>
        private long GetProjectConfigParameterId(long projectConfigId, string masterConfigParameterName, long projectId)
        {
            _logger.Debug("ProjectService.GetProjectConfigParameterId method calling.");
            var projectConfigParameter = _unitOfWork.GetRepository<ProjectConfigParameter>().Queryable().FirstOrDefault(x => x.ProjectConfigId == projectConfigId && x.KeyName == masterConfigParameterName);
            if (projectConfigParameter != null)
                return projectConfigParameter.ProjectConfigParameterId;

            //configparam not exists. So add new configparameter
            var config = InsertProjectConfiguration(masterConfigParameterName, projectId);
            _logger.Debug("ProjectService.GetProjectConfigParameterId method called.");
            return config.ProjectConfigParameterId;
        }

        /// <summary>
        /// Requires a MasterConfigParameter with this name and the project's "Config" row. IsConfig
        /// is set to true, which is what lets the new parameter appear in GetProjectConfigurations.
        /// </summary>
        private ProjectConfigParameter InsertProjectConfiguration(string masterConfigParameterName, long projectId)
        {
            _logger.Debug("ProjectService.InsertProjectConfiguration method calling.");
            var masterConfigParameterId = _unitOfWork.GetRepository<MasterConfigParameter>().Queryable().FirstOrDefault(x => x.MasterConfigParameterName == masterConfigParameterName).MasterConfigParameterId;
            var projectConfig = _unitOfWork.GetRepository<ProjectConfig>().Queryable().FirstOrDefault(x => x.ProjectConfigName == "Config" && x.ProjectId == projectId);

            //Insert ProjectConfigParameter
            var projectConfigParameter = new ProjectConfigParameter
            {
                ProjectConfigId = projectConfig.ProjectConfigId,
                MasterConfigParameterId = masterConfigParameterId,
                KeyName = masterConfigParameterName,
                IsActive = true,
                IsConfig = true,
                ParameterDescription = masterConfigParameterName
            };

            _logger.Debug("ProjectService.InsertProjectConfiguration method called.");
            return _unitOfWork.GetRepository<ProjectConfigParameter>().Insert(projectConfigParameter);
        }

        /// <summary>
        /// Looks up a parameter key under the project's "Config" row and returns the first match,
        /// or null.
        /// </summary>
        private ProjectConfigParameterResponse GetProjectConfigParameter(string keyName, long projectId)
        {
            _logger.Debug("ProjectService.GetProjectConfigParameter method calling.");
            var projectConfigs = _unitOfWork.GetRepository<ProjectConfig>().Queryable().Where(x => x.ProjectId == projectId && x.ProjectConfigName.Equals("Config"));
            var projectConfigParameters = _unitOfWork.GetRepository<ProjectConfigParameter>().Queryable().Where(x => x.KeyName.Equals(keyName));

            var result = projectConfigs.Join(projectConfigParameters, pc => pc.ProjectConfigId,
                 pcp => pcp.ProjectConfigId, (pc, pcp) => new ProjectConfigParameterResponse
                 {
                     IsActive = pcp.IsActive,
                     KeyName = pcp.KeyName,
                     MasterConfigParameterId = pcp.MasterConfigParameterId,
                     ParameterDescription = pcp.ParameterDescription,
                     ProjectConfigId = pcp.ProjectConfigId,
                     ProjectConfigParameterId = pcp.ProjectConfigParameterId
                 });
            _logger.Debug("ProjectService.GetProjectConfigParameter method called.");
            return result.FirstOrDefault();
        }

        /// <summary>
        /// Fetches the parameter entity by id, or null if there is none.
        /// </summary>
        private ProjectConfigParameter GetProjectConfigParameter(long projectConfigParameterId)
        {
            _logger.Debug("ProjectService.GetProjectConfigParameter method called.");
            return _unitOfWork.GetRepository<ProjectConfigParameter>().Queryable().FirstOrDefault(x => x.ProjectConfigParameterId == projectConfigParameterId);
        }

        /// <summary>
        /// Does nothing when ManagementConfigControl is null or empty. Otherwise it writes the URL,
        /// USERNAME and PASSWORD values under the ProjectConfig named by that value.
        /// </summary>
        private void InsertManagementConfiguration(ProjectManagementConfiguration config, long projectId)
        {
            _logger.Debug("ProjectService.InsertManagementConfiguration method calling.");
            if (string.IsNullOrEmpty(config.ManagementConfigControl))
            {
                _logger.Debug("ProjectService.InsertManagementConfiguration method called.");
                return;
            }
            UpdateManagementsConfig(projectId, config.ManagementConfigControl, config.Url, config.UserName, config.Password);
            _logger.Debug("ProjectService.InsertManagementConfiguration method called.");
        }

        /// <summary>
        /// Here the tool name is matched against ProjectConfigName, so each tool's URL, USERNAME
        /// and PASSWORD parameters sit under their own ProjectConfig. Returns the first match or
        /// null.
        /// </summary>
        private ProjectConfigParameterResponse GetProjectConfigParameter(long projectId, string managementKey, string keyName)
        {
            _logger.Debug("ProjectService.GetProjectConfigParameter method calling.");
            var projectConfigs = _unitOfWork.GetRepository<ProjectConfig>().Queryable().Where(x => x.ProjectId == projectId && x.ProjectConfigName.Equals(managementKey));
            var projectConfigParameters = _unitOfWork.GetRepository<ProjectConfigParameter>().Queryable().Where(x => x.KeyName.Equals(keyName));

            var result = projectConfigs.Join(projectConfigParameters, pc => pc.ProjectConfigId,
                 pcp => pcp.ProjectConfigId, (pc, pcp) => new ProjectConfigParameterResponse
                 {
                     IsActive = pcp.IsActive,
                     KeyName = pcp.KeyName,
                     MasterConfigParameterId = pcp.MasterConfigParameterId,
                     ParameterDescription = pcp.ParameterDescription,
                     ProjectConfigId = pcp.ProjectConfigId,
                     ProjectConfigParameterId = pcp.ProjectConfigParameterId
                 });
            _logger.Debug("ProjectService.GetProjectConfigParameter method called.");
            return result.FirstOrDefault();
        }
        /// <summary>
        /// Builds all three value objects before saving any of them. The USERNAME and PASSWORD
        /// builders throw if their parameters are missing, and in that case nothing from this call
        /// has been queued.
        /// </summary>
        private void UpdateManagementsConfig(long projectId, string managementKey, string url, string username, string password)
        {
            _logger.Debug("ProjectService.UpdateManagementsConfig method calling.");
            var projectConfigParameterValueRepository = _unitOfWork.GetRepository<ProjectConfigParameterValue>();

            var projectConfigParameterValueIsUrlList = InsertManagementConfigUrl(projectId, managementKey, url);
            var projectConfigParameterValueIsUserNameList = InsertedManagementConfigUserName(projectId, managementKey, username);
            var projectConfigParameterValueIsPasswordList = InsertedManagementConfigPassword(projectId, managementKey, password);

            SaveManagementConfigValue(projectConfigParameterValueRepository, projectConfigParameterValueIsUrlList);
            SaveManagementConfigValue(projectConfigParameterValueRepository, projectConfigParameterValueIsUserNameList);
            SaveManagementConfigValue(projectConfigParameterValueRepository, projectConfigParameterValueIsPasswordList);
            _logger.Debug("ProjectService.UpdateManagementsConfig method called.");
        }

        /// <summary>
        /// Upsert keyed by parameter id alone. If a value row exists, only its Value is replaced,
        /// and IsAssigned and IsActive are left as stored. If none exists, the new object is
        /// inserted with IsActive true.
        /// </summary>
        private void SaveManagementConfigValue(IGenericRepository<ProjectConfigParameterValue> repository, ProjectConfigParameterValue value)
        {
            var existingValue = GetProjectConfigParameterValue(value.ProjectConfigParameterId);
            if (existingValue == null)
            {
                repository.Insert(value);
                return;
            }
            existingValue.Value = value.Value;
            repository.Update(existingValue);
        }

        /// <summary>
        /// Returns null when the tool has no "URL" parameter for this project. Otherwise it returns
        /// an unsaved value object carrying the new URL.
        /// </summary>
        private ProjectConfigParameterValue InsertManagementConfigUrl(long projectId, string managementKey, string url)
        {
            _logger.Debug("ProjectService.InsertManagementConfigUrl method calling.");
            var ProjectConfigParameterResponse = GetProjectConfigParameter(projectId, managementKey, "URL");
            if (ProjectConfigParameterResponse == null)
                return null;
            // Re-reads the parameter entity by the id from the joined response, and only that id
            // is used from it.
            var projectConfigParameter = GetProjectConfigParameter(ProjectConfigParameterResponse.ProjectConfigParameterId);

            var projectConfigParameterValueIsUrl = new ProjectConfigParameterValue
            {
                ProjectConfigParameterId = projectConfigParameter.ProjectConfigParameterId,
                Value = url,
                IsActive = true,
            };
            _logger.Debug("ProjectService.InsertManagementConfigUrl method called.");
            return projectConfigParameterValueIsUrl;
        }

        /// <summary>
        /// Requires the "USERNAME" parameter to exist for this tool and project. There is no null
        /// check, unlike the URL builder.
        /// </summary>
        private ProjectConfigParameterValue InsertedManagementConfigUserName(long projectId, string managementKey, string userName)
        {
            _logger.Debug("ProjectService.InsertedManagementConfigUserName method calling.");
            var ProjectConfigParameterResponse = GetProjectConfigParameter(projectId, managementKey, "USERNAME");
            var projectConfigParameter = GetProjectConfigParameter(ProjectConfigParameterResponse.ProjectConfigParameterId);

            var projectConfigParameterValueIsUserName = new ProjectConfigParameterValue
            {
                ProjectConfigParameterId = projectConfigParameter.ProjectConfigParameterId,
                Value = userName,
                IsActive = true
            };
            _logger.Debug("ProjectService.InsertedManagementConfigUserName method called.");
            return projectConfigParameterValueIsUserName;
        }

        /// <summary>
        /// Requires the "PASSWORD" parameter to exist for this tool and project. The password is
        /// stored as given in Value.
        /// </summary>
        private ProjectConfigParameterValue InsertedManagementConfigPassword(long projectId, string managementKey, string password)
        {
            _logger.Debug("ProjectService.InsertedManagementConfigPassword method calling.");
            var ProjectConfigParameterResponse = GetProjectConfigParameter(projectId, managementKey, "PASSWORD");
            var projectConfigParameter = GetProjectConfigParameter(ProjectConfigParameterResponse.ProjectConfigParameterId);

            var projectConfigParameterValueIsPassword = new ProjectConfigParameterValue
            {
                ProjectConfigParameterId = projectConfigParameter.ProjectConfigParameterId,
                Value = password,
                IsActive = true,
            };

            _logger.Debug("ProjectService.InsertedManagementConfigPassword method called.");
            return projectConfigParameterValueIsPassword;
        }
        /// <summary>
        /// Updates the project row, then copies the same settings onto the project's user maps. If
        /// MasterVersionControlId matches no master row, the project's MasterVersionRepositoryId is
        /// set to null. A blank password keeps the one already stored.
        /// </summary>
        private void UpdateVersionControl(ProjectVersionControlConfiguration versionControlConfig, long projectId)
        {
            _logger.Debug("ProjectService.UpdateVersionControl method calling.");
            var projectRepository = _unitOfWork.GetRepository<Project>();
            var project = _unitOfWork.GetRepository<Project>().Queryable().FirstOrDefault(x => x.ProjectId == projectId);
            var managementRepositoryId = _unitOfWork.GetRepository<MasterVersionRepository>().Queryable().FirstOrDefault(x => x.MasterVersionRepositoryId == versionControlConfig.MasterVersionControlId);

            project.MasterVersionRepositoryId = managementRepositoryId?.MasterVersionRepositoryId;
            project.VersionRepositoryUrl = versionControlConfig.Url;
            project.VersionRepositoryUsername = versionControlConfig.UserName;
            if (!string.IsNullOrWhiteSpace(versionControlConfig.Password))
            {
                project.VersionRepositoryPassword = versionControlConfig.Password;
            }
            projectRepository.Update(project);

            UpdateUserProject(versionControlConfig, projectId);

            _logger.Debug("ProjectService.UpdateVersionControl method called.");
        }

        /// <summary>
        /// Copies the version control settings onto every UserProjectMap of the project, whatever
        /// its IsAssigned flag. Returns false with no map changes when MasterVersionControlId
        /// matches no master row, even though the caller has already updated the project row by
        /// then.
        /// </summary>
        private bool UpdateUserProject(ProjectVersionControlConfiguration versionControlConfig, long projectId)
        {
            _logger.Debug("ProjectService.UpdateUserProject method calling.");
            var userProjects = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.ProjectId == projectId);
            if (userProjects == null)
                return false;
            var masterVersionRepository = _unitOfWork.GetRepository<MasterVersionRepository>().Queryable().FirstOrDefault(x => x.MasterVersionRepositoryId == versionControlConfig.MasterVersionControlId);
            if (masterVersionRepository == null)
                return false;
            userProjects.ToList().ForEach(userProject =>
            {
                userProject.MasterVersionRepositoryId = masterVersionRepository.MasterVersionRepositoryId;
                userProject.VersionRepositoryUrl = versionControlConfig.Url;
                userProject.VersionRepositoryUsername = versionControlConfig.UserName;
                if (!string.IsNullOrWhiteSpace(versionControlConfig.Password))
                {
                    userProject.VersionRepositoryPassword = versionControlConfig.Password;
                }
                _unitOfWork.GetRepository<UserProjectMap>().Update(userProject);
            });
            _logger.Debug("ProjectService.UpdateUserProject method called.");
            return true;
        }

        /// <summary>
        /// Returns false when the project does not exist. Otherwise it sets IsActive, persists the
        /// change and returns true. Deleted projects are not excluded.
        /// </summary>
        public bool ActiveOrInActiveProject(long projectId, bool isActive)
        {
            _logger.Debug("ProjectService.ActiveOrInActiveProject method calling.");
            var projects = _unitOfWork.GetRepository<Project>().Queryable().FirstOrDefault(x => x.ProjectId == projectId);
            if (projects == null)
                return false;
            projects.IsActive = isActive;
            _unitOfWork.GetRepository<Project>().Update(projects);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("ProjectService.ActiveOrInActiveProject method called.");
            return true;
        }

        /// <summary>
        /// Joins the project's assigned user maps to non-deleted, active users. IsAssigned and its
        /// "Remove User" label are constants, because only assigned maps are read. No Distinct is
        /// applied, so a user with two assigned map rows appears twice.
        /// </summary>
        public IEnumerable<UserInformation> GetUserForSelectedProject(long projectId)
        {
            _logger.Debug("ProjectService.GetUserForSelectedProject method calling.");
            var userProjectQueryable = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.ProjectId == projectId && x.IsAssigned);
            var userQueryable = _unitOfWork.GetRepository<User>().Queryable().Where(x => !x.IsDeleted && x.IsActive);
            var result = from up in userProjectQueryable
                         join u in userQueryable on up.UserId equals u.UserId
                         select new UserInformation
                         {
                             UserId = up.UserId,
                             UserName = u.UserName,
                             FirstName = u.FirstName,
                             LastName = u.LastName,
                             EmailAddress = u.EmailAddress,
                             IsActive = u.IsActive,
                             IsActiveDesc = u.IsActive == true ? "Active" : "Inactive",
                             DomainName = u.DomainName,
                             IsAssigned = true,
                             IsAssignedDesc = "Remove User"
                         };
            _logger.Debug("ProjectService.GetUserForSelectedProject method called.");
            return result.Where(x => x.IsActive).ToList();
        }

        /// <summary>
        /// Reaches groups through the users assigned to the project: user to group maps with
        /// IsAssigned set, then non-deleted active groups. Distinct runs on rows that are identical
        /// for the same group, so a group reached through two assigned users can collapse into one
        /// entry.
        /// </summary>
        public IEnumerable<GroupDetail> GetGroupForSelectedProject(long projectId)
        {
            _logger.Debug("ProjectService.GetGroupForSelectedProject method calling.");
            var userProjectQueryable = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.ProjectId == projectId && x.IsAssigned);
            var groupQueryable = _unitOfWork.GetRepository<Group>().Queryable().Where(x => !x.IsDeleted && x.IsActive);
            var userGroupQueryable = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(x => x.IsAssigned);
            var result = from up in userProjectQueryable
                         join ug in userGroupQueryable on up.UserId equals ug.UserId
                         join g in groupQueryable on ug.GroupId equals g.GroupId
                         select new GroupDetail
                         {
                             GroupId = ug.GroupId,
                             GroupName = g.GroupName,
                             IsActive = g.IsActive,
                             IsActiveDesc = g.IsActive == true ? "Active" : "Inactive",
                             IsAssigned = true,
                             IsAssignedDesc = "Remove Group",
                         };
            _logger.Debug("ProjectService.GetGroupForSelectedProject method called.");
            return result.Distinct().Where(x => x.IsActive).ToList();
        }

        /// <summary>
        /// Refuses to delete while any user is still assigned to the project. In that case it
        /// returns a RoleDependency whose UserRoles lists those user names. Otherwise it sets
        /// IsDeleted and returns null, so null means the deletion went through. When there are no
        /// dependencies, the project row must exist.
        /// </summary>
        public RoleDependency DeleteProject(long projectId)
        {
            _logger.Debug("ProjectService.DeleteProject method calling.");
            var projects = _unitOfWork.GetRepository<Project>().Queryable().FirstOrDefault(x => x.ProjectId == projectId);
            var roleDependency = new RoleDependency();
            roleDependency.UserRoles = GetAllUserProjectDependency(projectId);
            if (roleDependency.UserRoles.Length != 0)
            {
                _logger.Debug("ProjectService.DeleteProject method called.");
                return roleDependency;
            }
            projects.IsDeleted = true;
            _unitOfWork.GetRepository<Project>().Update(projects);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("ProjectService.DeleteProject method called.");
            return null;
        }

        /// <summary>
        /// Returns the user names of every assigned map row for the project, without filtering on
        /// the user's IsDeleted or IsActive flags.
        /// </summary>
        private string[] GetAllUserProjectDependency(long projectId)
        {
            _logger.Debug("ProjectService.GetAllUserProjectDependency method calling.");
            var userQueryable = _unitOfWork.GetRepository<User>().Queryable();
            var userProjectQueryable = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.IsAssigned);
            var projectQueryable = _unitOfWork.GetRepository<Project>().Queryable().Where(x => x.ProjectId == projectId);
            var result = from p in projectQueryable
                         join up in userProjectQueryable on p.ProjectId equals up.ProjectId
                         join u in userQueryable on up.UserId equals u.UserId
                         select u.UserName;
            _logger.Debug("ProjectService.GetAllUserProjectDependency method called.");
            return result.ToArray();
        }

        /// <summary>
        /// Unassigns the first assigned map row for this user and project. Returns false when no
        /// such row exists.
        /// </summary>
        public bool DeleteUserDependency(long userId, long projectId)
        {
            _logger.Debug("ProjectService.DeleteUserDependency method calling.");
            var UserProjectMapDetails = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.UserId == userId && x.ProjectId == projectId && x.IsAssigned).FirstOrDefault();
            if (UserProjectMapDetails == null)
                return false;
            UserProjectMapDetails.IsAssigned = false;
            _unitOfWork.GetRepository<UserProjectMap>().Update(UserProjectMapDetails);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            _logger.Debug("ProjectService.DeleteUserDependency method called.");
            return true;
        }

        /// <summary>
        /// Clears the user's assignment to the group only when the user is assigned both to the
        /// project and to the group. The method returns true whether or not anything changed.
        /// </summary>
        public bool DeleteGroupDependency(long userId, long projectId, long groupId)
        {
            _logger.Debug("ProjectService.DeleteGroupDependency method calling.");
            var UserProjectMapDetails = _unitOfWork.GetRepository<UserProjectMap>().Queryable().Where(x => x.ProjectId == projectId && x.UserId == userId && x.IsAssigned).FirstOrDefault();
            var UserGroupMapDetails = _unitOfWork.GetRepository<UserGroupMap>().Queryable().Where(x => x.GroupId == groupId && x.UserId == userId && x.IsAssigned).FirstOrDefault();
            if ((UserProjectMapDetails != null) && (UserGroupMapDetails != null) && (UserProjectMapDetails.UserId == UserGroupMapDetails.UserId))
            {
                UserGroupMapDetails.IsAssigned = false;
                _unitOfWork.GetRepository<UserGroupMap>().Update(UserGroupMapDetails);
                _unitOfWork.Save();
                _unitOfWork.Commit();
            }
            _logger.Debug("ProjectService.DeleteGroupDependency method called.");
            return true;
        }


        /// <summary>
        /// Runs the same name checks as CreateNewProject without inserting anything. Message is
        /// copied from the shape check before the uniqueness check runs.
        /// </summary>
        public MessageInfo ValidateNewProjectName(string projectName)
        {
            _logger.Debug("ProjectService.ValidateNewProjectName method calling.");
            var msgInfo = new MessageInfo();
            msgInfo.IsValid = false;
            var isValid = CheckIsNullOrWhiteSpace(projectName);
            msgInfo.Message = isValid.Message;
            if (!isValid.IsValid)
                return msgInfo;

            //Validate Project Name
            var validationResult = ValidateProjectName(projectName);
            if (validationResult == true)
            {
                msgInfo.Message = "Project already exists. Please choose correct project name.";
                _logger.Debug("ProjectService.ValidateNewProjectName method called.");
                return msgInfo;
            }
            else
            {
                msgInfo.IsValid = true;
                _logger.Debug("ProjectService.ValidateNewProjectName method called.");
                return msgInfo;
            }

        }
    }
}
