/*
 * Drives budgets end to end through BPMManager and BudgetManager against the shared server
 * fixture: indicator trees and their duties, budget tasks with values and versions, checks of
 * forms against the budget left, and the summary reports. Each test seeds its own rows, either
 * through the managers or directly with TestDatabase, under ids prefixed t31. Each test uses its
 * own indicator and department (i2/dept2, i3/dept3, i4/dept4), so their expected sums don't mix.
 * Within a test the order matters: values are saved before a version is made, and forms are
 * written before they are checked or reported.
 */
using System;
using System.Linq;
using System.ServiceModel;
using JalriMex.BPMObjectWrapper;
using JalriMex.DraviTec;
using JalriMex.FormObject;
using JalriMex.RennoVel;
using JalriMex.Service.Utility;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>Budgets (db/370_bpm_budget.sql) through 015's BPMManager and BudgetManager → BPMService → 009.</summary>
    public class BudgetTests : IClassFixture<ServerHostFixture>
    {
        [Fact]
        public void IndicatorsAndDutiesAreWrittenAndRead()
        {
            // Eight hex characters of a fresh Guid make the code new on every run, so the
            // duplicate-code fault below can only come from this run's parent.
            string code = "T31" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var parent = new BudgeIndicator { BudgeIndicatorID = Guid.NewGuid().ToString(), BudgeIndicatorCode = code, BudgeIndicatorName = "差旅", OrgID = "t31-org" };
            // Level is not set here; the read-back expects 2, derived from the parent named in
            // PBudgeIndicatorID.
            var child = new BudgeIndicator { BudgeIndicatorID = Guid.NewGuid().ToString(), BudgeIndicatorCode = code + "01", BudgeIndicatorName = "机票", OrgID = "t31-org", PBudgeIndicatorID = parent.BudgeIndicatorID, IsCtrl = true, EffDate = new DateTime(2031, 1, 1) };
            // The parent is added first so that it exists when the child's level and path are
            // worked out.
            BPMManager.Manager.AddBudgeIndicator(new[] { new BudgeIndicatorWrapper(parent) });
            var added = BPMManager.Manager.AddBudgeIndicator(new[] { new BudgeIndicatorWrapper(child) }).Single().OriginalBudgeIndicator;
            Assert.Equal(2, added.Level);
            Assert.True(added.IsCtrl);
            Assert.Equal(new DateTime(2031, 1, 1), added.EffDate);
            // The path runs from the root down: the parent's id, then the child's id.
            Assert.Equal(new[] { parent.BudgeIndicatorID, child.BudgeIndicatorID }, BPMManager.Manager.GetBudgetIndicatorPath(child.BudgeIndicatorID));
            // A second indicator with the parent's code and org is refused with a CYSqlFault
            // fault, not a false result.
            Assert.Throws<FaultException<CYSqlFault>>(() => BPMManager.Manager.AddBudgeIndicator(new[] { new BudgeIndicatorWrapper(new BudgeIndicator { BudgeIndicatorCode = code, OrgID = "t31-org" }) }));

            child.BudgeIndicatorName = "机票费";
            Assert.Equal("机票费", BPMManager.Manager.UpdateBudgeIndicator(new[] { new BudgeIndicatorWrapper(child) }).Single().OriginalBudgeIndicator.BudgeIndicatorName);

            // BudgeDutyID reuses the child's id only to get a unique key; the duty ties t31-dept1
            // and t31-user to the child indicator.
            Assert.True(BPMManager.Manager.UpdateBudgeDuty(new BudgeDutyWrapper(new BudgeDuty { BudgeDutyID = child.BudgeIndicatorID, OrgID = "t31-org", DeptID = "t31-dept1", DutyID = "t31-duty", UserID = "t31-user", BudgeIndicatorID = child.BudgeIndicatorID })));
            // A duty naming an indicator that does not exist returns false rather than throwing.
            Assert.False(BPMManager.Manager.UpdateBudgeDuty(new BudgeDutyWrapper(new BudgeDuty { BudgeIndicatorID = "t31-none" })));
            // The lookup by department id finds the child through the duty just written and
            // carries that duty's id.
            Assert.Equal(child.BudgeIndicatorID, BudgetManager.Manager.GetBudgetIndicatorByOrgId("t31-dept1").Single().OriginalBudgeIndicator.BudgeDutyID);
            var approver = BPMManager.Manager.GetMainDepartmentDuty(child.BudgeIndicatorID, false).Single().OriginalApprover;
            Assert.Equal("t31-dept1", approver.DeptID);
            Assert.Equal("t31-user", approver.UserID);
            // Cancelling removes the main duty, so the same query then returns nothing.
            Assert.True(BPMManager.Manager.CancelBudgetMainDuty(child.BudgeIndicatorID));
            Assert.Empty(BPMManager.Manager.GetMainDepartmentDuty(child.BudgeIndicatorID, false));

            // A parent with a child stays; deleting the child makes the parent lowest again.
            Assert.False(BPMManager.Manager.DeleteBudgetIndicatorByIds(parent.BudgeIndicatorID));
            // The call above returns false because the parent still has a child. Ids are taken as
            // a comma-separated list, and the trailing comma's empty entry does not make the
            // delete fail.
            Assert.True(BPMManager.Manager.DeleteBudgetIndicatorByIds(child.BudgeIndicatorID + ","));
            Assert.True(BudgetManager.Manager.GetBudgetIndicatorByPBudgetIndicator(parent.BudgeIndicatorID).Count() == 0);
            // With no children left, the parent's path is itself alone.
            Assert.Equal(parent.BudgeIndicatorID, BPMManager.Manager.GetBudgetIndicatorPath(parent.BudgeIndicatorID).Single());
        }

        /// <summary>An indicator of the test's own (controlled, rationed as a whole).</summary>
        static void Indicator(string id)
        {
            // REPLACE INTO makes reseeding on rerun harmless; the single argument @p0 fills the
            // id, the code and the name.
            TestDatabase.Execute("REPLACE INTO BudgeIndicator (BudgeIndicatorID, BudgeIndicatorCode, BudgeIndicatorName, IsCtrl, IsOverallRationing) VALUES (@p0, @p0, @p0, 1, 1)", id);
        }

        [Fact]
        public void TasksValuesAndVersionsOfABudgetFlow()
        {
            Indicator("t31-i2");
            var task = new BudgeTask { BudgeTaskID = "t31-task1", WFInstanceID = "t31-wf1", BudgeYear = 2031, BudgeTaskType = EnumBudgeTaskType.Budgeting, BudgeTaskName = "2031预算", Creator = "张三", CreateDT = new DateTime(2030, 12, 1) };
            var value = new BudgetValue { BudgeValueID = "t31-v1", BudgeIndicatorID = "t31-i2", DeptID = "t31-dept2", OrgID = "t31-org", BudgeValue = 1000m };
            // The value sets no year; it takes the task's year, as the check of BudgeYear below
            // expects.
            Assert.True(BudgetManager.Manager.SaveBudgetTaskAndValue(task, new[] { value }));
            Assert.Equal("2031预算", BudgetManager.Manager.GetBudgetTaskByWFTaskInstanceId("t31-wf1").Single().OriginalBudgeTask.BudgeTaskName);
            Assert.Equal("t31-task1", BudgetManager.Manager.GetBudgetTaskId(2031));
            Assert.Contains((short)2031, BudgetManager.Manager.GetBudgetFiscalYears());
            var saved = BudgetManager.Manager.GetBudgetValueByWFInstanceIDAndBudgetIndicatorID("t31-wf1", "t31-i2").Single().OriginalBudgeValue;
            Assert.Equal(1000m, saved.BudgeValue);
            Assert.Equal(2031, saved.BudgeYear);
            // Saved values stay invalid until a version is created, so the fiscal-year query for
            // the department is still empty.
            Assert.False(saved.IsValid);
            Assert.Empty(BudgetManager.Manager.GetBudgetFiscalYearOrgBudgetIndicators(2031, "t31-dept2"));

            // Approval makes the values valid, once.
            Assert.True(BudgetManager.Manager.CreateBudgeValueVer("t31-wf1"));
            // The call above validates the workflow's values; a second call for the same workflow
            // returns false, so a version is made only once.
            Assert.False(BudgetManager.Manager.CreateBudgeValueVer("t31-wf1"));
            Assert.Equal(1000m, BudgetManager.Manager.GetBudgetFiscalYearOrgBudgetIndicators(2031, "t31-dept2").Single().OriginalBudgeValue.BudgeValue);
            // Expected true for this workflow, whose only indicator was seeded with
            // IsOverallRationing set.
            Assert.True(BPMManager.Manager.GetIsLump("t31-wf1"));

            // An adjustment goes through a task of its own; one naming an unknown indicator is refused.
            var adjust = new BudgeTask { BudgeTaskID = "t31-task2", WFInstanceID = "t31-wf2", BudgeYear = 2031, BudgeTaskType = EnumBudgeTaskType.RegularAdjustBudget, Creator = "李四", CreateDT = new DateTime(2031, 2, 1) };
            // An unknown indicator makes the save return false; the same task is then saved with a
            // known indicator.
            Assert.False(BudgetManager.Manager.SaveBudgetAdjustTaskAndValue(adjust, new[] { new BudgetValue { BudgeIndicatorID = "t31-none", DeptID = "t31-dept2", BudgeValue = 1m } }));
            Assert.True(BudgetManager.Manager.SaveBudgetAdjustTaskAndValue(adjust, new[] { new BudgetValue { BudgeValueID = "t31-v2", BudgeIndicatorID = "t31-i2", DeptID = "t31-dept2", BudgeValue = 200m, Description = "追加" } }));
            var added = BudgetManager.Manager.GetBudgetValueByWFInstanceIDAndBudgetIndicatorID("t31-wf2", "t31-i2").Single();
            // Values saved through the adjustment path come back flagged IsAdjust.
            Assert.True(added.OriginalBudgeValue.IsAdjust);
            added.OriginalBudgeValue.BudgeValue = 250m;
            added.OriginalBudgeValue.Description = "追加差旅";
            // The wrapper read back is edited in place and sent back, changing the amount from 200
            // to 250.
            Assert.True(BudgetManager.Manager.UpdateBudgeValue(new[] { added }));
            Assert.Equal(250m, BudgetManager.Manager.GetBudgetSummaryValue("t31-wf2").Single().OriginalBudgeValue.BudgeValue);
            Assert.Equal(250m, BudgetManager.Manager.GetBudgetValueByDeptIDWFTaskInstanceId("t31-wf2", "t31-dept2").Single().OriginalBudgeValue.BudgeValue);
            Assert.True(BudgetManager.Manager.CreateBudgeValueVer("t31-wf2"));
            // Once the adjustment's version is made, both valid values count for the department:
            // 1000 + 250 = 1250.
            Assert.Equal(1250m, BudgetManager.Manager.GetBudgetFiscalYearOrgBudgetIndicators(2031, "t31-dept2").Sum(v => v.OriginalBudgeValue.BudgeValue));
            Assert.Single(BudgetManager.Manager.GetBudgeAdjustmentQuery("2031", "t31-i2", "t31-dept2"));
            // BudgetAdjustmentQuery carries only CreateDT as a data member: the rest is read from 009.
            var adjustment = JalriMex.BPM.ObjectManager.BudgetManagement.Instance.GetBudgeAdjustmentQuery("2031", "t31-i2", "t31-dept2").Single();
            // The amount comes back as text with two decimals, and the value's Description becomes
            // Remark.
            Assert.Equal("250.00", adjustment.BudgeValue);
            Assert.Equal("追加差旅", adjustment.Remark);
            // History lists the original budget, then the adjustment.
            Assert.Equal(new[] { 1000m, 250m }, BPMManager.Manager.GetBudgetHistory("t31-dept2", "t31-i2", 2031).Select(v => v.BudgeValue));

            // The initial spending of a year, kept in a budget book.
            Assert.True(BudgetManager.Manager.SaveBudgeBook(new[] { new BudgeBook { BudgeBookID = "t31-book1", BudgeIndicatorID = "t31-i2", OrgID = "t31-dept2", BudgeYear = 2031, BisDate = new DateTime(2031, 1, 5), BudgeValue = 80m } }));
            // The predicate picks this indicator's book among any other rows the department may
            // have for the year.
            var book = BudgetManager.Manager.GetBudgeBookFiscalYearOrg(2031, "t31-dept2").Single(b => b.BudgeIndicatorID == "t31-i2");
            Assert.Equal(80m, book.BudgeValue);
            Assert.Equal("t31-book1", book.BudgeBookID);
        }

        /// <summary>A form of the test's own: one row naming the indicator, with its amount in an IsSum item.</summary>
        static void Form(string id, string dept, string user, DateTime bisDate, bool completed, string indicator, decimal amount)
        {
            // Two template items: the indicator item (IsSum 0) and the amount item (IsSum 1).
            // REPLACE lets every call of this helper rewrite them.
            TestDatabase.Execute("REPLACE INTO FormTemplateItem (FormTemplateItemID, FormTemplateID, ItemName, IsSum) VALUES ('t31-item-ind', 't31-ft', '预算项', 0), ('t31-item-amt', 't31-ft', '金额', 1)");
            // The form id doubles as its workflow id and description, and the user as both
            // CreateUserID and Creator.
            TestDatabase.Execute("REPLACE INTO FormInstance (FormInstanceID, WFInstanceID, FormTemplateID, CreateDeptID, CreateUserID, Creator, BisDate, IsCompleted, Description) VALUES (@p0, @p0, 't31-ft', @p1, @p2, @p2, @p3, @p4, @p0)",
                id, dept, user, bisDate, completed);
            // Old rows are deleted first, so the form has exactly the two items in row 1. The
            // invariant culture keeps the decimal point a '.' whatever the machine's culture.
            TestDatabase.Execute("DELETE FROM FormData WHERE FormInstanceID = @p0; INSERT INTO FormData (FormDataID, FormInstanceID, RowNum, FormTemplateItemID, DataValue) VALUES (UUID(), @p0, 1, 't31-item-ind', @p1), (UUID(), @p0, 1, 't31-item-amt', @p2)",
                id, indicator, amount.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Writes a value that is already valid for months 1 to 12, so it counts without a version
        /// being created.
        /// </summary>
        static void Budget(string id, string indicator, string dept, decimal value)
        {
            // The year is fixed here, so the reports and checks that use this helper must ask for
            // that year.
            TestDatabase.Execute("REPLACE INTO BudgeValue (BudgeValueID, BudgeIndicatorID, DeptID, BudgeYear, BeginMonth, EndMonth, BudgeValue, IsValid) VALUES (@p0, @p1, @p2, 2031, 1, 12, @p3, 1)", id, indicator, dept, value);
        }

        [Fact]
        public void FormIsCheckedAgainstTheBudgetLeft()
        {
            Indicator("t31-i3");
            Budget("t31-v3", "t31-i3", "t31-dept3", 1200m);
            TestDatabase.Execute("REPLACE INTO BudgeBook (BudgeBookID, BudgeIndicatorID, OrgID, BudgeYear, BisDate, BudgeValue, `Usage`) VALUES ('t31-book3', 't31-i3', 't31-dept3', 2031, '2031-01-02', 100, 0)");
            Form("t31-f30", "t31-dept3", "u3", new DateTime(2031, 2, 1), true, "t31-i3", 300m);
            Form("t31-f31", "t31-dept3", "u3", new DateTime(2031, 3, 1), false, "t31-i3", 700m);
            Form("t31-f32", "t31-dept3", "u3", new DateTime(2031, 3, 2), false, "t31-i3", 900m);

            // Budget 1200; spent 400 (book 100 plus completed form t31-f30 at 300); this form 700;
            // left 1200 − 400 − 700 = 100, so the check passes.
            var check = BPMManager.Manager.CheckFormBudget("t31-f31").Single().OriginalBudgetVerification;
            Assert.Equal(1200m, check.BudgeValue);
            Assert.Equal(400m, check.DataValue);
            Assert.Equal(700m, check.FormDataValue);
            Assert.Equal(100m, check.BeyondBudge);
            Assert.True(check.IsChecked);
            // Forms still running spend nothing yet: the other form is checked against the same budget.
            check = BPMManager.Manager.CheckFormBudget("t31-f32").Single().OriginalBudgetVerification;
            // Running form t31-f31 is not counted as spent: 1200 − 400 − 900 = −100, rather than
            // −800.
            Assert.Equal(-100m, check.BeyondBudge);
            Assert.False(check.IsChecked);
            // An unknown form gives an empty result rather than an error.
            Assert.Empty(BPMManager.Manager.CheckFormBudget("t31-none"));

            // 001 sends the form's rows: the first result set, a row per form row.
            var rows = LORROVAN.Manager.RENREVANService.Instance.CheckFormBudget(new[]
            {
                new JalriMex.FormObject_V2.FormData { FormInstanceID = "t31-f31", RowNum = 1, FormTemplateItemID = "t31-item-ind", DataValue = "t31-i3" },
                new JalriMex.FormObject_V2.FormData { FormInstanceID = "t31-f31", RowNum = 1, FormTemplateItemID = "t31-item-amt", DataValue = "850" }
            }).Single();
            // The rows are sent directly, so their amount of 850 replaces the stored 700: 1200 −
            // 400 − 850 = −50, and the row carries ErrorType "2".
            Assert.Equal(850m, rows.FormDataValue);
            Assert.Equal(-50m, rows.BeyondBudge);
            Assert.Equal("2", rows.ErrorType);
        }

        [Fact]
        public void ReportsSumBudgetSpendingAndWhatIsLeft()
        {
            Indicator("t31-i4");
            Budget("t31-v4", "t31-i4", "t31-dept4", 1200m);
            TestDatabase.Execute("REPLACE INTO BudgeBook (BudgeBookID, BudgeIndicatorID, OrgID, BudgeYear, BisDate, BudgeValue, `Usage`) VALUES ('t31-book4', 't31-i4', 't31-dept4', 2031, '2031-01-02', 100, 0)");
            TestDatabase.Execute("REPLACE INTO BudgeDuty (BudgeDutyID, BudgeIndicatorID, DeptID, UserID) VALUES ('t31-duty4', 't31-i4', 't31-dept4', 't31-u4')");
            Form("t31-f40", "t31-dept4", "t31-u4", new DateTime(2031, 3, 10), true, "t31-i4", 300m);
            Form("t31-f41", "t31-dept4", "t31-u5", new DateTime(2031, 5, 10), false, "t31-i4", 200m);
            int total;

            // Org totals: budget 1200; spent 100 + 300 = 400; occupied 200 by the running form;
            // left 1200 − 400 − 200 = 600.
            var org = BPMManager.Manager.GetBudgetCount("Org", "2031", "t31-dept4", 20, 0, null, null, out total).Single();
            Assert.Equal(new[] { 1200m, 400m, 200m, 600m }, new[] { org.BudgetMoney, org.SpendMoney, org.OccupyMoney, org.SurplusMoney });
            var months = BPMManager.Manager.GetBudgetCount("Month", "2031", "t31-dept4", 20, 0, null, null, out total).ToList();
            // Grouping by month always reports all 12 months, so total is 12.
            Assert.Equal(12, total);
            // Index 2 is March. The yearly 1200 spread over 12 months gives 100, and the form
            // completed in March spent 300.
            Assert.Equal(new[] { 100m, 300m }, new[] { months[2].BudgetMoney, months[2].SpendMoney });
            // Both users appear, one with a completed form and one with a running form; the names
            // are sorted because the order is not part of the expectation.
            Assert.Equal(new[] { "t31-u4", "t31-u5" }, BPMManager.Manager.GetBudgetCount("User", "2031", "t31-dept4", 20, 0, null, null, out total).Select(c => c.UserName).OrderBy(n => n));

            var records = BPMManager.Manager.GetBudgetRecord("Spend", "2031", "t31-dept4", 20, 0, null, null, out total).ToList();
            // The balance runs down with each spending: 1200 − 100 (book) = 1100, then − 300
            // (March form) = 800.
            Assert.Equal(new[] { 1100m, 800m }, records.Select(r => r.SurplusMoney));
            Assert.Equal("2031-03", records[1].AcctYM);
            // The empty first argument with a May range finds only the running form, whose creator
            // is shown as the employee.
            var detail = BPMManager.Manager.GetBudgetDetail("", "2031-05-01T00:00:00", "2031-05-31T00:00:00", "t31-dept4", 20, 0, null, null, out total).Single();
            Assert.Equal(200m, detail.OccupyMoney);
            Assert.Equal("t31-u5", detail.EmployeeName);

            var query = BPMManager.Manager.GetBudgetQuery("t31-dept4", "2031", "t31-i4", 20, 0, null, null, out total, null).Single();
            Assert.Equal(new[] { 1200m, 1200m, 400m, 600m }, new[] { query.BudgeMoney, query.BudgeValueBeginning, query.SpendMoney, query.SurplusMoney });
            // Filtered to t31-u4, spending is that user's form alone (300), without the book's
            // 100.
            Assert.Equal(300m, BPMManager.Manager.GetBudgetQuery("t31-dept4", "2031", "t31-i4", 20, 0, null, null, out total, "t31-u4").Single().SpendMoney);
            Assert.Equal("t31-i4", BPMManager.Manager.SearchBudgetCost("t31-u4", 2031).Single().BudgeIndicatorID);
            // t31-u5 holds no duty, so nothing is found although that user has a running form.
            Assert.Empty(BPMManager.Manager.SearchBudgetCost("t31-u5", 2031));

            var stage = BPMManager.Manager.SearchDepartMonthCostBudget(null, "t31-dept4", "t31-i4", 2031, "Month", null, 3, 5).ToList();
            Assert.Equal(new[] { 3, 4, 5 }, stage.Select(s => s.BeginMonth));
            // One row per month from 3 to 5; only March has spending, because May's form is still
            // running.
            Assert.Equal(new[] { 300m, 0m, 0m }, stage.Select(s => s.SpendMoney));
            var report = BPMManager.Manager.GetBudgetReport("t31-dept4", "t31-i4", "t31-u5", 2031).Single();
            // For t31-u5 the running form counts as occupied (200), not paid.
            Assert.Equal(new[] { 0m, 200m }, new[] { report.SpendPayMoney, report.OccupyPayMoney });
        }
    }
}
