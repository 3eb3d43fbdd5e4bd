/*
 * Configures DBCore migrations for MySQL with automatic migrations on, and seeds base data in a
 * set order: configuration, forms and users first, then profiles and profile-form links, with two
 * saves.
 */
using CORE.Infrastructure.Sends;
using System;
using System.Collections.Generic;
using MySql.Data.Entity;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.Entity.Validation;

namespace CORE.Infrastructure.Migrations
{
    internal sealed class Configuration : DbMigrationsConfiguration<DBCore>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
            SetSqlGenerator("MySql.Data.MySqlClient", new MySqlMigrationSqlGenerator());
        }

        protected override void Seed(DBCore context)
        {
  
            ConfigurationSystemMigrations.AddOrUpdate(context);
            FormMigrations.AddOrUpdate(context);
            UserMigrations.AddOrUpdate(context);
            // Profiles require a creating user while users may point at a profile, so the first
            // tracked user is saved once without IdProfile to break that cycle.
            var admin = context.USER.Local[0];
            var idProfile = admin.IdProfile;
            admin.IdProfile = null;
            context.SaveChanges();
            // Restored only in memory; the final SaveChanges writes it after ProfileMigrations has
            // added the profiles.
            admin.IdProfile = idProfile;
            ProfileMigrations.AddOrUpdate(context);
            ProfileXFormMigrations.AddOrUpdate(context);
  
  
            try { context.SaveChanges(); }
            catch (DbEntityValidationException ex)
            {
                var newException = new List<string>();
                foreach (var e in ex.EntityValidationErrors)
                {
                    newException.Add($"{DateTime.Now}: Entity of type \"{e.Entry.Entity.GetType().Name}\" in state \"{e.Entry.State}\" has the following validation errors:");
                    foreach (var ve in e.ValidationErrors)
                    {
                        newException.Add($"- Property: \"{ve.PropertyName}\", Error: \"{ve.ErrorMessage}\"");
                    }
                }
                // A bare throw rethrows the original exception with its stack trace.
                throw;
            }
        }
    }
}
