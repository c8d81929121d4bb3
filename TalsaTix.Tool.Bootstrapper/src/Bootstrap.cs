/*
 * Sets up dependency injection for a Web API application with SimpleInjector. RegisterTypes binds
 * the application's service, data and repository interfaces to their implementations on a given
 * container. Resolver then wraps that container so Web API can create controllers and their
 * dependencies from it. RegisterTypes should run on a container before it is passed to Resolver.
 */
using System.Diagnostics.CodeAnalysis;

using System.Web.Http.Dependencies;


using TalsaTix.ETL.Abstractions;

using TalsaTix.ETL.Core;

using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Infrastructure.Logger;
using TalsaTix.Tool.Abstractions.Auth;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.DynamicForm;
using TalsaTix.Tool.Abstractions.DynamicTemplate;
using TalsaTix.Tool.Abstractions.Enterprise;
using TalsaTix.Tool.Abstractions.Repositories;


using TalsaTix.Tool.Core;
using TalsaTix.Tool.Core.Auth;
using TalsaTix.Tool.Core.DynamicForm;
using TalsaTix.Tool.Core.DynamicTemplate;
using TalsaTix.Tool.Core.Enterprise;

using TalsaTix.Tool.Infrastructure;
using TalsaTix.Tool.Infrastructure.Data;

using SimpleInjector;

using SimpleInjector.Integration.WebApi;

namespace TalsaTix.Tool.Bootstrapper
{
    [ExcludeFromCodeCoverage]
    public static class Bootstrap
    {
       

        /// <summary>
        /// Static and settable; nothing in this class assigns it, so it holds whatever container
        /// the caller stores there.
        /// </summary>
        public static Container Container { get; set; }

        /// <summary>
        /// Registrations without a lifestyle argument use SimpleInjector's default transient
        /// lifestyle, so each resolution creates a new instance. Only the unit of work, the data
        /// context and the two generic repositories live once per request.
        /// </summary>
        public static void RegisterTypes(Container container)
        {
            // This must be set before the Lifestyle.Scoped registrations below, or SimpleInjector
            // rejects them. Scoped instances then last for one Web API request.
            container.Options.DefaultScopedLifestyle = new WebApiRequestLifestyle();

            container.Register<ILdapAuthenticationService, LdapAuthenticationService>();
            container.Register<IErrorService, ErrorService>();
            container.Register<ICacheService, CacheService>();
            container.Register<ILogger, Log4NetLogger>();
            container.Register<IUnitOfWork, UnitOfWork>(Lifestyle.Scoped);
            // Each request gets one IDataContext, built with the connection name
            // "TalsaTixAConnection" and the current IUserContext, which is resolved at that
            // moment.
            container.Register<IDataContext>(() => new DataContext("TalsaTixAConnection", container.GetInstance<IUserContext>()), Lifestyle.Scoped);
            // Resolves the scoped IDataContext, so within one request this repository gets the
            // same context instance as every other consumer of IDataContext.
            container.Register<IGenericStoredProcRepository>(() =>
                new GenericStoredProcRepository(container.GetInstance<IDataContext>()), Lifestyle.Scoped);

            // Unlike the stored-procedure repository, this one builds its own DataContext with the
            // same connection name, so it does not share the request's scoped context instance.
            container.Register<IGenericViewRepository>(() => new GenericViewRepository(new DataContext("TalsaTixAConnection", container.GetInstance<IUserContext>())), Lifestyle.Scoped);
            container.Register<IEncryptionService, EncryptionService>();
            container.Register<ISessionService, SessionService>();
            container.Register<ISession, Session>();


            container.Register<IConnection, ConnectionService>();
            container.Register<ICommon, CommonServices>();




            container.Register<ISecureStringConverter, SecureStringConverter>();
            container.Register<IAutoFrameworkPrincipalFactory, AutoFrameworkPrincipalFactory>(); 
            container.Register<IPasswordAuthenticator, WindowsAuthenticationService>();
            container.Register<ILdapConnectionService, LdapConnectionService>();
            container.Register<IUserManagementService, UserManagementService>();
            container.Register<ISource, SourceService>();
            container.Register<IAppData, AppDataService>();
            container.Register<IGroupService, GroupService>();
            container.Register<ICompanyDomainService, CompanyDomainService>();
            container.Register<ILdapCompanyDomainService, LdapCompanyDomainService>();
            container.Register<IProjectService, ProjectService>();
            container.Register<IMasterConfigParameterService, MasterConfigParameterService>();
            container.Register<IUserProjectService, UserProjectService>();
            container.Register<IProjectSetupService, ProjectSetupService>();
            container.Register<IProjectTemplateService, ProjectTemplateService>();
            container.Register<ITemplateService, TemplateService>();
            container.Register<IEnterpriseTestCaseService, EnterpriseTestCaseService>();
            container.Register<IEnterpriseDefectService, EnterpriseDefectService>();
            container.Register<IMenuService, MenuService>();
            container.Register<IReportService, ReportService>();
            container.Register<IDynamicTemplateCrudService, DynamicTemplateCrudService>();
            // The generic CRUD service is bound only for the Menu entity.
            container.Register<IDynamicEntityCrudService<Menu>, DynamicEntityCrudService<Menu>>();
            container.Register<IObjectManagerService, ObjectManagerService>();




        }

        /// <summary>
        /// Each call returns a new Web API resolver over the given container, through which scoped
        /// registrations resolve per request.
        /// </summary>
        public static IDependencyResolver Resolver(Container container)
        {
            return new SimpleInjectorWebApiDependencyResolver(container);
        }
    }
}
