/*
 * Entity Framework 6 context that exposes the tool's tables, including the ETL_ and OR_ sets, as
 * DbSets and stamps audit fields when saving. The constructor stores the user context and
 * registers the database initializer, and CreateAutomationDatabase opens a second context to run
 * that initializer. SaveChanges detects changes once and validates manually. It then lets
 * ApplyAuditLogging set creation or modification dates and user names on each added or modified
 * BaseEntity before calling the base save. The explicit IDataContext members pass Entry and
 * Database through, so callers that only see the interface can still use them.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Entities;
using System;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Validation;
using TalsaTix.ETL.Abstractions.Entities;

namespace TalsaTix.Tool.Infrastructure.Data
{
    public class DataContext : DbContext, IDataContext
    {
        /// <summary>
        /// Supplies the user name that ApplyAuditLogging writes into CreatedBy and ModifiedBy, and
        /// is passed on to the context that CreateAutomationDatabase creates.
        /// </summary>
        private readonly IUserContext _userContext;

        /// <summary>
        /// connectionString goes to the DbContext base, which in EF6 accepts either a full
        /// connection string or the name of one in the config file.
        /// </summary>
        public DataContext(string connectionString, IUserContext userContext)
            : base(connectionString)
        {
            _userContext = userContext;
            // SetInitializer is a static registration per context type, so every construction
            // registers the initializer again; it only runs when the database is first used or
            // Initialize is called.
            Database.SetInitializer(new MySqlDatabaseInitializer());
        }

        /// <summary>
        /// Each DbSet adds its entity type to the model, so renaming or removing one changes what
        /// automatic migrations compare against the database.
        /// </summary>
        public DbSet<Audit> Audits { get; set; }
        public DbSet<ErrorInfo> ErrorInfos { get; set; }
        public DbSet<AuditDetail> AuditDetails { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<GroupRole> GroupRoles { get; set; }
        public DbSet<Role> Roles { get; set; }
        public DbSet<RoleActivity> RoleActivity { get; set; }
        public DbSet<UserGroupMap> UserGroupMaps { get; set; }
        public DbSet<Project> Projects { get; set; }
        public DbSet<ProjectConfig> ProjectConfigs { get; set; }
        public DbSet<ProjectConfigParameter> ProjectConfigParameters { get; set; }
        public DbSet<ProjectConfigParameterValue> ProjectConfigParameterValues { get; set; }
        public DbSet<UserProjectMap> UserProjectMaps { get; set; }
        public DbSet<MasterConfig> MasterConfigs { get; set; }
        public DbSet<MasterConfigParameter> MasterConfigParameters { get; set; }
        public DbSet<MasterVersionRepository> MasterVersionRepository { get; set; }
        public DbSet<CompanyDomain> CompanyDomains { get; set; }
        public DbSet<MasterConfigParameterValue> MasterConfigParameterValues { get; set; }
        public DbSet<MasterManagementRepository> MasterManagementRepositories { get; set; }       
        
        public DbSet<ProjectStructure> ProjectStructures { get; set; }
        /// <summary>
        /// The etl_ and ETL_ property names are what LINQ queries against this context use, so they
        /// must stay exactly as written even where their casing differs from the type name.
        /// </summary>
        public DbSet<ETL_filetabledetail> etl_filetabledetail { get; set; }
        public DbSet<ProjectTestSuiteStructure> ProjectTestSuiteStructures { get; set; }
        public DbSet<UserProjectConfig> UserProjectConfigs { get; set; }
        public DbSet<UserProjectConfigParameter> UserProjectConfigParameters { get; set; }
        public DbSet<UserProjectConfigParameterValue> UserProjectConfigParameterValues { get; set; }
        public DbSet<ProjectTemplate> ProjectTemplates { get; set; }
        public DbSet<MasterTemplateType> MasterTemplateTypes { get; set; }
        public DbSet<Menu> Menus { get; set; }
        public DbSet<Template> Templates { get; set; }
        public DbSet<TemplateJsonDetail> TemplateJsonDetails { get; set; }
        public DbSet<TemplateForm> TemplateForms { get; set; }
        public DbSet<TemplateField> TemplateFields { get; set; }

        public DbSet<ETL_filepathdetail> etl_filepathdetail { get; set; }
        public DbSet<ETL_datasource> etl_datasource { get; set; }
        public DbSet<ETL_connection> etl_connection { get; set; }
        public DbSet<ETL_schematabledetail> etl_schematabledetail { get; set; }
        public DbSet<ETL_schematable> etl_schematable { get; set; }
        public DbSet<ETL_datavalidationdetail> etl_datavalidationdetail { get; set; }
        public DbSet<ETL_datavalidationtabledetail> etl_datavalidationtabledetail { get; set; }
        public DbSet<ETL_datavalidationcolumndetail> etl_datavalidationcolumndetail { get; set; }
        public DbSet<ETL_fileconnectiondetail> etl_fileconnectiondetail { get; set; }
        public DbSet<ETL_filecolumnsdetail> etl_filecolumnsdetail { get; set; }
        public DbSet<ETL_mappingfiledetail> etl_mappingfiledetail { get; set; }
        public DbSet<ETL_filevalidationdetail> etl_filevalidationdetail { get; set; }
        public DbSet<ETL_schemavalidationdetail> etl_schemavalidationdetail { get; set; }
        public DbSet<ETL_databaseconnection> etl_databaseconnection { get; set; }
        public DbSet<ETL_datavalidationrule> etl_datavalidationrule { get; set; }
        public DbSet<ETL_fileconnection> etl_fileconnection { get; set; }
        public DbSet<TemplateFieldValue> TemplateFieldValues { get; set; }
        public DbSet<TemplateTableColumn> TemplateTableColumns { get; set; }
        public DbSet<ETL_schemadetail> etl_schemadetail { get; set; }
        public DbSet<ETL_schemaentity> etl_schemaentity { get; set; }
        public DbSet<ETL_schemaviewentitydetail> etl_schemaviewentitydetail { get; set; }
        public DbSet<Etl_schemapriviledgeentitydetail> etl_schemapriviledgeentitydetail { get; set; }
        public DbSet<Etl_schemadomainentitydetail> etl_schemadomainentitydetail { get; set; }
        public DbSet<ETL_schemaroutineentitydetail> etl_schemaroutineentitydetail { get; set; }
        public DbSet<Etl_schematriggerentitydetail> etl_schematriggerentitydetail { get; set; }
        public DbSet<ETL_schematableentitydetail> etl_schematableentitydetail { get; set; }
        public DbSet<Etl_schemamongodatabaseentitydetail> etl_schemamongodatabaseentitydetail { get; set; }        
        public DbSet<Etl_schemamongouserentitydetail> etl_schemamongouserentitydetail { get; set; }
        public DbSet<Etl_schemamongoroleentitydetail> etl_schemamongoroleentitydetail { get; set; }
        public DbSet<Etl_schemamongocurrentopsentitydetail> etl_schemamongocurrentopsentitydetail { get; set; }
        public DbSet<Etl_schemamongocollectionentitydetail> etl_schemamongocollectionentitydetail { get; set; }
        public DbSet<ETL_schematableindexentitydetail> etl_schematableindexentitydetail { get; set; }
        public DbSet<Etl_schemaevententitydetail> etl_schemaevententitydetail { get; set; }
        public DbSet<TemplateTableColumnValue> TemplateTableColumnValues { get; set; }
        public DbSet<MasterFilterOperator> MasterFilterOperators { get; set; }
        public DbSet<MasterTableModule> MasterTableModules { get; set; }
        public DbSet<MasterTableModuleField> MasterTableModuleFields { get; set; }
        public DbSet<UserReportGraphDetail> UserReportGraphDetails { get; set; }
        public DbSet<UserReportFilterDetail> UserReportFilterDetails { get; set; }
        public DbSet<MasterRoleType> MasterRoleTypes { get; set; }
        public DbSet<UserDefaultReport> UserDefaultReports { get; set; }
        public DbSet<TemplateControl> TemplateControls { get; set; }
        public DbSet<TemplateControlOption> TemplateControlOptions { get; set; }
        public DbSet<ETL_DatabaseType> ETL_DatabaseTypes { get; set; }
        public DbSet<ETL_DatabaseEvent> ETL_DatabaseEvent { get; set; }

        public DbSet<OR_repositorydetails> or_repositorydetails { get; set; }
        public DbSet<PageDetails> or_pagedetails { get; set; }
        public DbSet<ObjectDetails> or_objectdetails { get; set; }
        public DbSet<ORConfig> or_config { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The convention is added before the base call so that store foreign key columns get
            // renamed, e.g. Group_Id becomes GroupId and User_UserId becomes UserId.
            modelBuilder.Conventions.Add(new ForeignKeyNamingConvention());
            base.OnModelCreating(modelBuilder);
        }

        public void CreateAutomationDatabase()
        {
            // Builds a separate context on the TalsaTixAConnection name, and the using block
            // disposes it once initialization is done.
            using (var context = new DataContext("TalsaTixAConnection", _userContext))
            {
                // force: false makes EF skip the initializer if it has already run for DataContext
                // in this app domain.
                context.Database.Initialize(force: false);
            }
        }

        /// <summary>
        /// This method is to give the audit entry details while modifying the entities in database.
        /// </summary>
        public override int SaveChanges()
        {
            // The current auto-detect setting is saved so that the finally block can restore it
            // even when validation throws.
            var autoDetectChangesEnabled = Configuration.AutoDetectChangesEnabled;
            try
            {
                // With auto-detect off, Entries(), Property() and GetValidationErrors() don't each
                // rescan every tracked entity; the explicit DetectChanges below does that once.
                Configuration.AutoDetectChangesEnabled = false;
                ChangeTracker.DetectChanges();
                // Validation runs before the audit fields are set, so an entity with errors throws
                // DbEntityValidationException and nothing is saved.
                var validationErrors = GetValidationErrors().ToList();
                if (validationErrors.Any())
                    throw new DbEntityValidationException("Validation errors were found during save: " + validationErrors);

                // ToList takes a snapshot of the added and modified entries before
                // ApplyAuditLogging changes them; deleted and unchanged entries get no audit
                // stamps.
                var modifiedEntities = ChangeTracker.Entries()
                    .Where(e => e.State == EntityState.Added || e.State == EntityState.Modified)
                    .ToList();
                modifiedEntities.ForEach(ApplyAuditLogging);
                // Records the audit values just written, so the tracker marks those properties as
                // changed even though auto-detect is still off at this point.
                ChangeTracker.DetectChanges();
                // Validation has already run above, so the base save is told not to run it again.
                Configuration.ValidateOnSaveEnabled = false;

            }
            finally
            {
                Configuration.AutoDetectChangesEnabled = autoDetectChangesEnabled;
            }

            // The base save runs after the finally block, with the caller's auto-detect setting
            // back in place, and returns the number of state entries EF wrote.
            var result = base.SaveChanges();
            return result;
        }

        private void ApplyAuditLogging(DbEntityEntry entityEntry)
        {
            // Only entities deriving from BaseEntity carry audit fields; any other entity type
            // returns here untouched.
            if (!(entityEntry.Entity is BaseEntity entity)) return;

            if (entityEntry.State == EntityState.Added)
            {
                // A new entity always gets the current local time as CreatedDate, but a CreatedBy
                // the caller has already set is kept, and only a null one is filled from the user
                // context.
                entity.CreatedDate = DateTime.Now;
                if (entity.CreatedBy == null) entity.CreatedBy = _userContext.UsernameWithoutDomainName;
            }
            else
            {
                // Marking CreatedDate and CreatedBy unmodified keeps them out of the UPDATE
                // statement, so the stored creation values stay as they are even if the entity
                // object holds other ones.
                entityEntry.Property("CreatedDate").IsModified = false;
                entityEntry.Property("CreatedBy").IsModified = false;
                // ModifiedDate is overwritten on every update, while ModifiedBy is only filled
                // when it is null, so a value set earlier by the caller stays.
                entity.ModifiedDate = DateTime.Now;
                if (entity.ModifiedBy == null) entity.ModifiedBy = _userContext.UsernameWithoutDomainName;
            }
        }

        /// <summary>
        /// These explicit interface members forward to the DbContext's own Entry and Database, so
        /// code typed as IDataContext can reach them.
        /// </summary>
        DbEntityEntry IDataContext.Entry(object entity) => Entry(entity);

        Database IDataContext.Database => Database;
    }
}
