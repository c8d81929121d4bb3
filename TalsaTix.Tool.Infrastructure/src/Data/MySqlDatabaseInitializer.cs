/*
 * Entity Framework initializer for the MySQL data context. A missing database is created and then
 * seeded by running every .sql file in the configured scripts folder, after which the first user
 * is renamed to the configured admin name. An existing database without a __MigrationHistory table
 * is dropped and recreated, and the scripts are not run in that case.
 */
using MySql.Data.MySqlClient;
using TalsaTix.Tool.Abstractions;
using TalsaTix.Tool.Abstractions.Entities;
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace TalsaTix.Tool.Infrastructure.Data
{
    public class MySqlDatabaseInitializer : IDatabaseInitializer<DataContext>
    {
        public void InitializeDatabase(DataContext context)
        {
            //Check if the current database exists in schema
            if (!context.Database.Exists())
            {
                context.Database.Create();
                ExecuteDbScripts(context);
            }
            else //Execute next steps only if the __MigrationHistory does not exist in database.
            {
                var defaultParams = DefaultConfigFactory.GetEvlemexDatabaseInitParams();
                // The {0} placeholder is sent as a query parameter holding the configured database
                // name.
                var result = ((IObjectContextAdapter)context).ObjectContext.ExecuteStoreQuery<long>("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = {0} AND table_name = '__MigrationHistory'", defaultParams.DatabaseName);
                long tableCount = result.FirstOrDefault();
                
                if (tableCount == 0)
                {
                    context.Database.Delete();
                    context.Database.Create();
                }
            }
        }

        private static void ExecuteDbScripts(DataContext context)
        {
            // Files run in the order the file system enumerates them, which is not guaranteed to
            // be alphabetical.
            var sqlFilePaths = Directory.EnumerateFiles(DefaultConfigFactory.GetEvlemexDatabaseInitParams().SqlScriptsPath, "*.sql");
            foreach (var path in sqlFilePaths)
            {
                //Execute each sql file. 
                string sqlFile = File.ReadAllText(path);
                // Splits on lines holding only GO, with optional carriage returns, so each batch
                // runs as its own command; blank pieces are skipped below.
                string[] commands = Regex.Split(sqlFile, "\r?^GO\r?$", RegexOptions.Multiline);

                foreach (string command in commands.Where(command => !string.IsNullOrWhiteSpace(command)))
                {
                    context.Database.ExecuteSqlCommand(command);
                }
            }

            //Update the default user name based on configuration.
            var user = context.Users.FirstOrDefault();
            if (user != null)
            {
                // Only the first user returned is renamed; with no users this step is skipped.
                user.UserName = $"{DefaultConfigFactory.GetEvlemexDatabaseInitParams().DefaultAdminUserName}";
                context.SaveChanges();
            }
        }
    }
}
