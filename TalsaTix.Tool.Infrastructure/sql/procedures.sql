-- Stored procedures the services call through GenericStoredProcRepository as
-- CALL name(<parameters>). MySqlDatabaseInitializer runs each piece between GO lines as one
-- command, so a whole CREATE PROCEDURE needs no DELIMITER. No user variables are used: the
-- connection strings do not allow them.

DROP PROCEDURE IF EXISTS sExecuteDynamicQuery;
GO
-- Runs the query text ReportService sends. The callers wrap the text in single quotes without
-- escaping it, so the outer pair is taken off before the text is prepared (PREPARE from a local
-- variable, as MariaDB allows).
CREATE PROCEDURE sExecuteDynamicQuery(IN queryString LONGTEXT)
BEGIN
    DECLARE dynamicQuery LONGTEXT DEFAULT queryString;
    IF CHAR_LENGTH(dynamicQuery) > 1 AND LEFT(dynamicQuery, 1) = '''' AND RIGHT(dynamicQuery, 1) = '''' THEN
        SET dynamicQuery = SUBSTRING(dynamicQuery, 2, CHAR_LENGTH(dynamicQuery) - 2);
    END IF;
    PREPARE dynamicStatement FROM dynamicQuery;
    EXECUTE dynamicStatement;
    DEALLOCATE PREPARE dynamicStatement;
END
GO

DROP PROCEDURE IF EXISTS sProjectSetup;
GO
-- Copies the active master configuration to a new project: a ProjectConfig per MasterConfig
-- ("Config" and one per management tool), its parameters and their values (the master default
-- values come assigned), and the root project and test-suite structure nodes named after the
-- project. Returns the project id.
CREATE PROCEDURE sProjectSetup(IN ProjectId BIGINT)
BEGIN
    DECLARE setupProjectId BIGINT DEFAULT ProjectId;
    DECLARE setupProjectName LONGTEXT;
    DECLARE setupCreatedBy LONGTEXT;

    SELECT p.ProjectName, p.CreateUser INTO setupProjectName, setupCreatedBy
    FROM Projects p WHERE p.ProjectId = setupProjectId;

    INSERT INTO ProjectConfigs (ProjectId, Name, IsActive, CreatedDate, CreatedBy)
    SELECT setupProjectId, mc.Name, 1, NOW(), setupCreatedBy
    FROM MasterConfigs mc
    WHERE mc.IsActive = 1;

    INSERT INTO ProjectConfigParameters (ProjectConfigId, MasterConfigParameterId, KeyName, IsActive, IsConfig, ParameterDescription, CreatedDate, CreatedBy)
    SELECT pc.Id, mcp.Id, mcp.Name, 1, mcp.IsConfig, mcp.ParameterDescription, NOW(), setupCreatedBy
    FROM ProjectConfigs pc
    JOIN MasterConfigs mc ON mc.Name = pc.Name AND mc.IsActive = 1
    JOIN MasterConfigParameters mcp ON mcp.MasterConfigId = mc.Id AND mcp.IsActive = 1
    WHERE pc.ProjectId = setupProjectId;

    INSERT INTO ProjectConfigParameterValues (ProjectConfigParameterId, Value, IsActive, IsAssigned, CreatedDate, CreatedBy)
    SELECT pcp.Id, mcpv.Value, 1, mcpv.IsDefault, NOW(), setupCreatedBy
    FROM ProjectConfigParameters pcp
    JOIN ProjectConfigs pc ON pc.Id = pcp.ProjectConfigId
    JOIN MasterConfigParameterValues mcpv ON mcpv.MasterConfigParameterId = pcp.MasterConfigParameterId AND mcpv.IsActive = 1
    WHERE pc.ProjectId = setupProjectId;

    INSERT INTO ProjectStructures (ProjectId, Name, IsConfig, IsTestCase, ParentProjectStructureId, CreatedDate, CreatedBy)
    VALUES (setupProjectId, setupProjectName, 0, 0, NULL, NOW(), setupCreatedBy);

    INSERT INTO ProjectTestSuiteStructures (ProjectId, Name, IsConfig, IsTestCase, ParentProjectTestSuiteStructureId, CreatedDate, CreatedBy)
    VALUES (setupProjectId, setupProjectName, 0, 0, NULL, NOW(), setupCreatedBy);

    SELECT setupProjectId AS ProjectId;
END
GO

DROP PROCEDURE IF EXISTS sUserProjectSetup;
GO
-- Maps a user to a project: a UserProjectMap that takes the project's version repository
-- settings (the "None" repository when the project has none), and a "Config" UserProjectConfig
-- holding copies of the project's "Config" parameters and values. Returns the new UserProjectId.
CREATE PROCEDURE sUserProjectSetup(IN UserId BIGINT, IN ProjectId BIGINT)
BEGIN
    DECLARE setupUserId BIGINT DEFAULT UserId;
    DECLARE setupProjectId BIGINT DEFAULT ProjectId;
    DECLARE newUserProjectId BIGINT;
    DECLARE newUserProjectConfigId BIGINT;

    INSERT INTO UserProjectMaps (UserId, ProjectId, MasterVersionRepositoryId, VersionRepositoryUrl, VersionRepositoryUsername, VersionRepositoryPassword, FrameworkPath, IsSetup, IsActive, IsAssigned, CreatedDate, CreatedBy)
    SELECT setupUserId, p.ProjectId,
           COALESCE(p.MasterVersionRepositoryId, (SELECT mvr.Id FROM MasterVersionRepositories mvr WHERE mvr.Name = 'None' ORDER BY mvr.Id LIMIT 1)),
           p.VersionRepositoryUrl, p.VersionRepositoryUsername, p.VersionRepositoryPassword, NULL, 0, 1, 1, NOW(), NULL
    FROM Projects p
    WHERE p.ProjectId = setupProjectId;
    SET newUserProjectId = LAST_INSERT_ID();

    INSERT INTO UserProjectConfigs (UserProjectId, Name, CreatedDate, CreatedBy)
    VALUES (newUserProjectId, 'Config', NOW(), NULL);
    SET newUserProjectConfigId = LAST_INSERT_ID();

    INSERT INTO UserProjectConfigParameters (UserProjectConfigId, MasterConfigParameterId, KeyName, IsActive, ParameterDescription, CreatedDate, CreatedBy)
    SELECT newUserProjectConfigId, pcp.MasterConfigParameterId, pcp.KeyName, pcp.IsActive, pcp.ParameterDescription, NOW(), NULL
    FROM ProjectConfigParameters pcp
    JOIN ProjectConfigs pc ON pc.Id = pcp.ProjectConfigId
    WHERE pc.ProjectId = setupProjectId AND pc.Name = 'Config';

    INSERT INTO UserProjectConfigParameterValues (UserProjectConfigParameterId, Value, IsActive, IsAssigned, CreatedDate, CreatedBy)
    SELECT upcp.Id, pcpv.Value, pcpv.IsActive, pcpv.IsAssigned, NOW(), NULL
    FROM UserProjectConfigParameters upcp
    JOIN ProjectConfigs pc ON pc.ProjectId = setupProjectId AND pc.Name = 'Config'
    JOIN ProjectConfigParameters pcp ON pcp.ProjectConfigId = pc.Id AND pcp.MasterConfigParameterId = upcp.MasterConfigParameterId
    JOIN ProjectConfigParameterValues pcpv ON pcpv.ProjectConfigParameterId = pcp.Id
    WHERE upcp.UserProjectConfigId = newUserProjectConfigId;

    SELECT newUserProjectId AS UserProjectId;
END
