/*
 * Manages configuration parameters, their allowed values, and the copies of both held for project
 * and user-project configs, all through one unit of work. The public add methods check for a
 * duplicate, insert, and then Save and Commit. The private overloads with the same names only
 * Save, so UpdateMasterConfigurationWithValue can batch several writes and Commit once at the end.
 * Edits to a parameter's values are pushed, by list position, onto the value rows of the project
 * and user-project parameters tied to the config named "Config". Reads build one response holding
 * the active configurable parameters with their values, plus the management and version repository
 * lists. Deleting a parameter only marks it inactive.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TalsaTix.Tool.Core
{
    /// <summary>
    /// Holds no state beyond the three injected services, so every check and write is decided from
    /// fresh repository queries on the shared unit of work.
    /// </summary>
    public class MasterConfigParameterService : IMasterConfigParameterService
    {
        /// <summary>
        /// Supplies every repository used here. Save and Commit are called on it, and the public
        /// write paths call Commit after Save.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger _logger;
        /// <summary>
        /// Supplies the user name written into the debug log lines. It takes no part in any check
        /// or write.
        /// </summary>
        private readonly IUserContext _userContext;

        public MasterConfigParameterService(IUnitOfWork unitOfWork, ILogger logger, IUserContext userContext)
        {
            _unitOfWork = unitOfWork;
            _logger = logger;
            _userContext = userContext;
        }

        /// <summary>
        /// Adds one value to an existing parameter. If the parameter already has a value with the
        /// same text, the method returns IsValid false with a message and writes nothing. Otherwise
        /// the new row is inserted as active and non-default, then saved and committed at once. Id
        /// is not set on the result.
        /// </summary>
        public MessageInfo AddConfigParameterValue(MasterConfigParameterValueDetail request)
        {
            _logger.Debug("MasterConfigParameterService.AddConfigParameterValue method calling by " + _userContext.UsernameWithoutDomainName + ".");
            MessageInfo mapping = new MessageInfo();
            // The request's MasterConfigParameterValueId carries the id of the parameter that the
            // value is added to; the value must not stand among that parameter's values yet.
            bool checkValue = ValidateConfigurationParameterValue(request.MasterConfigParameterValueId, 0, request.Value);

            if (checkValue)
            {
                mapping.Message = "Configuration parameter value already exists. Please choose correct parameter value.";
                mapping.IsValid = false;
                _logger.Debug("MasterConfigParameterService.AddConfigParameterValue method called by " + _userContext.UsernameWithoutDomainName + ".");
                return mapping;
            }
            var insertReturn = InsertMasterConfigParameterValue(request.MasterConfigParameterValueId, request.Value);
            // Save and then Commit are both called here because this public method ends the batch.
            // The private overload leaves Commit to its caller.
            _unitOfWork.Save();
            _unitOfWork.Commit();
            mapping.IsValid = true;
            _logger.Debug("MasterConfigParameterService.AddConfigParameterValue method called by " + _userContext.UsernameWithoutDomainName + ".");
            return mapping;
        }

        /// <summary>
        /// Runs the same duplicate check and insert as the public overload, but only Saves and
        /// returns a bool. True means the value was inserted; false means an equal value already
        /// exists under the parameter. UpdateMasterConfigurationWithValue calls it for values whose
        /// id matched no stored row, so its later Commit covers this insert.
        /// </summary>
        private bool AddConfigParameterValue(long masterConfigParameterId, string value)
        {
            _logger.Debug("MasterConfigParameterService.AddConfigParameterValue method calling by " + _userContext.UsernameWithoutDomainName + ".");
            bool isInValid = false;
            bool checkValue = ValidateConfigurationParameterValue(masterConfigParameterId, 0, value);

            if (checkValue)
            {
                isInValid = false;
                _logger.Debug("MasterConfigParameterService.AddConfigParameterValue method called by " + _userContext.UsernameWithoutDomainName + ".");
                return isInValid;
            }
            var insertReturn = InsertMasterConfigParameterValue(masterConfigParameterId, value);
            _unitOfWork.Save();
            isInValid = true;
            _logger.Debug("MasterConfigParameterService.AddConfigParameterValue method called by " + _userContext.UsernameWithoutDomainName + ".");
            return isInValid;
        }

        /// <summary>
        /// Builds the new value row as active and not default under the given parameter id and
        /// hands it to the repository. It does not Save, so the caller must.
        /// </summary>
        private MasterConfigParameterValue InsertMasterConfigParameterValue(long configParameterId, string parameterValue)
        {
            MasterConfigParameterValue configParameterValue = new MasterConfigParameterValue
            {
                Value = parameterValue,
                IsActive = true,
                IsDefault = false,
                MasterConfigParameterId = configParameterId
            };
            var insertReturnvalue = _unitOfWork.GetRepository<MasterConfigParameterValue>().Insert(configParameterValue);
            return insertReturnvalue;
        }

        private bool ValidateMasterConfigurationParameterValue(long configParameterId, string parameterValue)
        {
            _logger.Debug("ValidateMasterConfigurationParameterValue.ValidateNewConfigurationName method calling.");
            var mcp = _unitOfWork.GetRepository<MasterConfigParameter>().Queryable();
            var existingConfigurations = mcp.Count(x => x.MasterConfigParameterId != configParameterId && x.MasterConfigParameterName == parameterValue);
            _logger.Debug("ValidateMasterConfigurationParameterValue.ValidateNewConfigurationName method called.");
            return existingConfigurations > 0;
        }

        /// <summary>
        /// Returns true when another value with the same text already exists under the parameter.
        /// The count is limited to masterconfigParameterId and skips the row whose id is
        /// configParameterId, so an edited value is not counted against itself. Example: parameter
        /// 5 holds "A" (id 11) and "B" (id 12). Checking "A" with id 11 counts 0 and gives false;
        /// checking "A" with id 12 counts 1 and gives true.
        /// </summary>
        private bool ValidateConfigurationParameterValue(long masterconfigParameterId, long configParameterId, string parameterValue)
        {
            _logger.Debug("MasterConfigParameterService.ValidateNewConfigurationName method calling.");
            var dcp = _unitOfWork.GetRepository<MasterConfigParameterValue>().Queryable().Where(x => x.MasterConfigParameterId == masterconfigParameterId);
            var existingConfigurations = dcp.Count(x => x.MasterConfigParameterValueId != configParameterId && x.Value == parameterValue);
            _logger.Debug("MasterConfigParameterService.ValidateNewConfigurationName method called.");
            return existingConfigurations > 0;
        }

        /// <summary>
        /// Creates a new configurable parameter named by request.Value. If any active configurable
        /// parameter already has that name, it returns IsValid false with a message. Otherwise the
        /// parameter is inserted, saved and committed. An inactive parameter with the same name
        /// does not block the insert.
        /// </summary>
        public MessageInfo AddNewConfiguration(MasterConfigParameterValueDetail request)
        {
            _logger.Debug("MasterConfigParameterService.AddNewConfiguration method calling by " + _userContext.UsernameWithoutDomainName + ".");
            MessageInfo mapping = new MessageInfo();
            bool checkName = ValidateNewConfigurationName(request.Value);

            if (checkName)
            {
                mapping.Message = "Configuration name already exists. Please choose correct configuration name.";
                mapping.IsValid = false;
                _logger.Debug("MasterConfigParameterService.AddNewConfiguration method called by " + _userContext.UsernameWithoutDomainName + ".");
                return mapping;
            }
            var insertReturn = InsertMasterConfiguration(request.Value);
            _unitOfWork.Save();
            _unitOfWork.Commit();
            mapping.IsValid = true;
            _logger.Debug("MasterConfigParameterService.AddNewConfiguration method called by " + _userContext.UsernameWithoutDomainName + ".");
            return mapping;
        }

        /// <summary>
        /// Private counterpart that UpdateMasterConfigurationWithValue uses for a new parameter. It
        /// runs the same name check and insert, Saves without Commit, and returns true only when
        /// the row was inserted.
        /// </summary>
        private bool AddNewConfiguration(string masterConfigParameterName)
        {
            _logger.Debug("MasterConfigParameterService.AddNewConfiguration method calling by " + _userContext.UsernameWithoutDomainName + ".");
            bool isInValid = false;
            MessageInfo mapping = new MessageInfo();
            bool checkName = ValidateNewConfigurationName(masterConfigParameterName);

            if (checkName)
            {
                isInValid = false;
                _logger.Debug("MasterConfigParameterService.AddNewConfiguration method called by " + _userContext.UsernameWithoutDomainName + ".");
                return isInValid;
            }
            var insertReturn = InsertMasterConfiguration(masterConfigParameterName);
            _unitOfWork.Save();
            isInValid = true;
            _logger.Debug("MasterConfigParameterService.AddNewConfiguration method called by " + _userContext.UsernameWithoutDomainName + ".");
            return isInValid;
        }

        /// <summary>
        /// Saves a parameter's name and its whole value list in one call, creating the parameter
        /// when MasterConfigParameterId is 0. Order: reject a name used by another active
        /// configurable parameter, then reject any value that duplicates another stored value of
        /// the same parameter, then take either the values path or, when no values were sent, the
        /// name-only path. On success the single Commit happens here and Id is set to the
        /// parameter's id. If the values path fails after writes have begun, IsValid is false,
        /// Commit is skipped and no message is set.
        /// </summary>
        public MessageInfo UpdateMasterConfigurationWithValue(ProjectConfiguration request)
        {
            _logger.Debug("MasterConfigParameterService.UpdateMasterConfigurationWithValue method calling by " + _userContext.UsernameWithoutDomainName + ".");
            bool isMultiple = false;
            MessageInfo mapping = new MessageInfo();

            // Excluding the request's own id lets an existing parameter keep its current name. For
            // a new parameter the id is 0, so any active configurable parameter with that name
            // blocks it.
            bool checkName = ValidateUpdateMasterConfigurationName(request.MasterConfigParameterName, request.MasterConfigParameterId);
            if (checkName)
            {
                mapping.Message = "Configuration name already exists. Please choose correct configuration name.";
                mapping.IsValid = false;
                _logger.Debug("MasterConfigParameterService.UpdateMasterConfigurationWithValue method called by ation " + _userContext.UsernameWithoutDomainName + ".");
                return mapping;
            }
            else
            {
                // isMultiple only records that the name check passed. It selects the name-only
                // branch below when checkProject stays false.
                isMultiple = true;
            }

            bool checkProject = false;
            bool projectvalue = false;
            bool projectparam = false;
            // Each value is checked against the stored values of this parameter, excluding its own
            // id. So changing a value to the text of a sibling fails, while keeping its own text
            // passes. The first duplicate returns at once, before anything is written.
            // checkProject ends true only if at least one value was sent, since an empty list
            // never enters the loop.
            foreach (var masterConfigParameterValue in request.MasterConfigParameterValue)
            {
                bool checkValue = ValidateConfigurationParameterValue(request.MasterConfigParameterId, masterConfigParameterValue.MasterConfigParameterValueId, masterConfigParameterValue.Value);
                if (checkValue)
                {
                    mapping.Message = "Configuration parameter value already exists. Please choose correct parameter value.";
                    mapping.IsValid = false;
                    checkProject = false;
                    _logger.Debug("MasterConfigParameterService.UpdateMasterConfigurationWithValue method called by " + _userContext.UsernameWithoutDomainName + ".");
                    return mapping;
                }
                else
                {
                    checkProject = true;
                }
            }

            if (checkProject)
            {
                if (request.MasterConfigParameterId == 0)
                {
                    // The new parameter is created first so the values below have an id to attach
                    // to.
                    var newConfiguration = AddNewConfiguration(request.MasterConfigParameterName);
                    if (newConfiguration)
                    {
                        // The id is looked up by name among active parameters after the Save
                        // inside AddNewConfiguration. It is then written back into the request so
                        // the value writes and the rename below use it.
                        var masterconfigparam = _unitOfWork.GetRepository<MasterConfigParameter>().Queryable().FirstOrDefault(x => x.MasterConfigParameterName == request.MasterConfigParameterName && x.IsActive == true);
                        request.MasterConfigParameterId = masterconfigparam.MasterConfigParameterId;
                    }
                }
                // count tallies values that were either updated in place or inserted. It must
                // reach the number of request values for the project copies to be refreshed.
                var count = 0;
                request.MasterConfigParameterValue.ToList().ForEach((configVal) =>
                {
                    // A value id that matches a stored row updates that row's text without a Save.
                    // An id that matches nothing, such as 0 for a new value, falls through to an
                    // insert under the parameter. The update matches by value id alone, not by
                    // parameter.
                    bool update = UpdateMasterConfigurationParameterValue(configVal.Value, configVal.MasterConfigParameterValueId, request.MasterConfigParameterId);
                    if (update)
                    {
                        count++;
                    }
                    else
                    {
                        // The insert path repeats the duplicate check, and only a value that was
                        // actually inserted adds to count.
                        var insert = AddConfigParameterValue(request.MasterConfigParameterId, configVal.Value);
                        if (insert)
                        {
                            count++;
                        }
                    }                   
                });

                // The values are copied onto the project and user-project parameter values only
                // when every request value was accounted for. The results of those two copies do
                // not affect the outcome of this call.
                if (count == request.MasterConfigParameterValue.Count())
                {
                    projectvalue = true;
                    UpdateProjectConfigurationParameterValue(request.MasterConfigParameterId);
                    UpdateUserProjectConfigurationParameterValue(request.MasterConfigParameterId);
                }

                // The rename runs on this path even when count fell short, and it also renames the
                // linked project and user-project parameter keys. It fails only when no parameter
                // has this id.
                projectparam = UpdateMasterConfiguration(request.MasterConfigParameterName, request.MasterConfigParameterId);

                // Both the value sync and the rename must succeed before Commit runs. Otherwise
                // IsValid is false and the earlier Saves are not followed by a Commit.
                if (projectvalue && projectparam)
                {
                    _unitOfWork.Commit();
                    mapping.IsValid = true;
                    mapping.Id = request.MasterConfigParameterId;
                    _logger.Debug("MasterConfigParameterService.UpdateMasterConfigurationWithValue method called by " + _userContext.UsernameWithoutDomainName + ".");
                    return mapping;
                }
                else
                {
                    mapping.IsValid = false;
                }
            }
            else if (isMultiple)
            {
                // Name-only path, used when no values were sent. A new parameter's id is looked up
                // by name among active rows.
                if (request.MasterConfigParameterId == 0)
                {
                    // Returns true when the row was inserted. The id lookup on the next line runs
                    // either way.
                    projectparam = AddNewConfiguration(request.MasterConfigParameterName);
                    var masterconfigparam = _unitOfWork.GetRepository<MasterConfigParameter>().Queryable().Where(x => x.MasterConfigParameterName == request.MasterConfigParameterName && x.IsActive == true).FirstOrDefault();
                    request.MasterConfigParameterId = masterconfigparam.MasterConfigParameterId;
                }
                else
                {
                    // For an existing parameter, only the name and the linked project and
                    // user-project keys change. The stored values are left as they are.
                    projectparam = UpdateMasterConfiguration(request.MasterConfigParameterName, request.MasterConfigParameterId);
                }
                if (projectparam)
                {
                    _unitOfWork.Commit();
                    mapping.IsValid = true;
                    mapping.Id = request.MasterConfigParameterId;
                    _logger.Debug("MasterConfigParameterService.UpdateMasterConfigurationWithValue method called by " + _userContext.UsernameWithoutDomainName + ".");
                    return mapping;
                }
            }
            // Reached without a Commit when the values path failed or the name-only step returned
            // false. In the second case IsValid keeps MessageInfo's default.
            return mapping;
        }

        /// <summary>
        /// Renames the parameter and copies the new name into KeyName of the first project
        /// parameter and the first user-project parameter that point at it, then Saves. Only one
        /// row of each kind is renamed, even if several reference the parameter. Returns false
        /// without writing when the id matches no parameter.
        /// </summary>
        private bool UpdateMasterConfiguration(string masterConfigParameterName, long masterConfigParameterId)
        {
            bool isValid = false;
            var mc = _unitOfWork.GetRepository<MasterConfigParameter>().Queryable().FirstOrDefault(x=>x.MasterConfigParameterId == masterConfigParameterId);
            if (mc != null)
            {
                mc.MasterConfigParameterName = masterConfigParameterName;
                _unitOfWork.GetRepository<MasterConfigParameter>().Update(mc);

                var pcp = _unitOfWork.GetRepository<ProjectConfigParameter>().Queryable().FirstOrDefault(x => x.MasterConfigParameterId == masterConfigParameterId);
                if (pcp != null)
                {
                    pcp.KeyName = masterConfigParameterName;
                    _unitOfWork.GetRepository<ProjectConfigParameter>().Update(pcp);
                }
                var upcp = _unitOfWork.GetRepository<UserProjectConfigParameter>().Queryable().FirstOrDefault(x => x.MasterConfigParameterId == masterConfigParameterId);
                if (upcp != null)
                {
                    upcp.KeyName = masterConfigParameterName;
                    _unitOfWork.GetRepository<UserProjectConfigParameter>().Update(upcp);
                }

                _unitOfWork.Save();

                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Overwrites the text of the value row with the given value id and queues the update
        /// without Saving. The parameter id argument plays no part in the lookup. Returns false
        /// when no row has that id, which UpdateMasterConfigurationWithValue takes as the signal to
        /// insert instead.
        /// </summary>
        private bool UpdateMasterConfigurationParameterValue(string masterConfigParameterValue, long masterConfigParameterValueId, long masterConfigParameterId)
        {
            bool isValid = false;
            var mc = _unitOfWork.GetRepository<MasterConfigParameterValue>().Queryable().FirstOrDefault(x => x.MasterConfigParameterValueId == masterConfigParameterValueId);
            if (mc != null)
            {
                mc.Value = masterConfigParameterValue;
                _unitOfWork.GetRepository<MasterConfigParameterValue>().Update(mc);
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Copies master values onto the value rows of this parameter's project copy under the
        /// project config named "Config", pairing them by list position. That project config must
        /// exist, since its id is read directly. Example: master values [A, B, C] and project
        /// values [p1, p2] give p1=A and p2=B; C has no partner and is skipped. Both lists come
        /// from queries without an OrderBy, so the pairing follows the order the store returns.
        /// Returns true when a project copy exists and the parameter has at least one value.
        /// </summary>
        private bool UpdateProjectConfigurationParameterValue(long masterConfigParameterId)
        {
            bool valStatus = false;
            var pcId = _unitOfWork.GetRepository<ProjectConfig>().Queryable().FirstOrDefault(x => x.ProjectConfigName == "Config");
            var updatemcp = _unitOfWork.GetRepository<MasterConfigParameterValue>().Queryable().Where(x => x.MasterConfigParameterId == masterConfigParameterId).ToList();
            var getpcp = _unitOfWork.GetRepository<ProjectConfigParameter>().Queryable().FirstOrDefault(x => x.MasterConfigParameterId == masterConfigParameterId && x.ProjectConfigId == pcId.ProjectConfigId);
            if (getpcp != null)
            {
                var updatepcp = _unitOfWork.GetRepository<ProjectConfigParameterValue>().Queryable().Where(x => x.ProjectConfigParameterId == getpcp.ProjectConfigParameterId).ToList();
                if (updatemcp.Count > 0)
                {
                    updatemcp.ToList().ForEach(masterConfig =>
                    {
                        // IndexOf gives the element's position because each element is a distinct
                        // entity object in the list, so it acts as a loop counter.
                        var index = updatemcp.IndexOf(masterConfig);
                        // Guards the index against the project list, which may be shorter than the
                        // master list. Extra project rows beyond the master count are left
                        // unchanged.
                        if ((updatepcp.Count - 1) >= index)
                        {
                            long configValId = updatepcp[index].ProjectConfigParameterValueId;
                            var upcp = _unitOfWork.GetRepository<ProjectConfigParameterValue>().Queryable().FirstOrDefault(x => x.ProjectConfigParameterValueId == configValId);
                            if (upcp != null)
                                upcp.Value = masterConfig.Value;
                            _unitOfWork.GetRepository<ProjectConfigParameterValue>().Update(upcp);
                            // Each paired row is saved on its own inside the loop.
                            _unitOfWork.Save();
                        }
                    });
                    valStatus = true;
                }
            }
            return valStatus;
        }

        /// <summary>
        /// Mirrors UpdateProjectConfigurationParameterValue for the user-project copy under the
        /// user-project config named "Config". It uses the same position pairing, skips unmatched
        /// master values the same way, and Saves per row. It returns true only when a copy exists
        /// and the master list is not empty.
        /// </summary>
        private bool UpdateUserProjectConfigurationParameterValue(long masterConfigParameterId)
        {
            bool valStatus = false;
            var upcId = _unitOfWork.GetRepository<UserProjectConfig>().Queryable().FirstOrDefault(x => x.UserProjectConfigName == "Config");
            var updatemcp = _unitOfWork.GetRepository<MasterConfigParameterValue>().Queryable().Where(x => x.MasterConfigParameterId == masterConfigParameterId).ToList();
            var getupcp = _unitOfWork.GetRepository<UserProjectConfigParameter>().Queryable().FirstOrDefault(x => x.MasterConfigParameterId == masterConfigParameterId && x.UserProjectConfigId == upcId.UserProjectConfigId);
            if (getupcp != null)
            {
                var updateupcp = _unitOfWork.GetRepository<UserProjectConfigParameterValue>().Queryable().Where(x => x.UserProjectConfigParameterId == getupcp.UserProjectConfigParameterId).ToList();
                if (updatemcp.Count > 0)
                {
                    updatemcp.ToList().ForEach(masterConfig =>
                    {
                        var index = updatemcp.IndexOf(masterConfig);
                        if ((updateupcp.Count - 1) >= index)
                        {
                            long configValId = updateupcp[index].UserProjectConfigParameterValueId;
                            var umcp = _unitOfWork.GetRepository<UserProjectConfigParameterValue>().Queryable().FirstOrDefault(x => x.UserProjectConfigParameterValueId == configValId);
                            if (umcp != null)
                                umcp.Value = masterConfig.Value;
                            _unitOfWork.GetRepository<UserProjectConfigParameterValue>().Update(umcp);
                            _unitOfWork.Save();
                        }
                    });
                    valStatus = true;
                }
            }
            return valStatus;
        }

        private bool UpdateMasterConfigurationValue(string masterConfigParameterName, long masterConfigParameterId)
        {
            bool isValid = false;
            var mc = _unitOfWork.GetRepository<MasterConfig>().Queryable().FirstOrDefault(x => x.MasterConfigName == "Config");
            var mcp = _unitOfWork.GetRepository<MasterConfigParameter>().Queryable().FirstOrDefault(x => x.MasterConfigParameterName == masterConfigParameterName && x.MasterConfigParameterId == masterConfigParameterId);
            if (mcp != null)
            {
                _unitOfWork.GetRepository<MasterConfigParameter>().Update(mcp);
                _unitOfWork.Save();
                _unitOfWork.Commit();
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Builds a new active, configurable parameter under the active master config named
        /// "Config", using the name as its description too, and queues the insert without Saving.
        /// An active master config with that name must exist, since its id is read directly.
        /// </summary>
        private MasterConfigParameter InsertMasterConfiguration(string configName)
        {
            var mc = _unitOfWork.GetRepository<MasterConfig>().Queryable().FirstOrDefault(x => x.MasterConfigName == "Config" && x.IsActive);
            MasterConfigParameter masterConfigParameter = new MasterConfigParameter
            {
                MasterConfigId = mc.MasterConfigId,
                MasterConfigParameterName = configName,
                IsActive = true,
                IsConfig = true,
                ParameterDescription = configName
            };
            var insertReturnvalue = _unitOfWork.GetRepository<MasterConfigParameter>().Insert(masterConfigParameter);
            return insertReturnvalue;
        }

        /// <summary>
        /// Returns true when any active, configurable parameter already has this name. Inactive or
        /// non-configurable rows with the same name do not count, so a deleted parameter's name can
        /// be reused.
        /// </summary>
        private bool ValidateNewConfigurationName(string configName)
        {
            _logger.Debug("MasterConfigParameterService.ValidateNewConfigurationName method calling.");
            var mcp = _unitOfWork.GetRepository<MasterConfigParameter>().Queryable();
            var existingConfigurations = mcp.Count(x => x.MasterConfigParameterName == configName && x.IsConfig && x.IsActive);
            _logger.Debug("MasterConfigParameterService.ValidateNewConfigurationName method called.");
            return existingConfigurations > 0;
        }

        /// <summary>
        /// Works like ValidateNewConfigurationName but skips the parameter being edited. So keeping
        /// the current name passes, while taking another active parameter's name fails.
        /// </summary>
        private bool ValidateUpdateMasterConfigurationName(string masterConfigName, long masterConfigParameterId)
        {
            _logger.Debug("MasterConfigParameterService.ValidateUpdateMasterConfigurationName method calling.");
            var mcp = _unitOfWork.GetRepository<MasterConfigParameter>().Queryable();
            var existingConfigurations = mcp.Count(x => x.MasterConfigParameterName == masterConfigName && x.MasterConfigParameterId != masterConfigParameterId && x.IsConfig && x.IsActive);
            _logger.Debug("MasterConfigParameterService.ValidateUpdateMasterConfigurationName method called.");
            return existingConfigurations > 0;
        }

        /// <summary>
        /// Gathers four lists into one response: the configurable parameters with values, the same
        /// parameters with a joined value description, the management repositories and the version
        /// repositories.
        /// </summary>
        public ProjectConfigResponse GetProjectConfigs()
        {
            _logger.Debug("MasterConfigParameterService.GetProjectConfigs method calling by " + _userContext.UsernameWithoutDomainName + ".");
            ProjectConfigResponse response = new ProjectConfigResponse();
            response.ProjectConfigs = GetConfigurations();
            response.ProjectConfigDesc = GetConfigurationDesc();
            response.ManagementConfigs = GetManagementRepositories();
            response.VersionControls = GetVersionRepositories();
            _logger.Debug("MasterConfigParameterService.GetProjectConfigs method called by " + _userContext.UsernameWithoutDomainName + ".");
            return response;
        }

        /// <summary>
        /// Lists active configurable parameters with their values. The parameter list is
        /// materialized so List.ForEach can attach a value list to each object. Each attached value
        /// list stays a deferred query that runs when the caller enumerates it.
        /// </summary>
        private IEnumerable<ProjectConfiguration> GetConfigurations()
        {
            _logger.Debug("MasterConfigParameterService.GetConfigurations method calling by " + _userContext.UsernameWithoutDomainName + ".");
            var configs = _unitOfWork.GetRepository<MasterConfigParameter>().Queryable().Where(u => u.IsActive == true);
            var masterConfigParameter = configs.Where(mcp => mcp.IsConfig == true)
                                               .Select(mcp => new ProjectConfiguration()
                                               {
                                                   MasterConfigParameterId = mcp.MasterConfigParameterId,
                                                   MasterConfigParameterName = mcp.MasterConfigParameterName
                                               }).ToList();
            masterConfigParameter.ForEach((config) =>
            {
                config.MasterConfigParameterValue = GetConfigurationValues(config.MasterConfigParameterId);

            });
            _logger.Debug("MasterConfigParameterService.GetConfigurations method called by " + _userContext.UsernameWithoutDomainName + ".");
            return masterConfigParameter;
        }

        /// <summary>
        /// Returns the same rows as GetConfigurations, plus MasterConfigParameterValueDesc, which
        /// is the parameter's values joined with commas in query order. Example: values "Low" and
        /// "High" give "Low,High", and a parameter with no values gets an empty string. The value
        /// query is built twice: once kept as a deferred list and once enumerated for the join.
        /// </summary>
        private IEnumerable<ProjectConfiguration> GetConfigurationDesc()
        {
            _logger.Debug("MasterConfigParameterService.GetConfigurations method calling by " + _userContext.UsernameWithoutDomainName + ".");
            var configs = _unitOfWork.GetRepository<MasterConfigParameter>().Queryable().Where(u => u.IsActive == true);
            var masterConfigParameter = configs.Where(mcp => mcp.IsConfig == true)
                                               .Select(mcp => new ProjectConfiguration()
                                               {
                                                   MasterConfigParameterId = mcp.MasterConfigParameterId,
                                                   MasterConfigParameterName = mcp.MasterConfigParameterName
                                               }).ToList();
            masterConfigParameter.ForEach((config) =>
            {
                config.MasterConfigParameterValue = GetConfigurationValues(config.MasterConfigParameterId);
                config.MasterConfigParameterValueDesc = string.Join(",", GetConfigurationValues(config.MasterConfigParameterId).Select(p => p.Value.ToString()));
            });
            _logger.Debug("MasterConfigParameterService.GetConfigurations method called by " + _userContext.UsernameWithoutDomainName + ".");
            return masterConfigParameter;
        }

        /// <summary>
        /// Returns a deferred projection of every value row of the parameter, active or not.
        /// Nothing is read until it is enumerated, and each enumeration queries again.
        /// </summary>
        private IEnumerable<MasterConfigParameterValueDetail> GetConfigurationValues(long masterConfigParameterId)
        {
            _logger.Debug("MasterConfigParameterService.GetConfigurations method called by " + _userContext.UsernameWithoutDomainName + ".");
            var configs = _unitOfWork.GetRepository<MasterConfigParameterValue>().Queryable().Where(v => v.MasterConfigParameterId == masterConfigParameterId);
            var masterConfigParameterValue = configs.Select(v => new MasterConfigParameterValueDetail()
            {
                MasterConfigParameterValueId = v.MasterConfigParameterValueId,
                Value = v.Value
            });
            return masterConfigParameterValue;
        }

        /// <summary>
        /// Lists active management repositories, each unselected, followed by an added "None" entry
        /// that is selected. So "None" is always last and always the preselected choice. Key is not
        /// set on these entries.
        /// </summary>
        private IEnumerable<ProjectConfiguration> GetManagementRepositories()
        {
            _logger.Debug("MasterConfigParameterService.GetManagementRepositories method calling by " + _userContext.UsernameWithoutDomainName + ".");
            var configs = _unitOfWork.GetRepository<MasterManagementRepository>().Queryable().Where(mc => mc.IsActive == true);
            var configuration = configs.Select(mc => new ProjectConfiguration()
            {
                Value = mc.MasterManagementRepositoryName,
                IsSelected = false
            }).ToList();
            configuration.Add(new ProjectConfiguration() { Value = "None", IsSelected = true });
            _logger.Debug("MasterConfigParameterService.GetManagementRepositories method called by " + _userContext.UsernameWithoutDomainName + ".");
            return configuration;
        }

        /// <summary>
        /// Lists active version repositories, with the id as an invariant-culture string Key.
        /// Unlike the management list, no "None" entry is added. A stored repository named exactly
        /// "None" is marked selected; if there is none, nothing is selected. Rows come from Get()
        /// rather than Queryable().
        /// </summary>
        private IEnumerable<ProjectConfiguration> GetVersionRepositories()
        {
            _logger.Debug("MasterConfigParameterService.GetVersionRepositories method calling by " + _userContext.UsernameWithoutDomainName + ".");
            var configs = _unitOfWork.GetRepository<MasterVersionRepository>().Get().Where(mc => mc.IsActive == true);
            var configuration = configs.Select(mc => new ProjectConfiguration()
            {
                Key = mc.MasterVersionRepositoryId.ToString(CultureInfo.InvariantCulture),
                Value = mc.MasterVersionRepositoryName,
                IsSelected = false
            }).ToList();

            configuration.ForEach((data) =>
            {
                if (data.Value == "None")
                {
                    data.IsSelected = true;
                }
            });
            _logger.Debug("MasterConfigParameterService.GetVersionRepositories method called by " + _userContext.UsernameWithoutDomainName + ".");
            return configuration;
        }    

        /// <summary>
        /// Soft-deletes a parameter by clearing IsActive, then Saves and Commits. Its values and
        /// project copies stay as they are. The name checks and the reads stop seeing it because
        /// they filter on IsActive. Returns true whether or not a parameter with that id existed.
        /// </summary>
        public bool DeleteMasterConfiguration(long masterConfigId)
        {
             _logger.Debug("MasterConfigParameterService.DeleteMasterConfiguration method calling.");

            var mcp = _unitOfWork.GetRepository<MasterConfigParameter>().Queryable().Where(u => u.MasterConfigParameterId == masterConfigId).FirstOrDefault();
            if (mcp != null)
            {
                mcp.IsActive = false;
                _unitOfWork.GetRepository<MasterConfigParameter>().Update(mcp);
                _unitOfWork.Save();
                _unitOfWork.Commit();
            }

            _logger.Debug("MasterConfigParameterService.DeleteMasterConfiguration method called.");
            return true;
        }
    }
}
