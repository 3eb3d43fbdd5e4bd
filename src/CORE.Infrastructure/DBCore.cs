/*
 * Entity Framework 6 context for a MySQL database, reached through the "core" connection string
 * entry. Creating an instance installs a migrations initializer and runs it, so the schema is
 * brought to the latest migration before the context is used. Each DbSet exposes one table.
 * OnModelCreating sets how entities map to tables, and the repositories and seed classes share one
 * instance for all their reads and writes.
 */
using CORE.Domain.Entities;
using CORE.Infrastructure.Mapping;
using MySql.Data.Entity;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace CORE.Infrastructure
{
    /// <summary>
    /// Switches EF's provider services to the MySQL implementation for this context type.
    /// </summary>
    [DbConfigurationType(typeof(MySqlEFConfiguration))]
    public class DBCore : DbContext
    {
        public DBCore() : base("name=core")
        {
            // The true argument makes the migrator use this context's own connection string rather
            // than a default one.
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<DBCore, Migrations.Configuration>(true));
            // With force false, EF runs the initializer only once per context type per AppDomain,
            // so later instances skip the migration check.
            Database.Initialize(force: false); 
            Configuration.LazyLoadingEnabled = false;
            Configuration.AutoDetectChangesEnabled = true;
            // Proxy creation stays on while lazy loading is off, so navigation properties load
            // only when a query includes them.
            Configuration.ProxyCreationEnabled = true;
            Configuration.ValidateOnSaveEnabled = true;
        }
          

        public virtual DbSet<Funcionario> Funcionario { get; set; }

        public virtual DbSet<Documento> Documento { get; set; }

        public virtual DbSet<Form> FORM { get; set; }

        public virtual DbSet<Profile> PROFILE { get; set; }

        public virtual DbSet<ProfileXForm> PROFILE_X_FORM { get; set; }

        public virtual DbSet<CustomerXProduct> CUSTOMER_X_PRODUCT { get; set; }

        public virtual DbSet<User> USER { get; set; }

        public virtual DbSet<ConfigurationSystem> CONFIGURATION_SYSTEM { get; set; }
        public virtual DbSet<Loja> Loja { get; set; }
        public virtual DbSet<Cargo> Cargo { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this, EF would name tables in the plural, so Funcionario would map to
            // Funcionarios.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();

            // Entities without a configuration here, such as CustomerXProduct, are mapped by
            // conventions and any attributes on the entity.
            modelBuilder.Configurations.Add(new FuncionarioMapping());

            modelBuilder.Configurations.Add(new FormMapping());
            modelBuilder.Configurations.Add(new ProfileMapping());
            modelBuilder.Configurations.Add(new UserMapping());
            modelBuilder.Configurations.Add(new ProfileXFormMapping());
            modelBuilder.Configurations.Add(new ConfigurationSystemMapping());
            modelBuilder.Configurations.Add(new LojaMapping());
            modelBuilder.Configurations.Add(new CargoMapping());
        }

        protected override void Dispose(bool disposing)
        {
            Configuration.LazyLoadingEnabled = false;
            base.Dispose(disposing);
        }
    }
}
