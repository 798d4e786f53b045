/*
 * Drives the budget service singleton against the test database. A static constructor seeds, once
 * for the class, a company and its department, a user duty, four indicators, two dimensions and
 * one indicator–dimension link. It also clears budget values, dimension values, spending rows and
 * members left by earlier runs. Each fact saves through the service and reads back through its
 * queries, checking derived totals, remaining amounts and refused saves.
 */
using System;
using System.Data;
using System.Linq;
using LORROVAN.Manager;
using LORROVAN.Model;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// RENREVANService.Instance's budget sheet jobs on db/420_lorrovan_budget.sql: indicators t37-b1/t37-b2
    /// under t37-b0, dimension t37-dm of t37-b1, department t37-d (of user t37-u) of company t37-c, year 2937.
    /// </summary>
    public class BudgetSheetTests
    {
        /// <summary>
        /// All facts share this one service instance.
        /// </summary>
        static readonly RENREVANService s = RENREVANService.Instance;

        /// <summary>
        /// Runs once before the first fact. Deleting t37-b5 and t37-b6 lets the subject save in the
        /// last fact succeed again on each run; both dimensions use the BudgeDimMemberID1 value
        /// column.
        /// </summary>
        static BudgetSheetTests()
        {
            TestDatabase.Execute("REPLACE INTO CYOrg (OrgID, OrgCode, OrgName, POrgID) VALUES ('t37-c', 'T37C', 'T37公司', NULL), ('t37-d', 'T37D', 'T37财务部', 't37-c'); " +
                "REPLACE INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID) VALUES ('t37-ud', 't37-u', 't37-d', 't37-p'); " +
                "REPLACE INTO BudgeIndicator (BudgeIndicatorID, BudgeIndicatorCode, BudgeIndicatorName, PBudgeIndicatorID, IsLowest) VALUES " +
                "('t37-b0', 'T37B0', '费用', NULL, 0), ('t37-b1', 'T37B01', '差旅费', 't37-b0', 1), ('t37-b2', 'T37B02', '办公费', 't37-b0', 1), ('t37-b3', 'T37B03', '保险费', 't37-b0', 1); " +
                "REPLACE INTO BudgeDim (BudgeDimID, BudgeDimCode, BudgeDimName, BudgeValueCol) VALUES ('t37-dm', 'T37PRJ', '项目', 'BudgeDimMemberID1'), ('t37-dm9', 'T37ZONE', '区域', 'BudgeDimMemberID1'); " +
                "REPLACE INTO BudgeIndicatorDim (BudgeIndicatorID, BudgeDimID) VALUES ('t37-b1', 't37-dm'); " +
                "DELETE FROM BudgeValue WHERE BudgeIndicatorID LIKE 't37-%'; DELETE FROM BudgeDimValue WHERE BudgeIndicatorID LIKE 't37-%'; " +
                "DELETE FROM BudgeBook WHERE BudgeIndicatorID LIKE 't37-%'; DELETE FROM BudgeDimMember WHERE BudgeDimID LIKE 't37-%'; " +
                "DELETE FROM BudgeIndicator WHERE BudgeIndicatorID IN ('t37-b5', 't37-b6')");
        }

        [Fact]
        public void DimensionMembersAndTheirBudgetAreSavedAndRead()
        {
            // Only t37-dm is linked to t37-b1, and its members go into the BudgeDimMemberID1
            // column.
            Assert.Equal(("t37-dm", "BudgeDimMemberID1"), s.GetBudgeDim("t37-b1").Select(d => (d.BudgeDimID, d.BudgeValueCol)).Single());
            Assert.True(s.MemberUpdate(new BudgeDimMember { BudgeDimMemberID = "t37-m1", BudgeDimID = "t37-dm", BudgeDimMemberCode = "P1", BudgeDimMemberName = "一期", IsValid = true }));
            Assert.True(s.MemberUpdate(new BudgeDimMember { BudgeDimMemberID = "t37-m2", BudgeDimID = "t37-dm", BudgeDimMemberCode = "P11", BudgeDimMemberName = "一期一标", PID = "t37-m1", IsValid = true }));
            // A null parent gives the top-level members; t37-m1 is no longer lowest because t37-m2
            // sits under it.
            BudgeDimMember top = s.GetBudgeDimMemberByPId("t37-dm", null).Single();
            Assert.Equal(("t37-m1", false), (top.BudgeDimMemberID, top.IsLowest));
            BudgeDimMember child = s.GetBudgeDimMemberByPId("t37-dm", "t37-m1").Single();
            // Level is 2, and LevelCode joins the parent's and the member's codes with a dot: P1
            // and P11 give "P1.P11".
            Assert.Equal((2, "P1.P11", true), (child.Level, child.LevelCode, child.IsLowest));
            Assert.Equal(new[] { "t37-m1", "t37-m2" }, s.GetBudgeDimMember("t37-dm", null).Select(m => m.BudgeDimMemberID));
            Assert.Equal(new[] { "t37-m1" }, s.GetP1BudgeDimMember("t37-dm", "Y").Select(m => m.BudgeDimMemberID));

            // Month amounts are passed as strings; Month1 10 plus Month2 20.5 makes the YearValue
            // of 30.5 read back below.
            var value = new BudgetDimValue { BudgeYear = 2937, DeptID = "t37-d", BudgeDimMemberID1 = "t37-m2", Month1 = "10", Month2 = "20.5" };
            Assert.True(s.SaveBudgetDimValue(new[] { value }, "t37-b1", "Month").success);
            DataRow row = s.GetBudgeDimData("t37-b1", "t37-d", "2937", "Month").Rows.Cast<DataRow>().Single(r => (string)r["BudgeDimMemberID1"] == "t37-m2");
            // The member name is joined into BudgeDimMemberName1, and YearValue sums the months:
            // 10 + 20.5 = 30.5.
            Assert.Equal(("一期一标", 10m, 30.5m), ((string)row["BudgeDimMemberName1"], (decimal)row["Month1"], (decimal)row["YearValue"]));
            // With the "Year" period the monthly columns are left out of the table.
            Assert.False(s.GetBudgeDimData("t37-b1", "t37-d", "2937", "Year").Columns.Contains("Month1"));

            // A member with budget stays; without it, it goes with the members under it.
            Assert.False(s.DeleteMemberById("t37-m1").success);
            // The saved object never held the indicator id, which was passed to SaveBudgetDimValue
            // separately, and the delete needs it.
            value.BudgeIndicatorID = "t37-b1";
            Assert.True(s.DeleteBudgetDimValue(value, "Month").success);
            // With its budget gone, t37-m1 deletes and takes t37-m2 with it, so the dimension has
            // no members left.
            Assert.True(s.DeleteMemberById("t37-m1").success);
            Assert.Empty(s.GetBudgeDimMember("t37-dm", null));
        }

        [Fact]
        public void BeginningBudgetIsSavedByPeriodAndClearedAndRefusesText()
        {
            // Quarter1 100 and Quarter3 50.5 give a year total of 150.5; Quarter2 is left unset.
            var quarters = new BudgetValueEA2 { BudgeIndicatorID = "t37-b1", DeptID = "t37-d", BudgeYear = 2937, Quarter1 = "100", Quarter3 = "50.5" };
            Assert.True(s.SaveBudgetValue(new[] { quarters }, "Quarter").success);
            BudgeIndicatorEA2 sheet = s.GetBudgeIndicatorEA2S("t37-b0", "t37-d", "2937", "Quarter").Single(b => b.BudgeIndicatorID == "t37-b1");
            // The unset Quarter2 reads back as null, not 0; IsDim is true because t37-b1 is linked
            // to a dimension.
            Assert.Equal((150.5m, 100m, (decimal?)null, true, true), (sheet.YearValue.Value, sheet.Quarter1.Value, sheet.Quarter2, sheet.IsModify, sheet.IsDim));

            quarters.Quarter2 = "十";
            // "十" is not a number, so the whole save is refused with the message below.
            var refused = s.SaveBudgetValue(new[] { quarters }, "Quarter");
            Assert.Equal((false, "A budget value is not a number"), (refused.success, refused.msg));
            // The refused save leaves the stored 150.5 as it was.
            Assert.Equal(150.5m, s.GetBudgeIndicatorEA2S("t37-b0", "t37-d", "2937", "Quarter").Single(b => b.BudgeIndicatorID == "t37-b1").YearValue);

            // Clears the department's values for that year and period, so YearValue reads back as
            // null.
            Assert.True(s.ClearBudgetValue("t37-d", "2937", "Quarter").success);
            Assert.Null(s.GetBudgeIndicatorEA2S("t37-b0", "t37-d", "2937", "Quarter").Single(b => b.BudgeIndicatorID == "t37-b1").YearValue);
        }

        [Fact]
        public void QuotaOfADimensionTakesItsBudgetAndSpending()
        {
            // t37-b2 has no dimension, and its year value is 1200.
            s.SaveBudgetValue(new[] { new BudgetValueEA2 { BudgeIndicatorID = "t37-b2", DeptID = "t37-d", BudgeYear = 2937, YearValue = "1200", IsValid = true } }, "Year");
            BudgetApply year = s.GetBudgeInfoByDimension(new DimParameter { BisDate = "2937-02-10", BudgeIndicatorID = "t37-b2", OrgID = "t37-d" });
            // Nothing is spent, so the remaining amount equals the 1200 budget; a year-level
            // budget spans months 1 to 12 even though BisDate is in February.
            Assert.Equal((1200m, 1200m, 1, 12), (year.BudgeValueBeginning, year.BudgeValueRemain, year.BeginMonth, year.EndMonth));

            s.MemberUpdate(new BudgeDimMember { BudgeDimMemberID = "t37-m9", BudgeDimID = "t37-dm9", BudgeDimMemberCode = "P9", BudgeDimMemberName = "九期", IsValid = true });
            // Budget 80 for member t37-m9 in February under t37-b1.
            s.SaveBudgetDimValue(new[] { new BudgetDimValue { BudgeYear = 2937, DeptID = "t37-d", BudgeDimMemberID1 = "t37-m9", Month2 = "80" } }, "t37-b1", "Month");
            var book = new BudgeBookEA2 { BudgeIndicatorID = "t37-b1", OrgID = "t37-d", BudgeYear = 2937, Month2 = "30", BudgeDimMemberID1 = "t37-m9" };
            // Books spending of 30 in February against member t37-m9.
            Assert.True(s.SaveBudgeBookEA2(new[] { book }, "1").success);
            DataRow spending = s.GetBudgeBookEA2("2937", "t37-d", "1", "t37-b0").Rows.Cast<DataRow>().Single(r => (string)r["BudgeIndicatorID"] == "t37-b1");
            // The spending row reports the member id under DimMemberID1.
            Assert.Equal((30m, "t37-m9"), ((decimal)spending["Month2"], (string)spending["DimMemberID1"]));
            // BudgeUsedDetail 1, with a Dim whose Value is t37-m9, asks for that member's February
            // quota instead of the year budget.
            var month = new DimParameter { BisDate = "2937-02-10", BudgeIndicatorID = "t37-b1", OrgID = "t37-d", BudgeUsedDetail = 1,
                Dims = new System.Collections.Generic.List<Dim> { new Dim { FormTemplateItemID = "t37-item", Value = "t37-m9" } } };
            BudgetApply quota = s.GetBudgeInfoByDimension(month);
            // 80 budget minus 30 spent leaves 50; BeginMonth 2 comes from the February BisDate.
            Assert.Equal((80m, 30m, 50m, 2), (quota.BudgeValueBeginning, quota.SpendPayMoney, quota.BudgeValueRemain, quota.BeginMonth));
            Assert.True(s.DeleteBudgeBookEA2Dim(book).success);
            // Deleting the spending row puts the remaining amount back to the full 80.
            Assert.Equal(80m, s.GetBudgeInfoByDimension(month).BudgeValueRemain);
        }

        [Fact]
        public void ControlDecidesWhetherTheFormCheckHolds()
        {
            // t37-b3 gets a year budget of 1000.
            s.SaveBudgetValue(new[] { new BudgetValueEA2 { BudgeIndicatorID = "t37-b3", DeptID = "t37-d", BudgeYear = 2937, YearValue = "1000", IsValid = true } }, "Year");
            // The form has an indicator item and an amount item with IsSum 1, and its instance is
            // dated March in department t37-d.
            TestDatabase.Execute("REPLACE INTO FormTemplateItem (FormTemplateItemID, FormTemplateID, ItemName, IsSum) VALUES ('t37-ind', 't37-ft', '预算项', 0), ('t37-amt', 't37-ft', '金额', 1); " +
                "REPLACE INTO FormInstance (FormInstanceID, WFInstanceID, FormTemplateID, CreateDeptID, BisDate) VALUES ('t37-f', 't37-f', 't37-ft', 't37-d', '2937-03-01')");
            // One form row asks for 1500 against t37-b3, which is over its budget of 1000.
            var form = new[] { new JalriMex.FormObject_V2.FormData { FormInstanceID = "t37-f", RowNum = 1, FormTemplateItemID = "t37-ind", DataValue = "t37-b3" },
                new JalriMex.FormObject_V2.FormData { FormInstanceID = "t37-f", RowNum = 1, FormTemplateItemID = "t37-amt", DataValue = "1500" } };
            // With no control row for t37-b3, the check passes although 1500 exceeds 1000.
            Assert.True(s.CheckFormBudget(form).Single().IsChecked);

            Assert.True(s.UpdateBudgeControl(new[] { new BudgeControl { BudgeControlID = "t37-bc", OrgID = "t37-d", BudgeIndicatorID = "t37-b3", IsControl = true, IsValid = true, CtrlIntensity = "刚性" } }).success);
            // Found by indicator, user and company: the user's department t37-d, whose parent
            // t37-c comes back as POrgID.
            BudgeControl control = s.GetBudgeControl("t37-b3", "t37-u", "t37-c").Single();
            Assert.Equal(("T37财务部", "保险费", "t37-c", "刚性"), (control.OrgName, control.BudgeIndicatorName, control.POrgID, control.CtrlIntensity));
            // 1000 - 1500 = -500 is reported as BeyondBudge, and with control on the check fails.
            Assert.Equal((false, -500m), s.CheckFormBudget(form).Select(c => (c.IsChecked, c.BeyondBudge)).Single());
            control.IsControl = false;
            // Saving the control row with IsControl false lets the same form pass again.
            s.UpdateBudgeControl(new[] { control });
            Assert.True(s.CheckFormBudget(form).Single().IsChecked);
        }

        [Fact]
        public void BudgetOwnersAreSavedReadAndDeleted()
        {
            Assert.True(s.EditBudgeMainDuty(new BudgeMainDuty { BudgeDutyID = "t37-du", OrgID = "t37-c", BudgeIndicatorID = "t37-b2", DeptID = "t37-d", UserID = "t37-u" }));
            BudgeMainDuty owner = s.GetBudgeMainDutyList("t37-b2", "t37-u").Single();
            Assert.Equal(("办公费", "T37财务部", "t37-u"), (owner.BudgeIndicatorName, owner.DeptName, owner.UserID));
            // The owner row is only listed for the user it names.
            Assert.Empty(s.GetBudgeMainDutyList("t37-b2", "t37-nobody-else"));
            Assert.True(s.DelBudgeMainDuty("t37-du"));
            // After the delete the owner row is no longer listed for t37-u either.
            Assert.Empty(s.GetBudgeMainDutyList("t37-b2", "t37-u"));

            // The subjects themselves go through db/370's indicator procedures: a code used already is refused.
            var subject = new JalriMex.FormObject.BudgeIndicator { BudgeIndicatorID = "t37-b5", BudgeIndicatorCode = "T37B05", BudgeIndicatorName = "会议费", PBudgeIndicatorID = "t37-b0", IsValid = true };
            // SaveBudgetInfo and EditBudgetInfo take the indicator as serialized text, not as an
            // object.
            Assert.True(s.SaveBudgetInfo(JalriMex.BPM.DataAccess.Common.Utility.Serializer(subject)).success);
            subject.BudgeIndicatorName = "会务费";
            Assert.True(s.EditBudgetInfo(JalriMex.BPM.DataAccess.Common.Utility.Serializer(subject)).success);
            Assert.Equal("会务费", s.GetBudgeIndicatorProc("t37-b0", "t37-u", "0").Single(b => b.BudgeIndicatorID == "t37-b5").BudgeIndicatorName);
            subject.BudgeIndicatorID = "t37-b6";
            // Only the id changes, so the code T37B05 is already held by t37-b5 and the save is
            // refused.
            Assert.False(s.SaveBudgetInfo(JalriMex.BPM.DataAccess.Common.Utility.Serializer(subject)).success);
        }
    }
}
