-- The view ReportService.GetTestcaseReport reads into ReportData: one row per form (test case,
-- test data or defect) of each template published to a project, with the form's creator and the
-- creator's groups; a project without templates or forms gives a row with those columns empty.
-- The columns are ReportData's properties, ids as BIGINT and dates as text.
CREATE OR REPLACE VIEW vw_ProjectTestCaseDetail AS
SELECT
    p.ProjectId AS ProjectId,
    p.ProjectName AS ProjectName,
    CASE WHEN p.IsActive = 1 THEN 'Active' ELSE 'Inactive' END AS ProjectStatus,
    u.UserId AS UserId,
    u.UserName AS UserName,
    u.DomainName AS DomainName,
    CASE WHEN u.UserId IS NULL THEN NULL WHEN u.IsActive = 1 THEN 'Active' ELSE 'Inactive' END AS UserStatus,
    g.GroupId AS GroupId,
    g.GrpName AS GroupName,
    CASE WHEN g.GroupId IS NULL THEN NULL WHEN g.IsActive = 1 THEN 'Active' ELSE 'Inactive' END AS GroupStatus,
    t.TemplateId AS TemplateId,
    t.TemplateName AS TemplateName,
    t.CreatedBy AS TemplateCreatedBy,
    DATE_FORMAT(t.CreatedDate, '%Y-%m-%d %H:%i:%s') AS TemplateCreatedDate,
    CASE WHEN t.TemplateId IS NULL THEN NULL WHEN t.IsActive = 1 THEN 'Active' ELSE 'Inactive' END AS TemplateStatus,
    mtt.Id AS TemplateTypeId,
    mtt.Name AS TemplateType,
    CASE WHEN mtt.Name = 'Test Case' THEN f.Id END AS TestCaseId,
    CASE WHEN mtt.Name = 'Test Case' THEN f.CreatedBy END AS TestCaseCreatedBy,
    CASE WHEN mtt.Name = 'Test Case' THEN DATE_FORMAT(f.CreatedDate, '%Y-%m-%d %H:%i:%s') END AS TestCaseCreatedDate,
    CASE WHEN mtt.Name = 'Test Case' AND f.Id IS NOT NULL THEN CASE WHEN f.IsActive = 1 THEN 'Active' ELSE 'Inactive' END END AS TestCaseStatus,
    CASE WHEN mtt.Name = 'Test Data' THEN f.Id END AS TestDataFormId,
    CASE WHEN mtt.Name = 'Test Data' THEN f.CreatedBy END AS TestDataCreatedBy,
    CASE WHEN mtt.Name = 'Test Data' THEN DATE_FORMAT(f.CreatedDate, '%Y-%m-%d %H:%i:%s') END AS TestDataCreatedDate,
    CASE WHEN mtt.Name = 'Test Data' AND f.Id IS NOT NULL THEN CASE WHEN f.IsActive = 1 THEN 'Active' ELSE 'Inactive' END END AS TestDataStatus,
    CASE WHEN mtt.Name = 'Defect' THEN f.Id END AS TestDefectId,
    CASE WHEN mtt.Name = 'Defect' THEN f.CreatedBy END AS TestDefectCreatedBy,
    CASE WHEN mtt.Name = 'Defect' THEN DATE_FORMAT(f.CreatedDate, '%Y-%m-%d %H:%i:%s') END AS TestDefectCreatedDate,
    CASE WHEN mtt.Name = 'Defect' AND f.Id IS NOT NULL THEN CASE WHEN f.IsActive = 1 THEN 'Active' ELSE 'Inactive' END END AS TestDefectStatus
FROM Projects p
LEFT JOIN ProjectTemplates pt ON pt.ProjectId = p.ProjectId AND pt.IsDeleted = 0
LEFT JOIN Templates t ON t.TemplateId = pt.TemplateId AND t.IsDeleted = 0
LEFT JOIN MasterTemplateTypes mtt ON mtt.Id = t.TemplateTypeId
LEFT JOIN TemplateForms f ON f.TemplateId = t.TemplateId AND f.IsDeleted = 0
LEFT JOIN Users u ON u.UserName = f.CreatedBy AND u.IsDeleted = 0
LEFT JOIN UserGroupMaps ug ON ug.UserId = u.UserId AND ug.IsAssigned = 1
LEFT JOIN `Groups` g ON g.GroupId = ug.GroupId AND g.IsDeleted = 0
WHERE p.IsDeleted = 0
