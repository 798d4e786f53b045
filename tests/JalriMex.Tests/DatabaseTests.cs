/*
 * Calls DatabaseService directly against the database, with no server fixture, using procedures
 * loaded from DatabaseTests.sql by the static constructor. It covers name trimming, output
 * parameters, column conversion, transactions, empty results and reading a second result set.
 * Parameter wraps a single DefaultParameter in an array, so calls and Concat stay short.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// DatabaseService against the MariaDB of db/load.sh, with the procedures of DatabaseTests.sql.
    /// </summary>
    public class DatabaseTests
    {
        static DatabaseTests()
        {
            TestDatabase.ExecuteFile("DatabaseTests.sql");
        }

        private static ParameterBase[] Parameter(string name, object value, Direction direction = Direction.Input)
        {
            return new ParameterBase[] { new DefaultParameter { Name = name, Value = value, Direction = direction } };
        }

        [Fact]
        public void LeftOutParameterIsNullAndNamesAreTrimmed()
        {
            // The bracketed "dbo." name and the trailing spaces are expected to be accepted; only
            // @p_OrgID is passed, and OrgName comes back "none".
            CYOrg org = DatabaseService.ExecuteReader<CYOrg>("dbo.[TestOrgGet] ", Parameter("@p_OrgID ", "o1")).Single();

            Assert.Equal("o1", org.OrgID);
            Assert.Equal("none", org.OrgName);
        }

        [Fact]
        public void OutputParameterIsReadBack()
        {
            // ToList makes a list whose elements the call writes back, so parameters[1] can be
            // read afterwards.
            var parameters = Parameter("@p_OrgID", "o1").Concat(Parameter("@p_OrgName", null, Direction.Output)).ToList();

            DatabaseService.ExecuteNonQuery("TestOrgNameGet", parameters);

            Assert.Equal("org o1", parameters[1].Value);
        }

        [Fact]
        public void ColumnIsConvertedToThePropertyType()
        {
            CYOrg org = DatabaseService.ExecuteReader<CYOrg>("TestOrgTypesGet").Single();

            Assert.Equal(1, org.Level);
            Assert.True(org.IsColl);
            // Each column is converted to its property's type, including the cast of 2 to the
            // enum.
            Assert.Equal((OrgNature)2, org.OrgSort);
            Assert.Equal(7, org.ListOrder);
            Assert.Equal(3, org.GlobalOrder);
            Assert.Equal(0.5m, org.LowerPaymentRatio);
        }

        [Fact]
        public void TransactionCommitsOrRollsBackAsAWhole()
        {
            string kept = Guid.NewGuid().ToString(), dropped = Guid.NewGuid().ToString();

            Assert.True(DatabaseService.ExecuteTransaction(new[] { Add(kept) }));
            // Adding kept again makes the batch fail, and the whole batch is rolled back, so
            // dropped is not kept either.
            Assert.ThrowsAny<Exception>(() => DatabaseService.ExecuteTransaction(new[] { Add(dropped), Add(kept) }));

            // ExecuteScalar returns the count as a long: 1 for kept and 0 for dropped.
            Assert.Equal(1L, DatabaseService.ExecuteScalar("TestTxCount", Parameter("@p_Id", kept)));
            Assert.Equal(0L, DatabaseService.ExecuteScalar("TestTxCount", Parameter("@p_Id", dropped)));
        }

        private static KeyValuePair<string, IList<ParameterBase>> Add(string id)
        {
            return new KeyValuePair<string, IList<ParameterBase>>("TestTxAdd", Parameter("@p_Id", id));
        }

        [Fact]
        public void NoResultGivesAnEmptyTableNamedTable1()
        {
            // A procedure that returns no rows still gives a DataTable, named "table1".
            Assert.Equal("table1", DatabaseService.ExecuteDataTable("TestTxAdd", Parameter("@p_Id", Guid.NewGuid().ToString())).TableName);
        }

        [Fact]
        public void SecondResultReaderSkipsTheFirstResultSet()
        {
            // Parameters may be null; only rows of the second result set are returned.
            IList<CYOrg> orgs = DatabaseService.ExecuteSecondResultReader<CYOrg>("TestOrgTwoResultsGet", null);

            Assert.Equal(new[] { "second" }, orgs.Select(o => o.OrgID));
        }
    }
}
