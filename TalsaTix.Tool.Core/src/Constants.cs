/*
 * Holds shared constant values: stored procedure and configuration key names, the super admin
 * account name, and the user-facing messages for validation, duplicate-name and template save
 * results. Because these are const fields, C# copies each value into every assembly that reads it,
 * so changing a value here requires rebuilding those assemblies to take effect.
 */
namespace TalsaTix.Tool.Core
{
    public static class Constants
    {
        /// <summary>
        /// These values are database object names and must match the names that exist in the
        /// database exactly.
        /// </summary>
        public const string StoredProcProjectSetup = "sProjectSetup";
        public const string StoredProcUserProjectSetup = "sUserProjectSetup";
        public const string StoredProcTemplateField = "sGetTemplateField";
        public const string StoredProcTemplateTableColumn = "sGetTemplateTableColumn";
        public const string StoredProcExecuteDynamicQuery = "sExecuteDynamicQuery";

        public const string POSTED_COMMENTS = "POSTED";

        /// <summary>
        /// WindowsAuthenticationService.Authenticate compares a login name with this value ignoring
        /// case, and a match sends the login through the super admin password checks.
        /// </summary>
        public const string SuperAdmin = "UserAdmin";

        public const string Environment = "strEnvironment";

        public const string Browser = "strBrowserType";

        public const string ProjectConfigName = "Config";

        public const string ProjectUrl = "URL";

        /// <summary>
        /// These values are used as lookup keys, so callers depend on their exact text and casing.
        /// </summary>
        public const string ProjectUserName = "USERNAME";

        public const string ProjectPassword = "PASSWORD";

        public const string None = "None";

        /// <summary>
        /// Messages shown to users when a name is already taken; each asks for a different name.
        /// </summary>
        public const string DuplicateGroup = "Group already exists. Please choose correct group name.";

        public const string DuplicateGraphName = "Graph Name already exists. Please choose correct graph name.";

        public const string DuplicateTemplate = "Template with same name already exists. Please choose another template name.";

        public const string MegSavedTemplate = "Template has been created.";

        public const string MegSavedAndPublishTemplate = "Template has been created and published.";

        public const string MegUpdatedTemplate = "Template has been updated";

        public const string MegUpdatedAndPublishTemplate = "Template has been updated and published.";

        /// <summary>
        /// Unlike the other template messages, this one explains that a new unpublished template is
        /// created instead of reusing the name.
        /// </summary>
        public const string DuplicatePublishTemplateName = "This will create a new unpublished template with a unique name. As this template name is already being used, Please provide a different template name.";

        public const string MegNewUnpublishedTemplate = "A new unpublished template has been created.";
        public const string MegUpdateAndPublishTemplate = "Template has been updated and published. Project(s) associated with this template have also been refreshed with updated template, if any.";

        /// <summary>
        /// The group name rules apply in this order of messages: not blank, at least one letter, at
        /// least one character.
        /// </summary>
        public const string ValidateGroupName = "Space or null not allowed.";

        public const string ValidateGroupNameforAlphabet = "Group name should contain at least one alphabet.";

        public const string ValidateGroupNameforMinCharLength = "Group name should contain at least one character.";

        public const string DuplicateUser = "User already exists. Please choose correct user name.";

        public const string DuplicateProject = "Project already exists. Please choose correct project name.";

        public const string DuplicateConfigurationValue = "Configuration parameter value already exists. Please choose correct parameter value.";

        public const string DuplicateConfiguration = "Configuration name already exists. Please choose correct configuration name.";

        /// <summary>
        /// The super admin account cannot be deactivated or deleted; these messages report a
        /// refused attempt.
        /// </summary>
        public const string ActivateDeactivateSuperAdmin = "Can't Deactivate a system administrator.";

        public const string DeleteSuperAdmin = "Can't Delete a system administrator.";

        public const string DeleteTemplateNotFound = "Template not found.";

        public const string DeleteTemplate = "Template(s) deleted successfully.";

        public const string ValidateProjectName = "Space or null not allowed in project name.";

        public const string ValidateProjectNameforAlphabet = "Project name should contain at least one alphabet.";

        /// <summary>
        /// Project names need at least two characters, while group names need only one.
        /// </summary>
        public const string ValidateProjectNameforMinCharLength = "Project name should contain at least two character.";

        public const string DefaultGroupNameMsg = "Group name cannot be Default";

        public const string DefaultTemplateMsg = "Default template already exists for selected template module";

        /// <summary>
        /// Typed long, so it compares directly with long identifier columns without a cast.
        /// </summary>
        public const long TestCaseTemplateTypeId = 1;

        public const int Counter = 1;

    }
}
