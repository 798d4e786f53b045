/*
 * Checks the budget, finance and closing-form reports of the shared service against fixed rows
 * that the static constructor loads from LorrovanReportTests.sql before the class's first test.
 * The Row helper finds the single row of a result whose first column equals a key and returns the
 * named columns in order. Each assertion can then compare several figures of one row at once. The
 * expected amounts are worked out from those fixed rows, so they change whenever the SQL file
 * does.
 */
using System;
using System.Data;
using System.Linq;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.BPM.ObjectManager;
using JalriMex.BPMObject;
using LORROVAN.Manager;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// 001's budget spending reports, finance reports and closing forms (db/430_lorrovan_reports.sql)
    /// through RENREVANService.Instance, on the rows of LorrovanReportTests.sql.
    /// </summary>
    public class LorrovanReportTests
    {
        /// <summary>
        /// Initialized once, when the class is first used.
        /// </summary>
        static readonly RENREVANService Service = RENREVANService.Instance;

        static LorrovanReportTests()
        {
            // Runs once per test run, before any test of this class, so every test reads the rows
            // this file loads.
            TestDatabase.ExecuteFile("LorrovanReportTests.sql");
        }

        static object[] Row(DataTable table, string key, params string[] columns)
        {
            // Single throws when no row or more than one row has the key in column 0, so a missing
            // or duplicated group fails here.
            DataRow row = table.Rows.Cast<DataRow>().Single(r => r[0].ToString() == key);
            // Values keep their DataRow types, so the expected arrays must match them, for example
            // 1500m, not 1500.
            return columns.Select(c => row[c]).ToArray();
        }

        [Fact]
        public void BudgetSpendingIsSummedAgainstTheBudget()
        {
            // The second argument picks the grouping: empty gives one row per indicator, Dept one
            // per department and User one per user.
            DataTable byIndicator = Service.GetBudgetSearch(null, "", "2026", "t38-i", "t38-d");
            // Remaining is budget less occupied less spent: 1500 - 200 - 300 = 1000, and 800 - 0 -
            // 100 = 700 for t38-ib.
            Assert.Equal(new object[] { "T38材料费", 1500m, 200m, 300m, 1000m }, Row(byIndicator, "t38-ia", "GroupName", "BudgeValue", "OccupyMoney", "SpendMoney", "RemainMoney"));
            Assert.Equal(new object[] { 800m, 0m, 100m, 700m }, Row(byIndicator, "t38-ib", "BudgeValue", "OccupyMoney", "SpendMoney", "RemainMoney"));
            // The department row sums both indicators: 2300 budget and 400 spent, and with 200
            // occupied 2300 - 200 - 400 = 1700 remains.
            Assert.Equal(new object[] { 2300m, 400m, 1700m }, Row(Service.GetBudgetSearch(null, "Dept", "2026", "t38-i", "t38-d"), "t38-d", "BudgeValue", "SpendMoney", "RemainMoney"));
            DataTable byUser = Service.GetBudgetSearch(null, "User", "2026", "t38-i", "t38-d");
            Assert.Equal(new object[] { "T38赵工程师", 200m, 100m }, Row(byUser, "t38-u1", "GroupName", "OccupyMoney", "SpendMoney"));
            // Passing a user ID limits the User grouping to that user's row.
            Assert.Single(Service.GetBudgetSearch("t38-u2", "User", "2026", "t38-i", "t38-d").Rows);

            // By month: income counts against the spending, occupied amounts are not spent.
            DataTable months = Service.GetReportOfBudgeSpendSummaryby(null, "BudgeIndicator", "2026", "t38-i", "t38-d");
            // Total adds the months: 150 + (-50) = 100.
            Assert.Equal(new object[] { 150m, -50m, 100m }, Row(months, "t38-ib", "Month2", "Month3", "Total"));
            // A null grouping gives one indicator's months; the 300 of month 2 is its spending,
            // and the 200 occupied adds nothing.
            Assert.Equal(new object[] { 300m, 0m, 300m }, Row(Service.GetBudgetSearchBy(null, null, "2026", "t38-ia", "t38-d"), "t38-ia", "Month2", "Month8", "Total"));
            // Month is not an accepted grouping here and throws.
            Assert.ThrowsAny<Exception>(() => Service.GetBudgetSearchBy(null, "Month", "2026", "t38-i", "t38-d"));

            // The expense dimensions below an indicator, over a year or months 1-6.
            Assert.Equal(new object[] { 1500m, 200m, 300m }, Row(Service.GetReportOfBudgeSpendDimSummary("2026", "t38-i", "t38-d"), "t38-ia", "BudgeValue", "OccupyMoney", "SpendMoney"));
            DataTable halfYear = Service.GetP1ReportOfBudgeSpendDimSummary("2026", "t38-i", "t38-d", "1", "6");
            // Over months 1-6 the budget is 1000 with nothing occupied, so 1000 - 0 - 300 = 700
            // remains.
            Assert.Equal(new object[] { 1000m, 0m, 300m, 700m }, Row(halfYear, "t38-ia", "BudgeValue", "OccupyMoney", "SpendMoney", "RemainMoney"));
            // A value of months 1-12 counts for the months asked for, spread evenly over its months.
            Assert.Equal(400m, Row(halfYear, "t38-ib", "BudgeValue").Single());

            DataTable periods = Service.GetReportOfBudgeSpendSummaryByPeriod("t38-d", "t38-ia", "2026");
            // Periods come back as strings, first half before second.
            Assert.Equal(new[] { "1-6", "7-12" }, periods.Rows.Cast<DataRow>().Select(r => (string)r["Period"]));
            // Second half: 500 budget less 200 occupied leaves 300.
            Assert.Equal(new object[] { 500m, 200m, 300m }, new[] { periods.Rows[1]["BudgeValue"], periods.Rows[1]["OccupyMoney"], periods.Rows[1]["RemainMoney"] });

            // The entries of a business type, latest first, one page of one row.
            DataTable detail = Service.GetReportOfBudgeSpendDetail("t38-d", "t38-i", "2026", "1", "12", "材料", null, 1, 2, true);
            DataRow entry = detail.Rows.Cast<DataRow>().Single();
            // RecTotal is 2, all matching entries, while the page holds one row.
            Assert.Equal(new object[] { "T38-CG-001", "T38钱会计", 300m, 2L }, new[] { entry["BillNumber"], entry["EmployeeName"], entry["SpendMoney"], Convert.ToInt64(entry["RecTotal"]) });
            // Filtered by an employee name fragment instead of a business type; both rows carry
            // the same bill number.
            Assert.Equal(new[] { "T38-BX-001", "T38-BX-001" }, Service.GetReportOfBudgeSpendDetail("t38-d", "t38-ib", "2026", "1", "12", null, "赵", 0, 0, false)
                .Rows.Cast<DataRow>().Select(r => (string)r["BillNumber"]));
        }

        [Fact]
        public void FinanceReportsReadTheNumberedVouchers()
        {
            DataRow bank = Service.GSBankAssist("t38-o", "2026-03-31").Rows.Cast<DataRow>().Single();
            // Balance is debit less credit: 1000 - 200 = 800 at the end of March.
            Assert.Equal(new object[] { "100201", 1000m, 200m, 800m }, new[] { bank["FinancialAccountNO"], bank["DebitMoney"], bank["CreditMoney"], bank["Balance"] });
            // At the earlier date the balance is 1000, without the 200 credit.
            Assert.Equal(1000m, Service.GSBankAssist("t38-o", "2026-02-01").Rows[0]["Balance"]);

            DataRow travel = Service.TravelExpenseSearch(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), "t38-o").Data.Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "T38赵工程师", 150m }, new[] { travel["EmployeeName"], travel["DebitMoney"] });
            // A range with no travel entries gives an empty table rather than a null one.
            Assert.Empty(Service.TravelExpenseSearch(new DateTime(2026, 1, 1), new DateTime(2026, 2, 28), "t38-o").Data.Rows);

            // The org argument is a comma-separated list of org IDs.
            DataTable salaries = Service.StaffSalarySearch(new DateTime(2026, 2, 1), new DateTime(2026, 3, 31), "t38-o,t38-x").Data;
            DataRow e1 = salaries.Rows.Cast<DataRow>().Single(r => (string)r["EmployeeID"] == "t38-e1");
            Assert.Equal(new object[] { 800m, 800m, 0m, 0m }, new[] { e1["BeginBalance"], e1["DebitMoney"], e1["CreditMoney"], e1["EndBalance"] });
            Assert.Equal(300m, salaries.Rows.Cast<DataRow>().Single(r => (string)r["EmployeeID"] == "t38-e2")["EndBalance"]);
        }

        [Fact]
        public void ApplicationsAreClosedByTheirSettlingForm()
        {
            Assert.True(Service.P1CloseFormUpdate("t38-fa", "t38-fs", 1));
            // The settling form's bill number and the applicant's name are joined onto the closed
            // application.
            DataRow closed = Service.GetCloseForm("t38-u1", 10, 1, "T38-SQ", null, "出差", "1").Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "t38-fa", "T38-BX-001", "T38赵工程师" }, new[] { closed["AppFormInstanceID"], closed["SubmitBillNumber"], closed["AppEmployeeName"] });
            // The running application is not listed; a page of one row counts both.
            DataTable open = Service.GetCloseForm("t38-u1", 1, 1, "T38-SQ", null, null, "");
            Assert.Equal(new object[] { "t38-fb", 2L }, new[] { open.Rows[0]["AppFormInstanceID"], Convert.ToInt64(open.Rows[0]["RecTotal"]) });
            // An unknown application ID throws rather than returning false.
            Assert.ThrowsAny<Exception>(() => Service.P1CloseFormUpdate("t38-none", "t38-fs", 1));

            Assert.True(Service.CloseWorkFlow("t38-wb", true));
            // After workflow t38-wb is closed, the "0" filter finds no application left for the
            // user.
            Assert.Empty(Service.GetCloseForm("t38-u1", 10, 1, "T38-SQ", null, null, "0").Rows);
            Assert.True(Service.CloseWorkFlow("t38-wc", true));
            // CloseWorkFlow sets the instance's status to 关闭, read back through the BPM manager.
            Assert.Equal(EnumWFStatus.关闭, BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID("t38-wc").Single().WFInstanceStatus);

            // A detail row of a group goes with its cells of that group; another user's form is refused.
            Assert.ThrowsAny<Exception>(() => Service.DeleteFormTemplateInfo("t38-g1", "t38-u2", "t38-d1"));
            // The same call by the form's own user succeeds.
            Assert.True(Service.DeleteFormTemplateInfo("t38-g1", "t38-u1", "t38-d1"));
            DataTable left = DatabaseService.ExecuteDataTable("TestLorrovanReportFormDataGet",
                new ParameterBase[] { new DefaultParameter { Name = "@p_FormInstanceID", Value = "t38-fd" } });
            // What remains of the form's data is rows t38-d3 to t38-d5.
            Assert.Equal(new[] { "t38-d3", "t38-d4", "t38-d5" }, left.Rows.Cast<DataRow>().Select(r => (string)r[0]));
        }
    }
}
