using System.Configuration;
using System.Data.Common;
using System.IO;
using JalriMex.BPM.ObjectManager;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// 009's managers against the MariaDB of db/load.sh, with the procedure of ObjectManagerTests.sql.
    /// </summary>
    public class ObjectManagerTests
    {
        static ObjectManagerTests()
        {
            var setting = ConfigurationManager.ConnectionStrings["defaultConnectionString"];
            using (DbConnection conn = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection())
            {
                conn.ConnectionString = setting.ConnectionString;
                conn.Open();
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(ObjectManagerTests).Assembly.Location), "ObjectManagerTests.sql"));
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void DepositBalanceIsTheValueTheProcedureReturns()
        {
            Assert.Equal(1234.50m, FormObjectManager.ManagerInstance().GetDepositBalance("o1", "e1"));
        }
    }
}
