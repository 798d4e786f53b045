using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using LORROVAN.Manager;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// RENREVANService.Instance against the MariaDB of db/load.sh, with the procedure of LorrovanTests.sql.
    /// </summary>
    public class LorrovanTests
    {
        static LorrovanTests()
        {
            var setting = ConfigurationManager.ConnectionStrings["defaultConnectionString"];
            using (DbConnection conn = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection())
            {
                conn.ConnectionString = setting.ConnectionString;
                conn.Open();
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(LorrovanTests).Assembly.Location), "LorrovanTests.sql"));
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void DictItemProcRunsTheNamedProcedureWithTheKeysAsParameters()
        {
            DataTable dt = RENREVANService.Instance.GetDictItemProc("TestLorrovanDictItemGet",
                new Dictionary<string, object> { { "p_PID", "p1" }, { "p_DictSortID", "s1" } });

            Assert.Equal("s1-p1", dt.Rows[0]["DictItemID"]);
            Assert.Equal("item", dt.Rows[0]["DictItemName"]);
        }
    }
}
