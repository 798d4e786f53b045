/*
 * Runs a procedure loaded by the static constructor from LorrovanTests.sql through the service's
 * dictionary procedure call and checks its first row.
 */
using System.Collections.Generic;
using System.Data;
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
            TestDatabase.ExecuteFile("LorrovanTests.sql");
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
