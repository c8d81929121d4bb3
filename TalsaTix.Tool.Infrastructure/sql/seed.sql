-- Rows the application starts from: the first user (the super admin, renamed afterwards to the
-- DefaultAdminUserName setting) and the lookup rows the services read and no route writes.
-- All in this one file, in key order, since the initializer does not sort the files.
-- The admin's initial password is TalsaTixAdmin1, stored as EncryptionService.EncryptText gives
-- it; the log-in checks it whether IsNewUser is 1 or 0.

INSERT INTO Users (UserId, UserName, FirstName, LastName, EmailAddress, UserPassword, DomainName, IsActive, IsDeleted, IsNewUser, IsSuperAdmin, SelectedProject, CreatedDate, CreatedBy) VALUES
(1, 'UserAdmin', 'User', 'Admin', NULL, 'am9nNURidVRvYjlYeWZjbzhlbGpnNWxnUUk2empCd3JZbDJHdUFCRkc4ND06VGFsc2FUaXhBZG1pbjE6MA==', NULL, 1, 0, 1, 1, NULL, NOW(), 'system');
GO
-- "Admin" is the group GetUserGroupRole reads for the admin; "Default" is the group a new user
-- without groups joins.
INSERT INTO `Groups` (GroupId, GrpName, IsActive, IsDeleted, CreatedDate, CreatedBy) VALUES
(1, 'Admin', 1, 0, NOW(), 'system'),
(2, 'Default', 1, 0, NOW(), 'system');
GO
INSERT INTO UserGroupMaps (UserGroupId, UserId, GroupId, IsActive, IsAssigned, CreatedDate, CreatedBy) VALUES
(1, 1, 1, 1, 1, NOW(), 'system');
GO
-- Role.RoleType and Menu.RoleTypeId are MasterRoleTypes ids.
INSERT INTO MasterRoleTypes (Id, Name, IsActive, CreatedDate, CreatedBy) VALUES
(1, 'Administration', 1, NOW(), 'system'),
(2, 'Test Management', 1, NOW(), 'system'),
(3, 'Reports', 1, NOW(), 'system'),
(4, 'Object Repository', 1, NOW(), 'system'),
(5, 'ETL Testing', 1, NOW(), 'system');
GO
INSERT INTO Roles (RoleId, RoleName, RoleType, IsActive, CreatedDate, CreatedBy) VALUES
(1, 'User Management', 1, 1, NOW(), 'system'),
(2, 'Group Management', 1, 1, NOW(), 'system'),
(3, 'Project Management', 1, 1, NOW(), 'system'),
(4, 'Configuration', 1, 1, NOW(), 'system'),
(5, 'Templates', 2, 1, NOW(), 'system'),
(6, 'Test Cases', 2, 1, NOW(), 'system'),
(7, 'Test Data', 2, 1, NOW(), 'system'),
(8, 'Defects', 2, 1, NOW(), 'system'),
(9, 'Reports', 3, 1, NOW(), 'system'),
(10, 'Object Repository', 4, 1, NOW(), 'system'),
(11, 'ETL Testing', 5, 1, NOW(), 'system');
GO
-- The activities each role offers; the Admin group is granted all of them.
INSERT INTO RoleActivities (RoleActivityId, RoleId, `View`, `Add`, `Edit`, `Delete`, `Allow`, CreatedDate, CreatedBy)
SELECT r.RoleId, r.RoleId, 1, 1, 1, 1, 1, NOW(), 'system' FROM Roles r;
GO
INSERT INTO GroupRoles (GroupRoleId, GroupId, RoleId, `View`, `Add`, `Edit`, `Delete`, `Allow`, IsActive, IsDeleted, CreatedDate, CreatedBy)
SELECT r.RoleId, 1, r.RoleId, 1, 1, 1, 1, 1, 1, 0, NOW(), 'system' FROM Roles r;
GO
-- Root menus have ParentMenuId 0. The object repository lists its repositories under the menus
-- titled "Local Repository" and "Global Repository".
INSERT INTO Menus (MenuId, Title, Description, RoleTypeId, ParentMenuId, IsActive, ImagePath, DisplayOrder, PageState, FontIcon, CreatedDate, CreatedBy) VALUES
(1, 'Administration', 'Users, groups, projects and settings', 1, 0, 1, NULL, 1, NULL, 'fa fa-cogs', NOW(), 'system'),
(2, 'Users', 'Manage users', 1, 1, 1, NULL, 2, '/users', 'fa fa-user', NOW(), 'system'),
(3, 'Groups', 'Manage groups and their roles', 1, 1, 1, NULL, 3, '/groups', 'fa fa-users', NOW(), 'system'),
(4, 'Projects', 'Manage projects', 1, 1, 1, NULL, 4, '/projects', 'fa fa-folder', NOW(), 'system'),
(5, 'Configuration', 'Master configuration', 1, 1, 1, NULL, 5, '/configuration', 'fa fa-sliders', NOW(), 'system'),
(6, 'Company Domains', 'LDAP domains', 1, 1, 1, NULL, 6, '/companydomain', 'fa fa-sitemap', NOW(), 'system'),
(7, 'Test Management', 'Templates, test cases, test data and defects', 2, 0, 1, NULL, 7, NULL, 'fa fa-check-square', NOW(), 'system'),
(8, 'Templates', 'Design form templates', 2, 7, 1, NULL, 8, '/templates', 'fa fa-file', NOW(), 'system'),
(9, 'Test Cases', 'Record test cases', 2, 7, 1, NULL, 9, '/testcase', 'fa fa-list', NOW(), 'system'),
(10, 'Test Data', 'Record test data', 2, 7, 1, NULL, 10, '/testdata', 'fa fa-table', NOW(), 'system'),
(11, 'Defects', 'Log and track defects', 2, 7, 1, NULL, 11, '/defect', 'fa fa-bug', NOW(), 'system'),
(12, 'Reports', 'Reports and dashboard', 3, 0, 1, NULL, 12, NULL, 'fa fa-bar-chart', NOW(), 'system'),
(13, 'Dashboard', 'Pinned report graphs', 3, 12, 1, NULL, 13, '/dashboard', 'fa fa-dashboard', NOW(), 'system'),
(14, 'Custom Reports', 'Build and save reports', 3, 12, 1, NULL, 14, '/reports', 'fa fa-line-chart', NOW(), 'system'),
(15, 'Object Repository', 'UI automation objects', 4, 0, 1, NULL, 15, NULL, 'fa fa-cubes', NOW(), 'system'),
(16, 'Local Repository', 'Repositories of one project', 4, 15, 1, NULL, 16, '/objectrepository/local', 'fa fa-cube', NOW(), 'system'),
(17, 'Global Repository', 'Repositories shared by projects', 4, 15, 1, NULL, 17, '/objectrepository/global', 'fa fa-globe', NOW(), 'system'),
(18, 'ETL Testing', 'Sources, connections and validations', 5, 0, 1, NULL, 18, NULL, 'fa fa-database', NOW(), 'system'),
(19, 'Sources', 'ETL data sources', 5, 18, 1, NULL, 19, '/etl/source', 'fa fa-plug', NOW(), 'system'),
(20, 'Connections', 'Database and flat-file connections', 5, 18, 1, NULL, 20, '/etl/connection', 'fa fa-link', NOW(), 'system'),
(21, 'Validations', 'ETL test cases', 5, 18, 1, NULL, 21, '/etl/validation', 'fa fa-check', NOW(), 'system');
GO
-- Ids fixed: Constants.TestCaseTemplateTypeId is 1; the test-case, test-data and defect routes
-- find the types by these names.
INSERT INTO MasterTemplateTypes (Id, Name, IsActive, OrderNo, CreatedDate, CreatedBy) VALUES
(1, 'Test Case', 1, 1, NOW(), 'system'),
(2, 'Test Data', 1, 2, NOW(), 'system'),
(3, 'Defect', 1, 3, NOW(), 'system');
GO
-- "None" is the version repository a user's project map takes when none is chosen.
INSERT INTO MasterVersionRepositories (Id, Name, IsActive, CreatedDate, CreatedBy) VALUES
(1, 'None', 1, NOW(), 'system'),
(2, 'Git', 1, NOW(), 'system'),
(3, 'SVN', 1, NOW(), 'system');
GO
INSERT INTO MasterManagementRepositories (Id, Name, IsActive, CreatedDate, CreatedBy) VALUES
(1, 'JIRA', 1, NOW(), 'system');
GO
-- sProjectSetup copies these to each new project: "Config" holds the project parameters
-- (IsConfig) with their values, the default ones assigned; each management repository has a
-- configuration of its name holding URL, USERNAME and PASSWORD.
INSERT INTO MasterConfigs (Id, Name, IsActive, CreatedDate, CreatedBy) VALUES
(1, 'Config', 1, NOW(), 'system'),
(2, 'JIRA', 1, NOW(), 'system');
GO
INSERT INTO MasterConfigParameters (Id, MasterConfigId, Name, IsActive, IsConfig, ParameterDescription, CreatedDate, CreatedBy) VALUES
(1, 1, 'strEnvironment', 1, 1, 'strEnvironment', NOW(), 'system'),
(2, 1, 'strBrowserType', 1, 1, 'strBrowserType', NOW(), 'system'),
(3, 2, 'URL', 1, 0, 'URL', NOW(), 'system'),
(4, 2, 'USERNAME', 1, 0, 'USERNAME', NOW(), 'system'),
(5, 2, 'PASSWORD', 1, 0, 'PASSWORD', NOW(), 'system');
GO
INSERT INTO MasterConfigParameterValues (Id, MasterConfigParameterId, Value, IsActive, IsDefault, CreatedDate, CreatedBy) VALUES
(1, 1, 'QA', 1, 1, NOW(), 'system'),
(2, 1, 'UAT', 1, 0, NOW(), 'system'),
(3, 1, 'PROD', 1, 0, NOW(), 'system'),
(4, 2, 'Chrome', 1, 1, NOW(), 'system'),
(5, 2, 'Firefox', 1, 0, NOW(), 'system'),
(6, 2, 'Edge', 1, 0, NOW(), 'system');
GO
INSERT INTO MasterFilterOperators (Id, Name, Value, IsActive, CreatedDate, CreatedBy) VALUES
(1, 'Equals', '=', 1, NOW(), 'system'),
(2, 'Not Equals', '<>', 1, NOW(), 'system'),
(3, 'Greater Than', '>', 1, NOW(), 'system'),
(4, 'Less Than', '<', 1, NOW(), 'system'),
(5, 'Contains', 'LIKE', 1, NOW(), 'system'),
(6, 'Does Not Contain', 'NOT LIKE', 1, NOW(), 'system');
GO
-- Report modules: Value is the table (for GetRefKeyByTableName), Query the report source, and
-- the fields are columns of vw_ProjectTestCaseDetail.
INSERT INTO MasterTableModules (Id, Name, Value, Query, IsActive, CreatedDate, CreatedBy) VALUES
(1, 'Project', 'Projects', 'SELECT * FROM vw_ProjectTestCaseDetail', 1, NOW(), 'system'),
(2, 'User', 'Users', 'SELECT * FROM vw_ProjectTestCaseDetail', 1, NOW(), 'system'),
(3, 'Group', 'Groups', 'SELECT * FROM vw_ProjectTestCaseDetail', 1, NOW(), 'system'),
(4, 'Template', 'Templates', 'SELECT * FROM vw_ProjectTestCaseDetail', 1, NOW(), 'system'),
(5, 'Test Case', 'TemplateForms', 'SELECT * FROM vw_ProjectTestCaseDetail', 1, NOW(), 'system'),
(6, 'Test Data', 'TemplateForms', 'SELECT * FROM vw_ProjectTestCaseDetail', 1, NOW(), 'system'),
(7, 'Defect', 'TemplateForms', 'SELECT * FROM vw_ProjectTestCaseDetail', 1, NOW(), 'system');
GO
INSERT INTO MasterTableModuleFields (Id, MasterTableModuleId, Name, Value, NewValue, IsActive, IsVisible, CreatedDate, CreatedBy) VALUES
(1, 1, 'Project Id', 'ProjectId', 'ProjectId', 1, 0, NOW(), 'system'),
(2, 1, 'Project Name', 'ProjectName', 'ProjectName', 1, 1, NOW(), 'system'),
(3, 1, 'Project Status', 'ProjectStatus', 'ProjectStatus', 1, 1, NOW(), 'system'),
(4, 2, 'User Id', 'UserId', 'UserId', 1, 0, NOW(), 'system'),
(5, 2, 'User Name', 'UserName', 'UserName', 1, 1, NOW(), 'system'),
(6, 2, 'Domain Name', 'DomainName', 'DomainName', 1, 1, NOW(), 'system'),
(7, 2, 'User Status', 'UserStatus', 'UserStatus', 1, 1, NOW(), 'system'),
(8, 3, 'Group Id', 'GroupId', 'GroupId', 1, 0, NOW(), 'system'),
(9, 3, 'Group Name', 'GroupName', 'GroupName', 1, 1, NOW(), 'system'),
(10, 3, 'Group Status', 'GroupStatus', 'GroupStatus', 1, 1, NOW(), 'system'),
(11, 4, 'Template Id', 'TemplateId', 'TemplateId', 1, 0, NOW(), 'system'),
(12, 4, 'Template Name', 'TemplateName', 'TemplateName', 1, 1, NOW(), 'system'),
(13, 4, 'Template Type Id', 'TemplateTypeId', 'TemplateTypeId', 1, 0, NOW(), 'system'),
(14, 4, 'Template Type', 'TemplateType', 'TemplateType', 1, 1, NOW(), 'system'),
(15, 4, 'Template Created By', 'TemplateCreatedBy', 'TemplateCreatedBy', 1, 1, NOW(), 'system'),
(16, 4, 'Template Created Date', 'TemplateCreatedDate', 'TemplateCreatedDate', 1, 1, NOW(), 'system'),
(17, 4, 'Template Status', 'TemplateStatus', 'TemplateStatus', 1, 1, NOW(), 'system'),
(18, 5, 'Test Case Id', 'TestCaseId', 'TestCaseId', 1, 1, NOW(), 'system'),
(19, 5, 'Test Case Created By', 'TestCaseCreatedBy', 'TestCaseCreatedBy', 1, 1, NOW(), 'system'),
(20, 5, 'Test Case Created Date', 'TestCaseCreatedDate', 'TestCaseCreatedDate', 1, 1, NOW(), 'system'),
(21, 5, 'Test Case Status', 'TestCaseStatus', 'TestCaseStatus', 1, 1, NOW(), 'system'),
(22, 6, 'Test Data Id', 'TestDataFormId', 'TestDataFormId', 1, 1, NOW(), 'system'),
(23, 6, 'Test Data Created By', 'TestDataCreatedBy', 'TestDataCreatedBy', 1, 1, NOW(), 'system'),
(24, 6, 'Test Data Created Date', 'TestDataCreatedDate', 'TestDataCreatedDate', 1, 1, NOW(), 'system'),
(25, 6, 'Test Data Status', 'TestDataStatus', 'TestDataStatus', 1, 1, NOW(), 'system'),
(26, 7, 'Defect Id', 'TestDefectId', 'TestDefectId', 1, 1, NOW(), 'system'),
(27, 7, 'Defect Created By', 'TestDefectCreatedBy', 'TestDefectCreatedBy', 1, 1, NOW(), 'system'),
(28, 7, 'Defect Created Date', 'TestDefectCreatedDate', 'TestDefectCreatedDate', 1, 1, NOW(), 'system'),
(29, 7, 'Defect Status', 'TestDefectStatus', 'TestDefectStatus', 1, 1, NOW(), 'system');
GO
INSERT INTO UserDefaultReports (DefaultReportId, DefaultReportName, CreatedDate, CreatedBy) VALUES
(1, 'Test Case Report', NOW(), 'system'),
(2, 'Custom Report', NOW(), 'system');
GO
-- Value is the type string the ETL code switches on.
INSERT INTO ETL_DatabaseType (Id, Label, Value, IsActive, CreatedDate, CreatedBy) VALUES
(1, 'MySQL', 'MySQL', 1, NOW(), 'system'),
(2, 'Oracle', 'Oracle', 1, NOW(), 'system'),
(3, 'SQL Server', 'SQLServer', 1, NOW(), 'system'),
(4, 'PostgreSQL', 'Postgre', 1, NOW(), 'system'),
(5, 'IBM DB2', 'IBMDB2', 1, NOW(), 'system'),
(6, 'Snowflake', 'SnowflakeDB', 1, NOW(), 'system'),
(7, 'MongoDB', 'MongoDB', 1, NOW(), 'system');
GO
-- The schema objects each database type can compare; the value, lower-cased, is the entity the
-- schema-compare routes switch on.
INSERT INTO ETL_DatabaseEvent (Id, DataBaseName, label, value, CreatedOn, CreatedDate, CreatedBy) VALUES
(1, 'MySQL', 'Table', 'Table', NOW(), NOW(), 'system'),
(2, 'MySQL', 'View', 'View', NOW(), NOW(), 'system'),
(3, 'MySQL', 'Trigger', 'Trigger', NOW(), NOW(), 'system'),
(4, 'MySQL', 'Routine', 'Routine', NOW(), NOW(), 'system'),
(5, 'MySQL', 'Privilege', 'Privilege', NOW(), NOW(), 'system'),
(6, 'MySQL', 'Event', 'Event', NOW(), NOW(), 'system'),
(7, 'Oracle', 'Table', 'Table', NOW(), NOW(), 'system'),
(8, 'Oracle', 'View', 'View', NOW(), NOW(), 'system'),
(9, 'Oracle', 'Trigger', 'Trigger', NOW(), NOW(), 'system'),
(10, 'Oracle', 'Routine', 'Routine', NOW(), NOW(), 'system'),
(11, 'Oracle', 'Privilege', 'Privilege', NOW(), NOW(), 'system'),
(12, 'SQLServer', 'Table', 'Table', NOW(), NOW(), 'system'),
(13, 'SQLServer', 'View', 'View', NOW(), NOW(), 'system'),
(14, 'SQLServer', 'Trigger', 'Trigger', NOW(), NOW(), 'system'),
(15, 'SQLServer', 'Routine', 'Routine', NOW(), NOW(), 'system'),
(16, 'SQLServer', 'Privilege', 'Privilege', NOW(), NOW(), 'system'),
(17, 'SQLServer', 'Domain', 'Domain', NOW(), NOW(), 'system'),
(18, 'Postgre', 'Table', 'Table', NOW(), NOW(), 'system'),
(19, 'Postgre', 'View', 'View', NOW(), NOW(), 'system'),
(20, 'Postgre', 'Trigger', 'Trigger', NOW(), NOW(), 'system'),
(21, 'Postgre', 'Routine', 'Routine', NOW(), NOW(), 'system'),
(22, 'Postgre', 'Domain', 'Domain', NOW(), NOW(), 'system'),
(23, 'IBMDB2', 'Table', 'Table', NOW(), NOW(), 'system'),
(24, 'IBMDB2', 'View', 'View', NOW(), NOW(), 'system'),
(25, 'IBMDB2', 'Trigger', 'Trigger', NOW(), NOW(), 'system'),
(26, 'IBMDB2', 'Routine', 'Routine', NOW(), NOW(), 'system'),
(27, 'IBMDB2', 'Event', 'Event', NOW(), NOW(), 'system'),
(28, 'SnowflakeDB', 'Table', 'Table', NOW(), NOW(), 'system'),
(29, 'SnowflakeDB', 'View', 'View', NOW(), NOW(), 'system'),
(30, 'SnowflakeDB', 'Trigger', 'Trigger', NOW(), NOW(), 'system'),
(31, 'SnowflakeDB', 'Privilege', 'Privilege', NOW(), NOW(), 'system'),
(32, 'MongoDB', 'Database', 'MongoDatabase', NOW(), NOW(), 'system'),
(33, 'MongoDB', 'User', 'MongoUser', NOW(), NOW(), 'system'),
(34, 'MongoDB', 'Role', 'MongoRole', NOW(), NOW(), 'system'),
(35, 'MongoDB', 'Collection', 'MongoCollection', NOW(), NOW(), 'system'),
(36, 'MongoDB', 'Current Operations', 'MongoCurrentOps', NOW(), NOW(), 'system');
GO
-- The object repository keeps its screenshots under BasePath and serves them under VirtualPath.
INSERT INTO or_config (Id, ProjectId, StorageType, BasePath, VirtualPath, CreatedByUserId, ModifiedByUserId, IsDeleted, CreatedDate, CreatedBy) VALUES
(1, 0, 'Local', '/tmp/talsatix-or/', '/talsatix-or/', 1, 1, 0, NOW(), 'system');
