/*
 * Reads and updates the system configuration row through the DBCore context. GetConfiguration
 * returns the first CONFIGURATION_SYSTEM row, or null when the table is empty. Edit finds the
 * stored row whose id matches the passed one and saves it.
 */
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;
using System.Linq;

namespace CORE.Infrastructure.Repositories
{
    public class ConfigurationRepository : IConfigurationRepository
    {
        private readonly DBCore _context;

        public ConfigurationRepository(DBCore context)
        {
            _context = context;
        }

        public ConfigurationSystem GetConfiguration()
        {
            return _context.CONFIGURATION_SYSTEM.FirstOrDefault();
        }

        public void Edit(ConfigurationSystem configuration)
        {
            var _configuration = _context.CONFIGURATION_SYSTEM.FirstOrDefault(x => x.IdConfigurationSystem == configuration.IdConfigurationSystem);

            // Only Name and ColorSystem are copied; any other field on the passed object is not
            // written.
            _configuration.Name = configuration.Name;
            _configuration.ColorSystem = configuration.ColorSystem;

            _context.SaveChanges();
        }
    }
}
