/*
 * EF6 migrations configuration for DataContext that lets automatic migrations change the schema,
 * even when that loses data, and then seeds database-level settings. Seed reads the database name
 * from DefaultConfigFactory and runs two ALTER DATABASE statements. ExecuteDbScripts runs each
 * .sql file in the configured scripts folder batch by batch, then renames the first user to the
 * default admin name.
 */
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Entities;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.IO;
using System;
using System.Text.RegularExpressions;

namespace TalsaTix.Tool.Infrastructure.Data
{
    public sealed class DataContextConfiguration : DbMigrationsConfiguration<DataContext>
    {
        public DataContextConfiguration()
        {
            AutomaticMigrationsEnabled = true;
            AutomaticMigrationDataLossAllowed = true;
        }

        protected override void Seed(DataContext context)
        {
            base.Seed(context);
            var defaultConfig = DefaultConfigFactory.GetEvlemexDatabaseInitParams();
            // DoNotEnsureTransaction is needed because SQL Server rejects ALTER DATABASE inside a
            // user transaction; the database name is placed directly into the statement text.
            context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, $"ALTER DATABASE {defaultConfig.DatabaseName} SET ALLOW_SNAPSHOT_ISOLATION ON");
            context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, $"ALTER DATABASE {defaultConfig.DatabaseName} SET RECOVERY SIMPLE");
        }

        private static void ExecuteDbScripts(DataContext context)
        {
            var sqlFiles = Directory.EnumerateFiles(DefaultConfigFactory.GetEvlemexDatabaseInitParams().SqlScriptsPath
                , "*.sql", SearchOption.TopDirectoryOnly);
            foreach (var sqlFile in sqlFiles)
            {
                // The split happens on lines holding only an upper-case GO, with an optional \r
                // for CRLF files, e.g. "CREATE ...\r\nGO\r\nINSERT ..." yields two batches; blank
                // pieces are skipped below.
                var sqlCommands = Regex.Split(File.ReadAllText(sqlFile), @"\r?^GO\r?$", RegexOptions.Multiline);
                foreach (var sqlCommand in sqlCommands.Where(command => !string.IsNullOrWhiteSpace(command)))
                {
                    context.Database.ExecuteSqlCommand(sqlCommand);
                }
            }

            var user = context.Users.FirstOrDefault();
            if (user != null)
            {
                user.UserName = $"{DefaultConfigFactory.GetEvlemexDatabaseInitParams().DefaultAdminUserName}";
                // This save goes through DataContext.SaveChanges, so the renamed user also gets
                // its ModifiedDate stamped.
                context.SaveChanges();
            }
        }
    }
}
