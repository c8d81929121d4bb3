/*
 * Plain data shapes for projects, tool configuration, roles, users, menus and report graphs,
 * passed between the service interfaces and their callers. Several types build on one another:
 * ProjectInformation extends ProjectDetail, the two tool configurations extend UrlCredential
 * (itself a Credential), and UserDependency and Validation extend MessageInfo. Apart from
 * MenuInformation's constructor, none of these types has logic, so nothing here checks values or
 * keeps related fields consistent.
 */
namespace TalsaTix.Tool.Abstractions.DomainModels
{
    using System;
    using System.Collections.Generic;
    using TalsaTix.Tool.Abstractions.Entities;

    /// <summary>
    /// Pairs a user and a project with a framework path; IUserProjectService.UpdateUserProject
    /// takes it.
    /// </summary>
    public class RepositoryRequest
    {
        public long UserId { get; set; }

        public long ProjectId { get; set; }

        public string FrameworkPath { get; set; }

    }

    /// <summary>
    /// Returned by IGroupService.DeleteGroupAndGroupRoles and IProjectService.DeleteProject, so a
    /// delete hands back an array of role strings rather than a flag.
    /// </summary>
    public class RoleDependency
    {
        public string[] UserRoles { get; set; }
    }

    /// <summary>
    /// Summary of one project, used for the project lists in AuthenticationResult, LoginResponse
    /// and UserInformation. IsActive and IsActiveDesc are set separately; nothing here derives one
    /// from the other. The dates are nullable, so a project can have no start or end.
    /// </summary>
    public class ProjectDetail
    {
        public long ProjectId { get; set; }

        public string ProjectName { get; set; }

        public string ProjectType { get; set; }

        public string ProjectMethodology { get; set; }

        public string ClientName { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool IsActive { get; set; }

        public string IsActiveDesc { get; set; }

        public string CreatedBy { get; set; }
    }

    /// <summary>
    /// Returned by IMasterConfigParameterService.GetProjectConfigs; all four sequences hold the
    /// same element type and differ only in how a service fills them.
    /// </summary>
    public class ProjectConfigResponse
    {
        public IEnumerable<ProjectConfiguration> ProjectConfigs { get; set; }
        public IEnumerable<ProjectConfiguration> ProjectConfigDesc { get; set; }
        public IEnumerable<ProjectConfiguration> ManagementConfigs { get; set; }
        public IEnumerable<ProjectConfiguration> VersionControls { get; set; }

    }

    /// <summary>
    /// An environment name paired with a browser name, both as strings.
    /// </summary>
    public class ProjectEnvironmentConfiguration
    {
        public string Environment { get; set; }

        public string Browser { get; set; }
    }

    /// <summary>
    /// A ProjectDetail with its setup flag and configuration. IProjectService.GetAllProjects
    /// returns it, and UpdateProjectConfigurationAndToolConfiguration takes it together with a
    /// separate project id.
    /// </summary>
    public class ProjectInformation : ProjectDetail
    {
        public bool IsSetup { get; set; }
        public IEnumerable<ProjectConfiguration> ProjectConfiguration { get; set; }
        public ProjectToolConfiguration ProjectToolConfiguration { get; set; }
    }

    /// <summary>
    /// Inherits Url and the Credential members, and adds a control name.
    /// </summary>
    public class ProjectManagementConfiguration : UrlCredential
    {
        public string ManagementConfigControl { get; set; }
    }

    /// <summary>
    /// Groups the management and version-control settings; either may be null. It is passed whole
    /// to IProjectService.UpdateProjectToolConfiguration.
    /// </summary>
    public class ProjectToolConfiguration
    {
        public ProjectManagementConfiguration ProjectManagementConfiguration { get; set; }
        public ProjectVersionControlConfiguration ProjectVersionControlConfiguration { get; set; }
    }

    public class ProjectVersionControlConfiguration : UrlCredential
    {
        /// <summary>
        /// Nullable, so a version-control setting need not point at a master record.
        /// </summary>
        public long? MasterVersionControlId { get; set; }
        public string VersionControlName { get; set; }
    }

    /// <summary>
    /// A role with its numeric type and the type's display name. Both
    /// IGroupService.GetRoleAndRolesActivity and IUserManagementService.GetUserGroupRole return it.
    /// </summary>
    public class RoleMapping : BaseRoleActivity
    {
        public long RoleId { get; set; }
        public string RoleName { get; set; }
        public int RoleType { get; set; }
        public string RoleTypeName { get; set; }
    }
  
    /// <summary>
    /// One flat report row covering project, user, template, test case, defect, group and test
    /// data. Dates are strings, and every id except ProjectId is nullable, so a row can omit the
    /// parts that do not apply. IReportService.GenerateReportData returns these rows, and
    /// GraphInformation.GraphSource holds them.
    /// </summary>
    public class ReportData
    {
     
        public string ProjectName { get; set; }
        public string ProjectStatus { get; set; }
        public string UserName { get; set; }
        public string DomainName { get; set; }
        public string TemplateName { get; set; }
        public string UserStatus { get; set; }
        public string TemplateCreatedBy { get; set; }
        public string TemplateCreatedDate { get; set; }
        public string TemplateStatus { get; set; }
        public string TemplateType { get; set; }
        public string TestCaseCreatedBy { get; set; }
        public string TestCaseCreatedDate { get; set; }
        public string TestCaseStatus { get; set; }
        public long? TestCaseId { get; set; }
        public long? TestDefectId { get; set; }
        public string TestDefectCreatedBy { get; set; }
        public string TestDefectCreatedDate { get; set; }
        public string TestDefectStatus { get; set; }
        public string GroupName { get; set; }
        public string GroupStatus { get; set; }
        public long? TemplateTypeId { get; set; }
        public long ProjectId { get; set; }
        public long? UserId { get; set; }
        public long? GroupId { get; set; }
        public long? TemplateId { get; set; }
        public string TestDataCreatedBy { get; set; }
        public string TestDataCreatedDate { get; set; }
        public string TestDataStatus { get; set; }
        public long? TestDataFormId { get; set; }
    }

    /// <summary>
    /// Every value is a string, including X, Y, Height and Width, so a consumer parses them itself.
    /// </summary>
    public class UpdateAIModel
    {
        public string Project_name { get; set; }
        public string Object_name { get; set; }
        public string Object_id { get; set; }
        public string X { get; set; }
        public string Y { get; set; }
        public string Height { get; set; }
        public string Width { get; set; }
        public string Page_img_encoded { get; set; }
    }
    /// <summary>
    /// Adds a URL to Credential; both tool configurations above derive from it.
    /// </summary>
    public class UrlCredential : Credential
    {
        public string Url { get; set; }
    }

    /// <summary>
    /// Returned by IUserManagementService.DeleteUser; besides the MessageInfo members it lists the
    /// group and project role strings tied to the user.
    /// </summary>
    public class UserDependency : MessageInfo
    {
        public string UserName { get; set; }
        public string[] GroupRoles { get; set; }
        public string[] ProjectRoles { get; set; }     
    }

    /// <summary>
    /// A saved report graph with its query, filters, source rows and visibility flags. GraphYaxis
    /// (an array) and GraphYaxisArray (a string) are both present, and nothing here keeps them
    /// aligned. Each bool also has a matching Desc string set separately. IReportService stores it
    /// and returns it when listing graphs and filters.
    /// </summary>
    public class GraphInformation
    {
        public long GraphId { get; set; }
        public long UserId { get; set; }
        public string GraphName { get; set; }
        public string GraphType { get; set; }
        public string GraphXaxis { get; set; }
        public string[] GraphYaxis { get; set; }
        public string GraphYaxisArray { get; set; }
        public string GraphSourceSqlQueryString { get; set; }
        public IEnumerable<ReportData> GraphSource { get; set; }
        public IEnumerable<ReportFilterDetail> UserReportFilterDetails { get; set; }
        public string SelectedField { get; set; }
        public string AvailableField { get; set; }
        public string FilterLogicString { get; set; }
        public bool IsPublic { get; set; }
        public bool IsPrivate { get; set; }
        public bool IsDashboard { get; set; }
        public bool IsActive { get; set; }
        public string IsActiveDesc { get; set; }
        public string IsPrivateDesc { get; set; }
        public string IsPublicDesc { get; set; }
        public string IsDashboardDesc { get; set; }
        public string ViewType { get; set; }
        public string Users { get; set; }
    }

    /// <summary>
    /// A node in a menu tree: ParentMenuId links it to a parent, and subMenuItems holds its
    /// children.
    /// </summary>
    public class MenuInformation
    {
        public long MenuId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
        public long ParentMenuId { get; set; }
        public string ImagePath { get; set; }
        public string CreatedBy { get; set; }
        public int DisplayOrder { get; set; }
        public string PageState { get; set; }
        public string FontIcon { get; set; }
        public bool IsActive { get; set; }

        public string RepositoryType { get; set; }

        public List<MenuInformation> subMenuItems { get; set; }

        /// <summary>
        /// Starts with an empty child list, so children can be added to a new node without a null
        /// check.
        /// </summary>
        public MenuInformation()
        {
            this.subMenuItems = new List<MenuInformation>();
        }
    }

    /// <summary>
    /// A user with group and project membership kept two ways: as sequences of details and as the
    /// strings UserGroupList and UserProjectList. UserPassword and Password are separate fields,
    /// and nothing here links them.
    /// </summary>
    public class UserInformation
    {
        public long UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string EmailAddress { get; set; }
        public string UserPassword { get; set; }
        public bool IsActive { get; set; }
        public string IsActiveDesc { get; set; }
        public bool IsAssigned { get; set; }
        public string IsAssignedDesc { get; set; }
        public string DomainName { get; set; }
        public string Password { get; set; }
        public string UserProjectList { get; set; }
        public string UserGroupList { get; set; }

        public IEnumerable<GroupDetail> GroupDetails { get; set; }
        public IEnumerable<ProjectDetail> ProjectDetails { get; set; }
        public string ModifiedBy { get; set; }
    }

    /// <summary>
    /// Returned by IUserProjectService.GetUserProject, which takes the project id first and the
    /// user id second.
    /// </summary>
    public class UserProjectInformation
    {
        public long UserProjectId { get; set; }
        public long UserId { get; set; }
        public string UserName { get; set; }
        public long ProjectId { get; set; }
        public long MasterVersionRepositoryId { get; set; }
        public string VersionRepositoryUrl { get; set; }
        public string VersionRepositoryUsername { get; set; }
        public string VersionRepositoryPassword { get; set; }
        public string FrameworkPath { get; set; }
        public bool IsSetup { get; set; }
    }

    /// <summary>
    /// The pair of ids produced when a user is linked to a project configuration.
    /// </summary>
    public class UserProjectResponse
    {
        public long UserProjectId { get; set; }

        public long UserProjectConfigId { get; set; }
    }
    /// <summary>
    /// A MessageInfo that also carries the name being checked.
    /// </summary>
    public class Validation:MessageInfo
    {
        public string Name { get; set; }
    }
}
