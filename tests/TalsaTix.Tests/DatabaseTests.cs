using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity.Validation;
using System.Linq;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.DomainModels;
using TalsaTix.Tool.Abstractions.Entities;
using TalsaTix.Tool.Abstractions.Repositories;
using TalsaTix.Tool.Infrastructure.Data;
using Xunit;

namespace TalsaTix.Tests
{
    /// <summary>
    /// The app's database through its own DataContext, repositories and initializer, over the test
    /// database that the fixture's start made from an empty server.
    /// </summary>
    [Collection("api")]
    public class DatabaseTests
    {
        /// <summary>
        /// The audit stamps checked below ("dbtester") come from UsernameWithoutDomainName.
        /// </summary>
        private class TestUser : IUserContext
        {
            public string UsernameWithDomain => "test\\dbtester";
            public bool IsAuthenticatedUser => true;
            public string UsernameWithoutDomainName => "dbtester";
            public string DomainName => "test";
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own eight-character
        /// suffix. Tests sharing one database therefore never collide on names.
        /// </summary>
        private readonly string _id = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The parameter is unused, but it makes xUnit build the fixture first, and that build
        /// drops and initializes the database.
        /// </summary>
        public DatabaseTests(ApiFixture api) { }

        private static DataContext Context() => new DataContext("TalsaTixAConnection", new TestUser());

        // UnitOfWork has a Dispose (it disposes the context) but no IDisposable.
        private static void Work(Action<UnitOfWork> action)
        {
            var uow = new UnitOfWork(Context());
            try { action(uow); }
            finally { uow.Dispose(); }
        }

        /// <summary>
        /// MySQL's COUNT(*) returns BIGINT, hence long.
        /// </summary>
        private static long Scalar(DataContext db, string sql) => db.Database.SqlQuery<long>(sql).Single();

        private static Project NewProject(DataContext db, string name, bool active = true, string createUser = null)
        {
            var project = db.Projects.Add(new Project { ProjectName = name, IsActive = active, CreateUser = createUser });
            // Saving here assigns ProjectId before the project is returned. It also saves anything
            // else already added to the context.
            db.SaveChanges();
            return project;
        }

        [Fact]
        public void InitializerMakesSchemaProceduresViewAndSeedAndASecondRunKeepsThem()
        {
            using (var db = Context())
            {
                Assert.Equal(3, Scalar(db, "SELECT COUNT(*) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_NAME IN ('sExecuteDynamicQuery', 'sProjectSetup', 'sUserProjectSetup')"));
                Assert.Equal(1, Scalar(db, "SELECT COUNT(*) FROM information_schema.VIEWS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'vw_ProjectTestCaseDetail'"));
                var admin = db.Users.Single(u => u.UserId == 1);
                Assert.Equal(ConfigurationManager.AppSettings["DefaultAdminUserName"], admin.UserName);
                Assert.True(admin.IsSuperAdmin);
                Assert.Equal(new[] { "Defect", "Test Case", "Test Data" }, db.MasterTemplateTypes.Select(t => t.MasterTemplateTypeName).OrderBy(n => n).ToArray());
                NewProject(db, "Kept" + _id);
            }
            using (var db = Context())
            {
                // force: true runs the initializer again on the existing database. The checks
                // below show that this run keeps earlier rows.
                db.Database.Initialize(force: true);
                Assert.True(db.Projects.Any(p => p.ProjectName == "Kept" + _id));
                Assert.True(db.Users.Any(u => u.UserId == 1));
            }
        }

        [Fact]
        public void UnitOfWorkInsertsQueriesUpdatesDeletesWithAuditStampsAndRollsBack()
        {
            long projectId = 0;
            Work(uow =>
            {
                var project = new Project { ProjectName = "Uow" + _id, IsActive = true };
                // Inserting the map also inserts the new project it points to. ProjectId is only
                // known after Save.
                uow.GetRepository<UserProjectMap>().Insert(new UserProjectMap { UserId = 1, Project = project, MasterVersionRepositoryId = 1, IsAssigned = true });
                uow.Save();
                // Without Commit the work would be rolled back when the unit of work is disposed,
                // as a later step shows.
                uow.Commit();
                projectId = project.ProjectId;
                Assert.True(projectId > 0);
            });
            Work(uow =>
            {
                // The include string lists navigation paths separated by commas.
                var map = uow.GetRepository<UserProjectMap>().Get(m => m.ProjectId == projectId && m.IsAssigned, q => q.OrderBy(m => m.UserProjectId), "Project,User").Single();
                Assert.Equal("Uow" + _id, map.Project.ProjectName);
                Assert.Equal("UserAdmin", map.User.UserName);
                Assert.Equal("dbtester", map.Project.CreatedBy);
                // A window is checked, not equality, because the stamp is taken at save time.
                Assert.True(Math.Abs((DateTime.Now - map.Project.CreatedDate).TotalMinutes) < 5);
                Assert.Null(map.Project.ModifiedDate);
            });
            // An update of a detached entity keeps the stored creation stamps and adds the modification ones.
            Work(uow =>
            {
                // The detached entity carries no creation stamps of its own.
                uow.GetRepository<Project>().Update(new Project { ProjectId = projectId, ProjectName = "Renamed" + _id, IsActive = false });
                uow.Save();
                uow.Commit();
            });
            Work(uow =>
            {
                var project = uow.GetRepository<Project>().GetById(projectId);
                Assert.Equal("Renamed" + _id, project.ProjectName);
                Assert.Equal("dbtester", project.CreatedBy);
                Assert.Equal("dbtester", project.ModifiedBy);
                Assert.NotNull(project.ModifiedDate);
                // Left uncommitted, or a failing save: the whole transaction is rolled back, earlier saves too.
                uow.GetRepository<Project>().Insert(new Project { ProjectName = "Uncommitted" + _id });
                // Work disposes the unit of work without a Commit, so this row must not survive.
                uow.Save();
            });
            Work(uow =>
            {
                uow.GetRepository<Project>().Insert(new Project { ProjectName = "Lost" + _id });
                uow.Save();
                // A null ProjectName fails validation. The rollback must then also undo the "Lost"
                // row that was already saved.
                uow.GetRepository<Project>().Insert(new Project { ProjectName = null });
                Assert.Throws<DbEntityValidationException>(() => uow.Save());
            });
            Work(uow =>
            {
                var projects = uow.GetRepository<Project>();
                Assert.Empty(projects.Get(p => p.ProjectName == "Uncommitted" + _id || p.ProjectName == "Lost" + _id));
                // The map refers to the project, so the map is deleted before the project.
                uow.GetRepository<UserProjectMap>().Delete(uow.GetRepository<UserProjectMap>().Get(m => m.ProjectId == projectId).Single());
                projects.Delete(projects.GetById(projectId));
                uow.Save();
                uow.Commit();
            });
            using (var db = Context())
                Assert.False(db.Projects.Any(p => p.ProjectId == projectId));
        }

        [Fact]
        public void StoredProceduresAndTheViewRunThroughTheirRepositories()
        {
            using (var db = Context())
            {
                var project = NewProject(db, "Proc" + _id, createUser: "UserAdmin");
                var procs = new GenericStoredProcRepository(db);
                // sProjectSetup returns the ProjectId it was given.
                Assert.Equal(project.ProjectId, procs.ExecuteNonQuery("sProjectSetup", new[] { new ProcParameter { Name = "ProjectId", Value = project.ProjectId } }));
                // The return value here is the new UserProjectId.
                var userProjectId = procs.ExecuteNonQuery("sUserProjectSetup", new[] { new ProcParameter { Name = "UserId", Value = 1L }, new ProcParameter { Name = "ProjectId", Value = project.ProjectId } });
                var map = db.UserProjectMaps.Single(m => m.UserProjectId == userProjectId);
                Assert.Equal(project.ProjectId, map.ProjectId);
                Assert.Equal(1, map.MasterVersionRepositoryId);
                var keys = from c in db.UserProjectConfigs
                           join p in db.UserProjectConfigParameters on c.UserProjectConfigId equals p.UserProjectConfigId
                           where c.UserProjectId == userProjectId
                           select p.KeyName;
                Assert.Equal(new[] { "strBrowserType", "strEnvironment" }, keys.OrderBy(k => k).ToArray());

                // The value carries its own single quotes around the SQL text.
                var names = procs.ExecuteAll<string>("sExecuteDynamicQuery", new[] { new ProcParameter { Name = "queryString", Value = "'SELECT ProjectName FROM Projects WHERE ProjectId = " + project.ProjectId + "'" } });
                Assert.Equal(new[] { "Proc" + _id }, names);

                var rows = new GenericViewRepository(db).ExecuteAll<ReportData>("vw_ProjectTestCaseDetail").Where(r => r.ProjectId == project.ProjectId).ToList();
                Assert.Equal("Active", Assert.Single(rows).ProjectStatus);
                // A project with no templates still yields exactly one view row, and its
                // TemplateId is null.
                Assert.Null(rows[0].TemplateId);
            }
        }

        [Fact]
        public void JoinsConcatDistinctAndConditionalProjectionsAsTheServicesWriteThem()
        {
            using (var db = Context())
            {
                // The user is only added here. The first NewProject save stores it, so user.UserId
                // is set before the maps use it.
                var user = db.Users.Add(new User { UserName = "Join" + _id, IsActive = true });
                var created = NewProject(db, "Created" + _id, createUser: user.UserName);
                // "Created" is reached only as the creator, "Mapped" only through a map, and
                // "Both" by both ways. Distinct must leave three rows, not four.
                var mapped = NewProject(db, "Mapped" + _id, active: false);
                var both = NewProject(db, "Both" + _id, createUser: user.UserName);
                foreach (var p in new[] { mapped, both })
                    db.UserProjectMaps.Add(new UserProjectMap { UserId = user.UserId, ProjectId = p.ProjectId, MasterVersionRepositoryId = 1, IsAssigned = true });
                db.SaveChanges();

                // ProjectService.GetAllProjects: join + where, Concat of a second projection, Distinct.
                var result = (from up in db.UserProjectMaps
                              join p in db.Projects.Where(p => !p.IsDeleted) on up.ProjectId equals p.ProjectId
                              where up.UserId == user.UserId && up.IsAssigned
                              select new { p.ProjectId, p.ProjectName, IsActiveDesc = p.IsActive == true ? "Active" : "Inactive" })
                    .Concat(from p in db.Projects
                            where p.CreateUser == user.UserName && !p.IsDeleted
                            select new { p.ProjectId, p.ProjectName, IsActiveDesc = p.IsActive == true ? "Active" : "Inactive" }).Distinct().ToList();
                Assert.Equal(new[] { "Both" + _id + " Active", "Created" + _id + " Active", "Mapped" + _id + " Inactive" },
                    result.Select(r => r.ProjectName + " " + r.IsActiveDesc).OrderBy(s => s).ToArray());

                // Method-syntax join chain through an anonymous pair, a filter on the pair, an entity
                // selected back, and an inner side that is sorted (ConnectionService).
                var entities = db.UserProjectMaps.Join(db.Projects, m => m.ProjectId, p => p.ProjectId, (m, p) => new { m, p })
                    .Join(db.Users, h => h.m.UserId, u => u.UserId, (h, u) => new { h.p, u })
                    .Where(h => h.u.UserName == user.UserName).Select(h => h.p).ToList();
                // Only mapped projects come through this join. "Created" has no map, so it is
                // absent.
                Assert.Equal(new[] { mapped.ProjectId, both.ProjectId }, entities.Select(p => p.ProjectId).OrderBy(i => i).ToArray());
                var sorted = db.Projects.Where(p => p.ProjectId == created.ProjectId)
                    .Join(db.Users.OrderByDescending(u => u.UserId), p => p.CreateUser, u => u.UserName, (p, u) => new { p.ProjectName, u.UserId, Modified = p.ModifiedDate.ToString() }).Single();
                Assert.Equal(user.UserId, sorted.UserId);
                // A null ModifiedDate comes back as an empty string through ToString.
                Assert.Equal("", sorted.Modified);

                // MenuService: a four-table join selecting one column, Distinct.
                var group = db.Groups.Add(new Group { GroupName = "Join" + _id, IsActive = true });
                db.UserGroupMaps.Add(new UserGroupMap { User = user, Group = group, IsActive = true, IsAssigned = true });
                // Role 5 has neither View nor Allow, so the filter drops it. The seeded types of
                // the remaining roles give {1, 3} after Distinct.
                foreach (var role in new[] { 1L, 2L, 5L, 9L })
                    db.GroupRoles.Add(new GroupRole { Group = group, RoleId = role, IsActive = true, View = role != 5 });
                db.SaveChanges();
                var roleTypes = (from ug in db.UserGroupMaps.Where(x => x.UserId == user.UserId && x.IsAssigned)
                                 join g in db.Groups on ug.GroupId equals g.GroupId
                                 join gr in db.GroupRoles.Where(x => x.IsActive && (x.View || x.Allow)) on g.GroupId equals gr.GroupId
                                 join r in db.Roles on gr.RoleId equals r.RoleId
                                 select r.RoleType).Distinct().ToList();
                Assert.Equal(new[] { 1, 3 }, roleTypes.OrderBy(t => t).ToArray());
            }
        }

        [Fact]
        public void FiltersAggregatesAndSingleValuesAsTheServicesWriteThem()
        {
            using (var db = Context())
            {
                var user = db.Users.Add(new User { UserName = "Filter" + _id, IsActive = true });
                var projects = new[] { "A", "B", "C" }.Select(n => NewProject(db, n + _id)).ToList();
                db.UserProjectMaps.Add(new UserProjectMap { UserId = user.UserId, ProjectId = projects[0].ProjectId, MasterVersionRepositoryId = 1, IsAssigned = true });
                db.SaveChanges();
                var ids = projects.Select(p => p.ProjectId).ToList();
                // This is limited to the three projects made here, so rows from other tests do not
                // change the counts.
                var mine = db.Projects.Where(p => ids.Contains(p.ProjectId));

                // Contains on a list (IN), negated and empty.
                var firstTwo = new List<long> { ids[0], ids[1] };
                Assert.Equal(2, mine.Count(p => firstTwo.Contains(p.ProjectId)));
                Assert.Equal(ids[2], mine.Single(p => !firstTwo.Contains(p.ProjectId)).ProjectId);
                var none = new List<long>();
                // Negating Contains on an empty list must match all three rows, not fail or match
                // none.
                Assert.Equal(3, mine.Count(p => !none.Contains(p.ProjectId)));
                // Any over another query (GroupService): a correlated EXISTS.
                var maps = db.UserProjectMaps.Where(m => m.UserId == user.UserId && m.IsAssigned);
                Assert.Equal(ids[0], mine.Single(p => maps.Any(m => m.ProjectId == p.ProjectId)).ProjectId);
                // Case-insensitive name match, Contains of a trimmed value, Equals.
                var upper = ("  b" + _id + " ").ToUpper();
                Assert.Equal(ids[1], mine.Where(p => p.ProjectName.ToLower() == upper.Trim().ToLower()).Select(p => p.ProjectId).FirstOrDefault());
                Assert.Equal(ids[1], mine.Single(p => p.ProjectName.ToLower().Contains(upper.ToLower().Trim())).ProjectId);
                Assert.Equal(ids[2], mine.Single(p => p.ProjectName.Equals(("C" + _id + " ").Trim())).ProjectId);
                Assert.Null(mine.FirstOrDefault(p => p.ProjectName == "missing"));
                // With no row, FirstOrDefault over a long projection gives 0, not null.
                Assert.Equal(0L, mine.Where(p => p.ProjectName == "missing").Select(p => p.ProjectId).FirstOrDefault());
                // Max, and Max of nothing through a nullable cast.
                Assert.Equal(ids.Max(), mine.Max(p => p.ProjectId));
                // Max over no rows would throw for a non-nullable int. The int? cast gives null,
                // and ?? turns it into 0.
                Assert.Equal(0, db.Menus.Where(m => m.Title == "missing").Max(m => (int?)m.DisplayOrder) ?? 0);
            }
        }

        [Fact]
        public void SortedProjectionsWithStringFunctionsAsTheMenuBuildsThem()
        {
            using (var db = Context())
            {
                // ToList forces the Adds before SaveChanges, because Select alone is lazy.
                // ParentMenuId is 9001 for n = 1 and 3, and 9000 for n = 2. CreatedBy tags the
                // rows as this test's own.
                var added = new[] { 3, 1, 2 }.Select(n => db.or_repositorydetails.Add(new OR_repositorydetails
                    { Title = (n == 1 ? "AVeryLongRepositoryTitle" : "R") + n, ParentMenuId = 9000 + n % 2, DisplayOrder = n, ProjectId = 1, CreatedBy = _id })).ToList();
                db.SaveChanges();
                var menus = db.or_repositorydetails.Where(x => x.CreatedBy == _id).OrderBy(m => m.DisplayOrder).Select(m => new
                {
                    m.DisplayOrder,
                    DisplayName = (m.Title + "_" + m.CreatedBy).Length >= 29 ? (m.Title + "_" + m.CreatedBy).Substring(0, 27) + "..." : m.Title + "_" + m.CreatedBy
                }).Distinct().ToList();
                Assert.Equal(new[] { ("AVeryLongRepositoryTitle1_" + _id).Substring(0, 27) + "...", "R2_" + _id, "R3_" + _id },
                    menus.OrderBy(m => m.DisplayOrder).Select(m => m.DisplayName).ToArray());
                // Sort first, then filter and project (AppDataService, SourceService).
                var titles = db.or_repositorydetails.OrderByDescending(u => u.MenuId).Where(u => u.CreatedBy == _id && u.ParentMenuId == 9001).Select(u => u.Title).ToList();
                // Only n = 1 and n = 3 have ParentMenuId 9001. They must come back by MenuId,
                // highest first.
                Assert.Equal(added.Where(r => r.ParentMenuId == 9001).OrderByDescending(r => r.MenuId).Select(r => r.Title), titles);
            }
        }
    }
}
