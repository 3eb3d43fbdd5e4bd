/*
 * Seeds the single system configuration row, holding a colour code and a display name. AddOrUpdate
 * matches on the primary key, so each run overwrites row 1.
 */
using CORE.Domain.Entities;
using System.Data.Entity.Migrations;

namespace CORE.Infrastructure.Sends
{
    public class ConfigurationSystemMigrations
    {
        public static void AddOrUpdate(DBCore context)
        {
            context.CONFIGURATION_SYSTEM.AddOrUpdate(new ConfigurationSystem[]
            {
                new ConfigurationSystem {
                    IdConfigurationSystem = 1,
                    ColorSystem = "26292e",
                    Name = "CoreSystem"                    
                }
            });
        }
    }
}
