namespace TalsaTix.Tool.Abstractions.Entities {
 public class BaseEntity : BaseAbstractEntity { public string CreatedBy {get;set;} public System.DateTime CreatedDate {get;set;} public string ModifiedBy {get;set;} public System.DateTime? ModifiedDate {get;set;} }
 public abstract class BaseAbstractEntity { }
 public class User { }
 public class UserGroupMap { }
 public class UserProjectMap { }
 public class AuditDetail { }
 public class UserProjectConfig { }
 public class UserProjectConfigParameter { }
 public class UserProjectConfigParameterValue { }
 public class UserReportGraphDetail { }
 public class UserReportFilterDetail { }
 public class UserDefaultReport { }
 public class TemplateJsonDetail { }
 public class TemplateForm { }
 public class TemplateField { }
 public class TemplateFieldValue { }
 public class TemplateTableColumnValue { }
}
namespace TalsaTix.Tool.Abstractions.DomainModels {
 public class Credential { }
 public class DatabaseDetail { }
 public class DefaultReport { }
 public class GroupDetail { }
 public class GroupInformation { }
 public class LdapDomainResponse { }
 public class LdapUserResponse { }
 public class LocateObjectRequest { }
 public class MasterConfigParameterValueDetail { }
 public class ObjectDetailsRequest { }
 public class ObjectDetailsResponse { }
 public class ObjectUtilityRequest { }
 public class OperationStatus { }
 public class PageDetailsResponse { }
 public class PageObjectDetails { }
 public class PageUtilityRequest { }
 public class ProjectConfiguration { }
 public class ProjectTemplateResponse { }
 public class RepositoryComparisionResponse { }
 public class RepositoryConfiguration { }
 public class RepositoryDetails { }
 public class RepositoryDetailsRequest { }
 public class ReportFilterDetail { }
 public class ReportFilterOpertaor { }
 public class ReportFilterTableModule { }
 public class ReportFilterTableModuleField { }
 public class ReportFilterValue { }
 public class TemplateDatabaseResult { }
 public class CustomObject { }
 public class CustomReportSqlQuery { }
 public class LdapUser { }
 public class ProjectConfigParameterResponse { }
 public class TemplateDetail { }
}
namespace TalsaTix.Tool.Abstractions { public interface IImpersonationContext {} }
namespace TalsaTix.Tool.Abstractions.DynamicTemplate { public class DynamicTemplateDetail { }
 public class DynamicTemplateJson { }
 public class TemplateDataResponse { }
 public class TemplateEditRequest { }
 public class TemplateEditResponse { }
 public class TemplateFieldData { }
}
namespace TalsaTix.Tool.Abstractions.Enterprise { public class Payload { }
 public class PayloadPost { }
}
namespace TalsaTix.Tool.Abstractions { public interface ICompanyDomainService {} }
