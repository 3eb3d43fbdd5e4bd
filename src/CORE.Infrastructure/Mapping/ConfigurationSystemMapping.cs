/*
 * Maps ConfigurationSystem to the CONFIGURATIONSYSTEM table, leaving its columns and keys to
 * Entity Framework conventions.
 */
using CORE.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace CORE.Infrastructure.Mapping
{
    public class ConfigurationSystemMapping : EntityTypeConfiguration<ConfigurationSystem>
    {
        public ConfigurationSystemMapping()
        {
            this.ToTable("CONFIGURATIONSYSTEM");
        }
    }
}
