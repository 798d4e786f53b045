using JalriMex.BPM.ObjectManager;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// 009's managers against the MariaDB of db/load.sh, with the rows of ObjectManagerTests.sql.
    /// </summary>
    public class ObjectManagerTests
    {
        static ObjectManagerTests()
        {
            TestDatabase.ExecuteFile("ObjectManagerTests.sql");
        }

        [Fact]
        public void DepositBalanceIsWhatTheEmployeeHoldsOnTheImprestAccount()
        {
            Assert.Equal(1234.50m, FormObjectManager.ManagerInstance().GetDepositBalance("o1", "e1"));
        }
    }
}
