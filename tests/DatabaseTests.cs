/*
 * Checks database setup. Initializing DBCore on a dropped database creates every table and seed
 * row, and forcing initialization again neither adds rows nor overwrites changed data. The
 * migration initializer also works on a database that exists but has no tables. Parallel runs are
 * disabled because these tests drop and recreate the shared core_tests database.
 */
using CORE.Infrastructure;
using CORE.Infrastructure.Migrations;
using MySql.Data.MySqlClient;
using System.Data.Entity;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CORE.Tests
{
    public static class Unique
    {
        /// <summary>
        /// Takes eight hex characters of a new GUID, used as a suffix so rows from different runs
        /// do not collide on names or numbers.
        /// </summary>
        public static string Key() => System.Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    public class DatabaseTests
    {
        [Fact]
        public void NewDBCoreCreatesTheSeededDatabaseAndASecondStartAddsNothing()
        {
            using (var context = new DBCore())
            {
                context.Database.ExecuteSqlCommand("DROP DATABASE core_tests");
                // Discards pooled connections opened before the drop, so the initialization that
                // follows starts on new connections.
                MySqlConnection.ClearAllPools();
                context.Database.Initialize(force: true);

                var tables = context.Database.SqlQuery<string>("SHOW TABLES").ToList();
                // Ordinal sort puts upper case before lower case and underscore after the letters,
                // which gives this order: CONFIGURATIONSYSTEM before Cargo, FORM before
                // Funcionario, and __MigrationHistory last.
                Assert.Equal(new[] { "CONFIGURATIONSYSTEM", "Cargo", "CustomerXProduct", "Documento", "FORM", "Funcionario", "Loja", "Profile", "ProfileXForm", "USER", "__MigrationHistory" }, tables.OrderBy(x => x, System.StringComparer.Ordinal));
                Assert.Equal("CoreSystem", context.CONFIGURATION_SYSTEM.Single().Name);
                Assert.Equal(new[] { "User", "Profile", "Form", "ProfileForm", "Customer", "Configuration" }, context.FORM.OrderBy(x => x.IdForm).Select(x => x.Name));
                Assert.Equal("Administrador", context.PROFILE.Single().Name);
                var admin = context.USER.Single();
                Assert.Equal("Admin", admin.Login);
                Assert.Equal(1, admin.IdProfile);
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, context.PROFILE_X_FORM.Where(x => x.IdProfile == 1 && x.FlActive).OrderBy(x => x.IdForm).Select(x => x.IdForm));
                // Changing a seeded value before reinitializing shows whether a second start
                // rewrites seed rows.
                admin.Password = "Changed";
                context.SaveChanges();

                context.Database.Initialize(force: true);

                // AsNoTracking forces a database read instead of returning the entity the context
                // already tracks.
                Assert.Equal("Changed", context.USER.AsNoTracking().Single().Password);

                Assert.Equal(1, context.CONFIGURATION_SYSTEM.Count());
                Assert.Equal(6, context.FORM.Count());
                Assert.Equal(1, context.PROFILE.Count());
                Assert.Equal(1, context.USER.Count());
                Assert.Equal(6, context.PROFILE_X_FORM.Count());
            }
        }

        /// <summary>
        /// An empty subclass gives a concrete initializer type bound to DBCore and the migration
        /// Configuration that the test can instantiate.
        /// </summary>
        private class TestsInitializer : MigrateMulticanalDatabaseToLatestVersion<DBCore, Configuration>
        {
        }

        [Fact]
        public void MulticanalInitializerMigratesAnExistingDatabaseWithoutTheTables()
        {
            using (var context = new DBCore())
            {
                // An existing but empty database is the case under test.
                context.Database.ExecuteSqlCommand("DROP DATABASE core_tests; CREATE DATABASE core_tests");
                MySqlConnection.ClearAllPools();

                new TestsInitializer().InitializeDatabase(context);

                Assert.Contains("USER", context.Database.SqlQuery<string>("SHOW TABLES").ToList());
            }
        }
    }
}
