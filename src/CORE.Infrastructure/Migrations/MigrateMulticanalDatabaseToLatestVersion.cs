/*
 * Database initializer that returns early when an existing database matches the model, creates a
 * missing database, and in every other case runs DbMigrator.Update with a new
 * TMigrationsConfiguration.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;

namespace CORE.Infrastructure.Migrations
{
    public abstract class MigrateMulticanalDatabaseToLatestVersion<TContext, TMigrationsConfiguration> : IDatabaseInitializer<TContext>
        where TContext : DbContext
        where TMigrationsConfiguration : DbMigrationsConfiguration<TContext>, new()
    {
        public void InitializeDatabase(TContext context)
        {
            bool databaseExists = context.Database.Exists();
            // Any exception here is swallowed, for example when an existing database has no
            // migration metadata and CompatibleWithModel throws, so control falls through to the
            // migrator.
            try
            {
                if (databaseExists)
                {
                    if (context.Database.CompatibleWithModel(throwIfNoMetadata: true))
                    {
                        return;
                    }
                }
                else
                {
                    context.Database.Create();
                }
            }
            catch (Exception) { }
            new DbMigrator(new TMigrationsConfiguration()).Update();
        }
    }
}
