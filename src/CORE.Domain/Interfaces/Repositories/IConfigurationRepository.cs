/*
 * Contract for reading the system configuration row and saving edits to it.
 */
using CORE.Domain.Entities;

namespace CORE.Domain.Interfaces.Repositories
{
    public interface IConfigurationRepository
    {
        ConfigurationSystem GetConfiguration();
        void Edit(ConfigurationSystem configuration);
    }
}
