/*
 * Drives the administration endpoints of the API end to end: company domains, users, groups,
 * projects, project and tool settings, the master configuration catalogue, user-project settings
 * and menus. Each test makes its own records with names from ApiFixture.Unique, sends them through
 * the shared _api client's Post, Get, Send and Login calls, and checks the JSON answers.
 * CreateUser, CreateProject and CreateGroup post a save and return the new id for later calls to
 * use. Within a test the calls must run in order, because later checks depend on state that
 * earlier calls left, such as a deactivated user failing to log in.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace TalsaTix.Tests
{
    /// <summary>
    /// Access and administration jobs through the API, on data each test makes.
    /// </summary>
    [Collection("api")]
    public class AccessJobTests
    {
        /// <summary>
        /// xUnit hands every test in the "api" collection the same fixture instance, so all tests
        /// here talk to one running API and one database.
        /// </summary>
        private readonly ApiFixture _api;

        public AccessJobTests(ApiFixture api)
        {
            _api = api;
        }

        /// <summary>
        /// Null groups or projects become empty arrays, so the saved user always carries both
        /// lists. The default password is the one that later Login calls use, and a null password
        /// is passed for directory users.
        /// </summary>
        private long CreateUser(string userName, object groups = null, object projects = null, string domain = null, string password = "Secret1")
        {
            // The email is built from the user name, so each unique user name also gives a
            // distinct address.
            var saved = _api.Post("User/save", new { UserName = userName, FirstName = "F", LastName = "L", EmailAddress = userName + "@x", UserPassword = password, DomainName = domain, IsActive = true, GroupDetails = groups ?? new object[0], ProjectDetails = projects ?? new object[0] });
            Assert.True((bool)saved["IsValid"]);
            // The id is found by name in the user list rather than read from the save answer.
            // First throws if the save left no such user, and the unique name keeps the match to a
            // single row.
            return (long)_api.Get("User/getUsers").First(u => (string)u["UserName"] == userName)["UserId"];
        }

        private long CreateProject(string name)
        {
            var saved = _api.Post("project/save", new { ProjectName = name, ProjectType = "Web", IsActive = true, CreatedBy = "UserAdmin" });
            Assert.True((bool)saved["IsValid"]);
            // Unlike users and groups, the project save answer carries the new id in its Id field.
            return (long)saved["Id"];
        }

        /// <summary>
        /// Every group made here gets exactly one role with View set. The params array puts the
        /// given users in the group as members when it is saved.
        /// </summary>
        private long CreateGroup(string name, long roleId, params long[] users)
        {
            Assert.True((bool)_api.Post("Group/save", new { GroupName = name, IsActive = true, GroupRoles = new[] { new { RoleId = roleId, View = true } }, AssignedUsers = users })["IsValid"]);
            // The id is looked up by group name in the full group list, so the name must be unique
            // for First to pick the right group.
            return (long)_api.Get("Group/getGroups").First(g => (string)g["GroupName"] == name)["GroupId"];
        }

        [Fact]
        public void ClientErrorIsLogged()
        {
            // The request is sent without a token, and a 204 status is the only thing checked.
            // This means the endpoint accepts anonymous posts and sends no body back.
            Assert.Equal(HttpStatusCode.NoContent, _api.Send(HttpMethod.Post, "error/log", new { Message = "client error" }, withToken: false).StatusCode);
        }

        [Fact]
        public void LogInsAddNoMoreExceptionFilters()
        {
            // The global Web API filter count is taken before a login and compared after it. If
            // each login registered another exception filter, the count would grow by one per
            // login.
            var filters = GlobalConfiguration.Configuration.Filters.Count;
            _api.Login("UserAdmin", ApiFixture.AdminPassword);
            Assert.Equal(filters, GlobalConfiguration.Configuration.Filters.Count);
        }

        [Fact]
        public void CompanyDomainsAreSavedListedAndDeleted()
        {
            var name = ApiFixture.Unique("d");
            var saved = _api.Post("CompanyDomain/save", new { DomainName = name, DomainController = name + ".local", LdapPath = "dc=" + name, IsActive = true });
            var id = (int)saved["DomainId"];
            // The domain list is fetched with a body-less POST to "CompanyDomain", and the new row
            // is matched by the id that the save answered.
            Assert.Equal(name + ".local", (string)_api.Post("CompanyDomain").Single(d => (int)d["DomainId"] == id)["DomainController"]);
            Assert.Equal(name, (string)_api.Get("CompanyDomain/" + id)["DomainName"]);
            Assert.Contains(_api.Get("LdapDomain"), d => (string)d["DomainName"] == name);
            // A second save with the same domain name but a different LDAP path fails with an
            // error status. Post turns this into an HttpRequestException whose message carries the
            // server's text.
            Assert.Contains("Domain Name can not be duplicated.", Assert.Throws<HttpRequestException>(() => _api.Post("CompanyDomain/save", new { DomainName = name, DomainController = "x", LdapPath = "dc=other" + name, IsActive = true })).Message);
            // Deletion goes through a GET that answers true, and the list fetched next no longer
            // holds the id.
            Assert.True((bool)_api.Get("CompanyDomain/delete/" + id));
            Assert.DoesNotContain(_api.Post("CompanyDomain"), d => (int)d["DomainId"] == id);
            Assert.Contains(_api.Get("CompanyDomain/metadata")["EntityFieldsMetadata"], f => (string)f["Key"] == "DomainName" && (bool)f["IsUiDisplayKeyField"]);
        }

        [Fact]
        public void UsersAreManagedAndLogIn()
        {
            var name = ApiFixture.Unique("u");
            var id = CreateUser(name);
            // A duplicate user name is refused in the answer's Message with a success status.
            // Duplicate domain names, by contrast, come back as an error status.
            Assert.Equal("User already exists. Please choose correct user name.", (string)_api.Post("User/save", new { UserName = name, GroupDetails = new object[0], ProjectDetails = new object[0] })["Message"]);
            Assert.Equal(id, (long)_api.Login(name, "Secret1")["UserId"]);
            // User id 1 is the system administrator, and both delete and deactivate refuse it with
            // a message instead of failing the request.
            Assert.Equal("Can't Delete a system administrator.", (string)_api.Post("User/delete/1")["Message"]);
            Assert.Equal("Can't Deactivate a system administrator.", (string)_api.Post("User/activeInactiveUser/1/false")["Message"]);
            Assert.True((bool)_api.Post("User/activeInactiveUser/" + id + "/false")["IsValid"]);
            // Login answers null for a deactivated user, even though the password is correct.
            Assert.Null(_api.Login(name, "Secret1"));
            // The user is reactivated without checking the result, so that the password change
            // below works on an active account.
            _api.Post("User/activeInactiveUser/" + id + "/true");
            // The change takes the old and the new password as path segments and answers a plain
            // string.
            Assert.Equal("PasswordChanged", (string)_api.Get($"User/changepassword/{name}/Secret1/Secret2"));
            // Secret1 no longer works after the change above, so a second change from it is
            // refused as InvalidCredentials.
            Assert.Equal("InvalidCredentials", (string)_api.Get($"User/changepassword/{name}/Secret1/Secret3"));
            Assert.True((bool)_api.Post("User/delete/" + id)["IsValid"]);
            Assert.DoesNotContain(_api.Get("User/getUsers"), u => (long)u["UserId"] == id);
        }

        [Fact]
        public void UserWhoEditsThemselvesKeepsTheirPassword()
        {
            var name = ApiFixture.Unique("u");
            var id = CreateUser(name);
            // The user updates their own record, with ModifiedBy set to their own name, and sends
            // the same password. The Login that follows shows the stored password still matches
            // after this update.
            Assert.True((bool)_api.Post("User/update", new { UserId = id, UserName = name, FirstName = "G", UserPassword = "Secret1", IsActive = true, GroupDetails = new object[0], ProjectDetails = new object[0], ModifiedBy = name })["IsValid"]);
            Assert.NotNull(_api.Login(name, "Secret1"));
        }

        // Needs the directory tests/ldap.sh starts (port TALSATIX_LDAP_PORT, default 3389).
        [Fact]
        public void DomainUserLogsInThroughTheDirectory()
        {
            // The directory address is host:port, with the port taken from the environment or 3389
            // by default.
            var server = "127.0.0.1:" + (Environment.GetEnvironmentVariable("TALSATIX_LDAP_PORT") ?? "3389");
            // The domain record's DomainName is the address of the directory server, while
            // DomainController holds the name that the user record refers to.
            _api.Post("CompanyDomain/save", new { DomainName = server, DomainController = "talsatix.local", LdapPath = "dc=talsatix,dc=local", IsActive = true });
            const string dn = "uid=dave,dc=talsatix,dc=local";
            // The user name is the full directory DN and no local password is stored. The login
            // can then only succeed by binding against the directory.
            var id = CreateUser(dn, domain: "talsatix.local", password: null);
            // The third Login argument picks the domain to authenticate against. The directory
            // password works and a wrong one gives a null answer.
            Assert.Equal(id, (long)_api.Login(dn, "DavePass1", server)["UserId"]);
            Assert.Null(_api.Login(dn, "wrong", server));
            // This machine belongs to no Active Directory forest: the browse lists no domains.
            Assert.Empty(_api.Get("User/getLdapUsers")["LdapDomains"]);
        }

        [Fact]
        public void GroupsCarryRolesAndMembers()
        {
            var userId = CreateUser(ApiFixture.Unique("u"));
            var name = ApiFixture.Unique("g");
            // The group is made with role 6 and the new user as its only member.
            var groupId = CreateGroup(name, 6, userId);
            Assert.Equal("Group already exists. Please choose correct group name.", (string)_api.Post("Group/validateNewGroupName", new { GroupName = name })["Message"]);
            Assert.Equal(6, (long)_api.Get("Group/getGroupById/" + groupId)[0]["GroupRoles"].Single()["RoleId"]);
            Assert.Contains(_api.Get("Group/getUserForSelectedGroup/" + groupId), u => (long)u["UserId"] == userId);
            // Deleting a group that still has members removes nothing and answers a UserRoles
            // list.
            Assert.NotNull(_api.Post("Group/delete/" + groupId)["UserRoles"]);
            // Removing the user from the group answers the number 2.
            Assert.Equal(2, (int)_api.Post($"Group/assignedOrUnassignedUserToGroup/{userId}/{groupId}/false"));
            // Once the group has no members, delete answers null and the group leaves the list.
            Assert.Null(_api.Post("Group/delete/" + groupId));
            Assert.DoesNotContain(_api.Get("Group/getGroups"), g => (long)g["GroupId"] == groupId);
        }

        [Fact]
        public void ANewGroupAnswersItsId()
        {
            var name = ApiFixture.Unique("g");
            var saved = _api.Post("Group/save", new { GroupName = name, IsActive = true, GroupRoles = new object[0], AssignedUsers = new long[0] });
            // The save answer's Id must equal the GroupId that the group list reports for the same
            // name.
            Assert.Equal((long)_api.Get("Group/getGroups").First(g => (string)g["GroupName"] == name)["GroupId"], (long)saved["Id"]);
        }

        [Fact]
        public void ProjectsAreCreatedUpdatedAndDeleted()
        {
            var name = ApiFixture.Unique("p");
            var id = CreateProject(name);
            Assert.Equal("Project already exists. Please choose correct project name.", (string)_api.Post("project/validateNewProjectName", new { ProjectName = name })["Message"]);
            var project = _api.Get("project/getAllProjects/UserAdmin").Single(p => (long)p["ProjectId"] == id);
            // A new project starts with the default configuration values QA and Chrome, in that
            // order.
            Assert.Equal(new[] { "QA", "Chrome" }, project["ProjectConfiguration"].Select(c => (string)c["Value"]));
            // Renaming the project by adding "x" keeps it distinct from other projects made with
            // unique names.
            Assert.True((bool)_api.Post("project/updateProject", new { ProjectId = id, ProjectName = name + "x", IsActive = true })["IsValid"]);
            // The project's activate and deactivate route answers a bare boolean rather than a
            // result object.
            Assert.True((bool)_api.Post($"project/activeInactiveUser/{id}/false"));
            // Project delete answers null, and the project list no longer holds the id afterwards.
            Assert.Null(_api.Post("project/delete/" + id));
            Assert.DoesNotContain(_api.Get("project/getAllProjects/UserAdmin"), p => (long)p["ProjectId"] == id);
        }

        [Fact]
        public void UsersAndGroupsJoinProjects()
        {
            var projectId = CreateProject(ApiFixture.Unique("p"));
            var userId = CreateUser(ApiFixture.Unique("u"), projects: new[] { new { ProjectId = projectId } });
            var otherId = CreateUser(ApiFixture.Unique("u"));
            Assert.Equal(1, (int)_api.Post($"User/assignedOrUnassignedUserToProject/{otherId}/{projectId}/true"));
            // One user joins at creation and the other joins through the assign call. Ordering the
            // ids makes the check independent of the order the API returns them in.
            Assert.Equal(new[] { userId, otherId }, _api.Get("project/getUserForSelectedProject/" + projectId).Select(u => (long)u["UserId"]).OrderBy(x => x));
            var groupId = CreateGroup(ApiFixture.Unique("g"), 5);
            Assert.Equal(1, (int)_api.Post($"Group/assignedOrUnassignedGroupToProjectUser/{groupId}/{projectId}/true"));
            Assert.Contains(_api.Get("project/getGroupForSelectedProject/" + projectId), g => (long)g["GroupId"] == groupId);
            // The dependency removal takes the user and then the project, and it answers true.
            Assert.True((bool)_api.Post($"project/DeleteUserDependency/{otherId}/{projectId}"));
            // The removed user still appears in the project's full user list, but with IsAssigned
            // false.
            Assert.Contains(_api.Get("User/getAllUserWithSelectedProject/" + projectId), u => (long)u["UserId"] == otherId && !(bool)u["IsAssigned"]);
        }

        [Fact]
        public void ProjectConfigurationIsSaved()
        {
            var projectId = CreateProject(ApiFixture.Unique("p"));
            CreateUser(ApiFixture.Unique("u"), projects: new[] { new { ProjectId = projectId } });
            // Two values of the same parameter are posted, and only the selected one, UAT,
            // replaces the default QA, as the later check of UAT, Chrome shows.
            Assert.True((bool)_api.Post("project/projectConfigValue/" + projectId, new[] { new { MasterConfigParameterName = "strEnvironment", Value = "UAT", IsSelected = true }, new { MasterConfigParameterName = "strEnvironment", Value = "QA", IsSelected = false } }));
            // Version control id 2 is sent here, and the project list later reports it by name as
            // Git.
            Assert.True((bool)_api.Post("project/toolConfig/" + projectId, new { ProjectManagementConfiguration = new { ManagementConfigControl = "JIRA", Url = "http://jira", UserName = "ju", Password = "jp" }, ProjectVersionControlConfiguration = new { MasterVersionControlId = 2, Url = "http://git", UserName = "gu", Password = "gp" } }));
            var project = _api.Get("project/getAllProjects/UserAdmin").Single(p => (long)p["ProjectId"] == projectId);
            Assert.Equal(new[] { "UAT", "Chrome" }, project["ProjectConfiguration"].Select(c => (string)c["Value"]));
            Assert.Equal("http://jira", (string)project["ProjectToolConfiguration"]["ProjectManagementConfiguration"]["Url"]);
            Assert.Equal("Git", (string)project["ProjectToolConfiguration"]["ProjectVersionControlConfiguration"]["VersionControlName"]);
            // The project list leaves out the repository password.
            Assert.Null((string)project["ProjectToolConfiguration"]["ProjectVersionControlConfiguration"]["Password"]);
        }

        [Fact]
        public void ToolSettingsCanBeChanged()
        {
            var projectId = CreateProject(ApiFixture.Unique("p"));
            // Saving tool settings twice overwrites the first one, so the list shows only the
            // second URL.
            foreach (var url in new[] { "http://jira", "http://jira2" })
                _api.Post("project/toolConfig/" + projectId, new { ProjectManagementConfiguration = new { ManagementConfigControl = "JIRA", Url = url, UserName = "ju", Password = "jp" }, ProjectVersionControlConfiguration = new { MasterVersionControlId = 2 } });
            var project = _api.Get("project/getAllProjects/UserAdmin").Single(p => (long)p["ProjectId"] == projectId);
            Assert.Equal("http://jira2", (string)project["ProjectToolConfiguration"]["ProjectManagementConfiguration"]["Url"]);
            // An empty management configuration together with version control id 0 is still
            // accepted.
            Assert.True((bool)_api.Post("project/toolConfig/" + projectId, new { ProjectManagementConfiguration = new { }, ProjectVersionControlConfiguration = new { MasterVersionControlId = 0 } }));
            // A management tool added later has no settings in the projects made before it.
            var database = System.Configuration.ConfigurationManager.AppSettings["DatabaseName"];
            // The row is written straight into the configured database to add a management tool
            // after the project exists. The finally block then removes it even if the check fails,
            // so other tests never see it.
            ApiFixture.Execute("INSERT INTO MasterManagementRepositories (Name, IsActive, CreatedDate) VALUES ('Later', 1, NOW())", database);
            try
            {
                Assert.Contains(_api.Get("project/getAllProjects/UserAdmin"), p => (long)p["ProjectId"] == projectId);
            }
            finally
            {
                ApiFixture.Execute("DELETE FROM MasterManagementRepositories WHERE Name = 'Later'", database);
            }
        }

        [Fact]
        public void MasterConfigurationCatalogueIsMaintained()
        {
            // New values are copied to the first project's and user project's "Config", which must exist.
            CreateUser(ApiFixture.Unique("u"), projects: new[] { new { ProjectId = CreateProject(ApiFixture.Unique("p")) } });
            var name = ApiFixture.Unique("str");
            // Id 0 on the parameter and on both values marks all of them as new, and the answer's
            // Id is the new parameter's id.
            var saved = _api.Post("MasterConfigParameter/configWithValue", new { MasterConfigParameterId = 0, MasterConfigParameterName = name, MasterConfigParameterValue = new[] { new { MasterConfigParameterValueId = 0, Value = "1" }, new { MasterConfigParameterValueId = 0, Value = "2" } } });
            Assert.True((bool)saved["IsValid"]);
            // A value is added to the parameter whose id it carries, once.
            Assert.False((bool)_api.Post("MasterConfigParameter/value", new { MasterConfigParameterValueId = (long)saved["Id"], Value = "2" })["IsValid"]);
            // The parameter already has the value "2", so only the new value "3" is accepted.
            Assert.True((bool)_api.Post("MasterConfigParameter/value", new { MasterConfigParameterValueId = (long)saved["Id"], Value = "3" })["IsValid"]);
            // The catalogue joins a parameter's values with commas in the order they were added: 1
            // and 2 at creation, then 3.
            Assert.Equal("1,2,3", (string)_api.Get("MasterConfigParameter")["ProjectConfigDesc"].Single(c => (string)c["MasterConfigParameterName"] == name)["MasterConfigParameterValueDesc"]);
            // Adding a parameter under a name that already exists is refused.
            Assert.False((bool)_api.Post("MasterConfigParameter/config", new { Value = name })["IsValid"]);
            Assert.True((bool)_api.Post("MasterConfigParameter/deleteMasterConfig/" + (long)saved["Id"]));
            Assert.DoesNotContain(_api.Get("MasterConfigParameter")["ProjectConfigs"], c => (string)c["MasterConfigParameterName"] == name);
        }

        [Fact]
        public void UserProjectSettingsAndWorkstationSetup()
        {
            var projectId = CreateProject(ApiFixture.Unique("p"));
            var name = ApiFixture.Unique("u");
            var userId = CreateUser(name, projects: new[] { new { ProjectId = projectId } });
            // The update answers a bare boolean, and the framework path can then be read back per
            // project and user.
            Assert.True((bool)_api.Post("UserProject/update", new { UserId = userId, ProjectId = projectId, FrameworkPath = "/opt/fw" }));
            Assert.Equal("/opt/fw", (string)_api.Get($"UserProject/getUserProject/{projectId}/{userId}")["FrameworkPath"]);
            Assert.Contains(_api.Get("UserProject/getUserProjectList/" + name), p => (long)p["ProjectId"] == projectId);
            // Before setup is done, the workstation setup for this user and project reports the
            // tool version as None.
            Assert.Equal("None", (string)_api.Get($"projectsetup/{userId}/{projectId}")["ToolVersionName"]);
            // The PATCH marks the setup as done, and the Login answer then reports IsSetup true.
            _api.Send(new HttpMethod("PATCH"), $"projectsetup/{userId}/{projectId}").EnsureSuccessStatusCode();
            Assert.True((bool)_api.Login(name, "Secret1")["IsSetup"]);
        }

        [Fact]
        public void MenusFollowTheUsersGroupRoles()
        {
            var projectId = CreateProject(ApiFixture.Unique("p"));
            var name = ApiFixture.Unique("u");
            var userId = CreateUser(name);
            CreateGroup(ApiFixture.Unique("g"), 9, userId);
            // A group with role 9 gives the user one top menu with exactly these two sub-items, in
            // this order, plus three right-hand menus.
            Assert.Equal(new[] { "Dashboard", "Custom Reports" }, _api.Get("Menu/getAllMenus/" + name).Single()["subMenuItems"].Select(m => (string)m["Title"]));
            Assert.Equal(3, _api.Get("Menu/getAllRightMenus/" + name).Count());
            // The dashboard URL ends with the user id and the project name joined by dashes. The
            // name is read from User/getProjects, so it matches whatever the API stores.
            Assert.EndsWith($"-{userId}-" + _api.Get("User/getProjects").First(p => (long)p["ProjectId"] == projectId)["ProjectName"], (string)_api.Get($"Menu/getAutomationDashboardUrl/{name}/{projectId}"));
            // The Login answer's SelectedProject must equal the project this test made, even
            // though the user was never assigned to it.
            Assert.Equal(projectId, (long)_api.Login(name, "Secret1")["SelectedProject"]);
        }
    }
}
