// Stand-in for MySQL Connector/NET's EF6 provider (MySql.Data.Entity), which the package registry does not serve.
using MySql.Data.MySqlClient;
using System.Data.Entity;

namespace MySql.Data.Entity
{
    public class MySqlEFConfiguration : DbConfiguration
    {
        public MySqlEFConfiguration()
        {
            SetProviderFactory("MySql.Data.MySqlClient", MySqlClientFactory.Instance);
            SetProviderServices("MySql.Data.MySqlClient", new MySqlProviderServices());
        }
    }
}
