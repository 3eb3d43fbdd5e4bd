/*
 * Holds the system configuration row, a display name and a hex colour, keyed by
 * IdConfigurationSystem.
 */
using System.ComponentModel.DataAnnotations;

namespace CORE.Domain.Entities
{
    public class ConfigurationSystem
    {
        [Key]
        public int IdConfigurationSystem { get; set; }
        public string Name { get; set; }
        public string ColorSystem { get; set; }
    }
}
