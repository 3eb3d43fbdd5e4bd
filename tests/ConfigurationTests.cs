/*
 * Checks that ConfigurationRepository edits the configuration row so that a second DBCore context
 * sees the change, then puts the seeded values back.
 */
using CORE.Domain.Entities;
using CORE.Infrastructure;
using CORE.Infrastructure.Repositories;
using Xunit;

namespace CORE.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void ConfigurationRepositoryEditsNameAndColour()
        {
            using (var context = new DBCore())
            {
                var configurations = new ConfigurationRepository(context);
                var configuration = configurations.GetConfiguration();
                Assert.Equal("CoreSystem", configuration.Name);

                configurations.Edit(new ConfigurationSystem { IdConfigurationSystem = configuration.IdConfigurationSystem, Name = "Back office", ColorSystem = "ffffff" });
                // A fresh context reads from the database, so the assertions cannot be met by
                // entities cached in the first context.
                using (var other = new DBCore())
                {
                    var edited = new ConfigurationRepository(other).GetConfiguration();
                    Assert.Equal("Back office", edited.Name);
                    Assert.Equal("ffffff", edited.ColorSystem);
                }
                // Restores the seeded name and colour so later tests that expect CoreSystem pass;
                // it does not run if an assertion above fails.
                configurations.Edit(new ConfigurationSystem { IdConfigurationSystem = configuration.IdConfigurationSystem, Name = "CoreSystem", ColorSystem = "26292e" });
            }
        }
    }
}
