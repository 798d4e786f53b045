/*
 * Drives the RENREVANService singleton against rows written straight into the database with
 * TestDatabase.Execute, so each test sets up exactly the workflow, form, organisation or
 * accounting data a read needs. It then checks the values and joined names that come back.
 * AddApplication is the shared builder for applications: per call it writes a workflow template,
 * an instance with the given status, a form instance and one form-data row per item name/value
 * pair, all keyed off the template code. Every write uses REPLACE INTO, so rerunning against the
 * same database overwrites rows instead of colliding on keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.ObjectManager;
using LORROVAN.Manager;
using LORROVAN.Model;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// RENREVANService.Instance against db/460_lorrovan_applications.sql: applications (approved workflow
    /// instances of the CCSQ, ZBHYSQ, ZDSQ and CGSQ templates with their forms), organisation and duty
    /// reads, accounts and assistant items.
    /// </summary>
    public class LorrovanApplicationTests
    {
        /// <summary>
        /// Used below as the parent of the top-level organisations, and as the user and department
        /// that create the voucher form.
        /// </summary>
        const string Root = "00000000-0000-0000-0000-000000000000";

        static RENREVANService Service
        {
            get { return RENREVANService.Instance; }
        }

        /// <summary>An application: its template of that code, the instance (status), its form and the form's main row values.</summary>
        static void AddApplication(string id, string code, int status, string deptId, string userId, params string[] itemValues)
        {
            // The workflow template id "lt-" + code also serves as the form template id (@p0
            // appears twice), so one id per kind links template, form instance and items. The bare
            // code is what the service uses to pick the kind, such as CCSQ or ZBHYSQ.
            TestDatabase.Execute("REPLACE INTO WFTemplate (WFTemplateID, WFTemplateCode, FormTemplateID) VALUES (@p0, @p1, @p0)", "lt-" + code, code);
            // The status is stored as given; the tests read 1 as approved and 0 as not. The start
            // time is fixed so that AskDate can be asserted exactly.
            TestDatabase.Execute("REPLACE INTO WFInstance (WFInstanceID, WFTemplateID, WFInstanceName, WFInstanceStatus, StartDeptID, StartUserID, StartDT) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, '2026-03-04 10:00:00')",
                id, "lt-" + code, "申请" + id, status, deptId, userId);
            // The form instance reuses the workflow instance's id, and its code "No." + id is what
            // the application reads return as DataValue.
            TestDatabase.Execute("REPLACE INTO FormInstance (FormInstanceID, WFInstanceID, FormTemplateID, FormInstanceCode) VALUES (@p0, @p0, @p1, @p2)", id, "lt-" + code, "No." + id);
            // itemValues alternates name and value, so it must hold an even count. For example
            // ("AskFee", "800") writes item lt-ZBHYSQ-AskFee with value "800" in row 0. ListOrder
            // takes the pair's index i, so it runs 0, 2, 4 and keeps the items in the given order.
            for (int i = 0; i < itemValues.Length; i += 2)
            {
                TestDatabase.Execute("REPLACE INTO FormTemplateItem (FormTemplateItemID, FormTemplateID, ItemName, ListOrder) VALUES (@p0, @p1, @p2, @p3)",
                    "lt-" + code + "-" + itemValues[i], "lt-" + code, itemValues[i], i);
                TestDatabase.Execute("REPLACE INTO FormData (FormDataID, FormInstanceID, FormTemplateItemID, RowNum, DataValue) VALUES (@p0, @p1, @p2, 0, @p3)",
                    id + "-" + itemValues[i], id, "lt-" + code + "-" + itemValues[i], itemValues[i + 1]);
            }
        }

        [Fact]
        public void ApplicationsAreTheApprovedInstancesOfTheirKind()
        {
            // Employee la-e in department la-d, reached through user la-u, which starts every
            // application below.
            TestDatabase.Execute("REPLACE INTO CYEmployee (EmployeeID, EmployeeName, OrgID) VALUES ('la-e', '周八', 'la-d')");
            TestDatabase.Execute("REPLACE INTO CYUser (UserID, UserName, EmployeeID) VALUES ('la-u', 'la-u', 'la-e')");
            // Sets up the cases the assertions separate. la-cc2 has status 0, la-hy2 is approved
            // but later closed, and la-cg1 starts in another department, la-x.
            AddApplication("la-cc1", "CCSQ", 1, "la-d", "la-u");
            AddApplication("la-cc2", "CCSQ", 0, "la-d", "la-u");
            AddApplication("la-hy1", "ZBHYSQ", 1, "la-d", "la-u", "MeetingName", "年会", "AskFee", "1200.50", "AcctNO", "6602");
            AddApplication("la-hy2", "ZBHYSQ", 1, "la-d", "la-u", "MeetingName", "总结会", "AskFee", "800");
            TestDatabase.Execute("UPDATE WFInstance SET IsClosed = 1 WHERE WFInstanceID = 'la-hy2'");
            AddApplication("la-zd1", "ZDSQ", 1, "la-d", "la-u", "Guest", "客户甲");
            AddApplication("la-cg1", "CGSQ", 1, "la-x", "la-u");

            // The travel requests are found through the employee; only the approved la-cc1 is
            // listed, and la-cc2 with status 0 is left out.
            Assert.Equal(new[] { "No.la-cc1" }, Service.GetTravelRequestCodeByEmployeeId("la-e").Select(r => r.DataValue));
            Assert.Equal("申请la-cc1", Service.GetTravelRequestCodeByEmployeeId("la-e").Single().WFInstanceName);
            // The closed la-hy2 is still listed here; the values are sorted because their order is
            // not asserted.
            Assert.Equal(new[] { "No.la-hy1", "No.la-hy2" }, Service.GetMeetingAskRequest("la-d").Select(r => r.DataValue).OrderBy(v => v));
            // This read takes no department, so la-cg1 from la-x appears. Contains is used because
            // rows written by other tests may also be present.
            Assert.Contains("No.la-cg1", Service.GetAbroadAskRequest().Select(r => r.DataValue));

            // GetZbhysqWF reads every such application in the database, so the test keeps only its
            // own bills, ordered by number.
            List<MeetingAsk> meetings = Service.GetZbhysqWF().Where(m => m.BillNumber.StartsWith("No.la-")).OrderBy(m => m.BillNumber).ToList();
            Assert.Equal(new[] { "年会", "总结会" }, meetings.Select(m => m.MeetingName));
            // The text "1200.50" of the AskFee item comes back as a decimal, and AcctNO as the raw
            // text.
            Assert.Equal(1200.50m, meetings[0].AskFee);
            Assert.Equal("6602", meetings[0].AcctNO);
            // Closed mirrors the IsClosed flag set on la-hy2 above.
            Assert.Equal(new[] { false, true }, meetings.Select(m => m.Closed));
            // AskMan is the name of the employee behind the starting user, and AskDate is only the
            // date part of the start time.
            Assert.Equal("周八", meetings[0].AskMan);
            Assert.Equal("2026-03-04", meetings[0].AskDate);

            // The open applications of the department by fee kind; a kind without a procedure gives null.
            DataTable rows = Service.GetApplyNumberInfo("la-d", ApplyType.会议费申请单号);
            // Only la-hy1 is returned: la-hy2 is closed and so not open. Its AskFee also comes
            // back as a decimal column.
            Assert.Equal(new[] { "No.la-hy1" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["DataValue"]));
            Assert.Equal(1200.50m, rows.Rows[0]["AskFee"]);
            Assert.Equal("No.la-zd1", Service.GetApplyNumberInfo("la-d", ApplyType.招待费申请单号).Rows[0]["DataValue"]);
            Assert.Null(Service.GetApplyNumberInfo("la-d", (ApplyType)7));

            // A reimbursement form takes the application's values for its items of the same names.
            AddApplication("la-bx1", "FYBX", 0, "la-d", "la-u", "MeetingName", "", "Money", "");
            // Values are copied only for item names both forms share. la-hy1 has MeetingName,
            // AskFee and AcctNO, so only MeetingName matches and one row results.
            DataTable mapped = Service.GetEntertainmentFormInfo("la-bx1", "la-hy1");
            Assert.Equal("年会", mapped.Rows.Cast<DataRow>().Single(r => (string)r["ItemName"] == "MeetingName")["DataValue"]);
            Assert.Equal(1, mapped.Rows.Count);
        }

        [Fact]
        public void CostStandardsAreReadByCountryAndCostType()
        {
            // Three standards: a hotel and a meal standard for lc-jp, and a hotel standard for
            // lc-us.
            TestDatabase.Execute("REPLACE INTO CostStandard (CostStandardID, CountryID, CostTypeID, CurrencyID, CurrencyName, CostStandard) VALUES " +
                "('lc-1', 'lc-jp', 'lc-hotel', 'JPY', '日元', 15000), ('lc-2', 'lc-jp', 'lc-meal', 'JPY', '日元', 5000), ('lc-3', 'lc-us', 'lc-hotel', 'USD', '美元', 200)");

            CostStandardEntity standard = Service.GetCostStandard("lc-jp", "lc-hotel").Single();
            Assert.Equal("日元", standard.CurrencyName);
            Assert.Equal(15000m, standard.CostStandard);
            // An empty cost type applies no filter, so both lc-jp standards come back.
            Assert.Equal(2, Service.GetCostStandard("lc-jp", "").Count());
            // An unknown country gives an empty sequence, not null.
            Assert.Empty(Service.GetCostStandard("lc-fr", "lc-hotel"));
        }

        [Fact]
        public void DutyHoldersAndFullNamesAreReadWithinTheLegalOrganisation()
        {
            // Two top-level companies under Root, with department lo-ad under lo-a. lo-ad's
            // LevelCode begins with lo-a's.
            TestDatabase.Execute("REPLACE INTO CYOrg (OrgID, OrgName, OrgSort, POrgID, LevelCode, `Level`) VALUES " +
                "('lo-a', '甲公司', 0, @p0, '0001lo01', 1), ('lo-ad', '财务部', 1, 'lo-a', '0001lo010001', 2), ('lo-b', '乙公司', 0, @p0, '0001lo02', 1)", Root);
            TestDatabase.Execute("REPLACE INTO CYEmployee (EmployeeID, EmployeeName, OrgID, PhoneCode) VALUES ('lo-e1', '吴九', 'lo-ad', '123'), ('lo-e2', '郑十', 'lo-b', '456')");
            TestDatabase.Execute("REPLACE INTO CYUser (UserID, UserName, EmployeeID) VALUES ('lo-u1', 'lo-u1', 'lo-e1'), ('lo-u2', 'lo-u2', 'lo-e2')");
            // The duty is defined on lo-a but held by lo-u1 in lo-ad and by lo-u2 in lo-b.
            TestDatabase.Execute("REPLACE INTO CYDuty (DutyID, DutyCode, DutyName, OrgID) VALUES ('lo-p', 'lo-p', 'lo出纳', 'lo-a')");
            TestDatabase.Execute("REPLACE INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID) VALUES ('lo-ud1', 'lo-u1', 'lo-ad', 'lo-p'), ('lo-ud2', 'lo-u2', 'lo-b', 'lo-p')");

            // Looked up by duty name, not code. OrgName is the holder's department from
            // CYUserDuty, lo-ad, not the duty's own organisation.
            DutyUserRelation holder = Service.GetDutyUserRelation("lo出纳", "lo-u1").Single();
            Assert.Equal("吴九", holder.EmployeeName);
            Assert.Equal("财务部", holder.OrgName);
            Assert.Equal("123", holder.PhoneCode);
            // An empty user id lists every holder of the duty: both users.
            Assert.Equal(2, Service.GetDutyUserRelation("lo出纳", "").Count());

            // The full name joins the names down the organisation path, "甲公司" followed by "财务部".
            // An unknown id gives an empty string, not null.
            Assert.Equal("甲公司财务部", Service.GetOrgFileName_Att("lo-ad"));
            Assert.Equal("", Service.GetOrgFileName_Att("lo-nothing"));
            // The organisation kind is passed as its int value; only lo-ad, under lo-a, is
            // returned for lo-u1.
            Assert.Equal(new[] { "lo-ad" }, Service.GetDepartByLegalOrgIdAndUserId("lo-a", "lo-u1", (int)OrgNature.职能部门).Select(o => o.OrgID));
            // Duties are found through the employee's user and that user's duty rows.
            Assert.Equal(new[] { "lo出纳" }, Service.GetEmployeeDuties("lo-e1").Select(d => d.DutyName));
        }

        [Fact]
        public void AccountsAndAssistantItemsAreReadAndAssistantItemsSet()
        {
            // lv-3 shares number 1001 with lv-1 but belongs to another fiscal year.
            TestDatabase.Execute("REPLACE INTO AccountTitle (AcctID, OrgnID, FiscalYear, AcctNO, AcctName, AcctFullName, PID, IsLowest) VALUES " +
                "('lv-1', 'lv-acc', 2026, '1001', '库存现金', '库存现金', NULL, 1), ('lv-2', 'lv-acc', 2026, '1002', '银行存款', '银行存款', NULL, 1), ('lv-3', 'lv-acc', 2025, '1001', '现金', '现金', NULL, 1)");
            // Maps lv-org to the accounting organisation lv-acc, so a lookup by lv-org finds
            // lv-acc's accounts.
            TestDatabase.Execute("REPLACE INTO OrgAccOrgMap (OrgID, AccOrgID) VALUES ('lv-org', 'lv-acc')");
            // A comma-separated list of numbers: 9999 matches nothing and lv-3 is from another
            // year, leaving a single account. AcctCodeName is the number, a space and the name.
            Acct acct = Service.GetOrgAcct("1001,9999", 2026, "lv-org").Single();
            Assert.Equal("库存现金", acct.AcctName);
            Assert.Equal("1001 库存现金", acct.AcctCodeName);
            // An empty number list returns every account of the year, 1001 and 1002, and lv-acc
            // can also be passed directly.
            Assert.Equal(2, Service.GetOrgAcct("", 2026, "lv-acc").Count());

            TestDatabase.Execute("REPLACE INTO FinancialAccount (FinancialAccountID, FinancialAccountNO, FinancialAccountName, PID, IsLowest, FiscalYear, OrgID) VALUES " +
                "('lf-1', '6602', '管理费用', NULL, 0, 2026, 'lv-org'), ('lf-2', '660201', '办公费', 'lf-1', 1, 2026, 'lv-org')");
            // The last argument selects the parent: under lf-1 only lf-2 is returned, while an
            // empty parent gives the top-level lf-1, which is not lowest.
            Assert.Equal(new[] { "lf-2" }, Service.AcctTreeGet("2026", "", "lv-org", "lf-1").Select(a => a.FinancialAccountID));
            Assert.False(Service.AcctTreeGet("2026", "", "lv-org", "").Single().IsLowest);

            TestDatabase.Execute("REPLACE INTO AsstSort (AsstSortID, AsstSortNO, AsstSortName, AsstSortListOrder, FiscalYear, OrgID) VALUES " +
                "('ls-dept', 'ls01', '部门', 1, 2026, 'lv-org'), ('ls-proj', 'ls02', '项目', 2, 2026, 'lv-org')");
            TestDatabase.Execute("REPLACE INTO AsstItem (AsstItemID, AsstSortID, AsstItemNO, AsstItemName, PID, FiscalYear, OrgID) VALUES " +
                "('li-1', 'ls-dept', '01', '办公室', NULL, 2026, 'lv-org'), ('li-2', 'ls-proj', 'P1', '一号项目', NULL, 2026, 'lv-org')");
            // Filtered by sort number ls01, which is ls-dept, so its single item li-1 is the first
            // row.
            Assert.Equal("办公室", Service.GetGSAssItem(2026, "lv-org", "", "ls01").Rows[0]["AsstItemName"]);

            // One setting ties budget item lb-travel to sort ls-dept and item li-1 for the "Group"
            // source.
            Assert.True(Service.AssistSetUpdate(new[] { new GroupAndUserAssistSet
            {
                AssistSetID = "la-s1", DataFrom = "Group", BudgeItemID = "lb-travel", BudgeItemName = "差旅费", AsstSortID = "ls-dept", AsstItemID = "li-1",
                FiscalYear = 2026, OrgID = "lv-org"
            } }));
            // The item and sort names are joined from AsstItem and AsstSort.
            GroupAndUserAssistSet set = Service.AssistSetGet("lb-travel", "lv-org", 2026).Single();
            Assert.Equal("办公室", set.AsstItemName);
            Assert.Equal("部门", set.AsstSortName);
            // Every sort of the year and organisation comes back: with the stored item where a
            // setting exists and a null item otherwise, as for ls-proj.
            List<GroupAndUserAssistSet> sorts = Service.AsstItemGet("Group", 2026, "lb-travel", "lv-org").ToList();
            Assert.Equal(new[] { "ls-dept", "ls-proj" }, sorts.Select(s => s.AsstSortID));
            Assert.Equal(new[] { "li-1", null }, sorts.Select(s => s.AsstItemID));

            // A setting sent back without an item is removed.
            set.AsstItemID = null;
            Assert.True(Service.AssistSetUpdate(new[] { set }));
            // The cleared setting no longer exists for lb-travel.
            Assert.Empty(Service.AssistSetGet("lb-travel", "lv-org", 2026));
        }

        [Fact]
        public void FormTemporaryVoucherIsMadeForTheUserAndDateMergedOrNot()
        {
            // A form with two amount rows; its voucher template: Money from the form, fixed debit and credit accounts.
            TestDatabase.Execute("REPLACE INTO FormTemplateItem (FormTemplateItemID, FormTemplateID, ItemName) VALUES ('lvch-m', 'lvch-t', 'Money'), ('lvch-s', 'lvch-t', 'Summary')");
            // Root stands as both the creating department and the creating user of the form
            // instance.
            TestDatabase.Execute("REPLACE INTO FormInstance (FormInstanceID, FormTemplateID, CreateDeptID, CreateUserID) VALUES ('lvch-f', 'lvch-t', @p0, @p0)", Root);
            // Two Money rows, 10 in row 1 and 15 in row 2, plus a Summary in row 0.
            TestDatabase.Execute("REPLACE INTO FormData (FormDataID, FormInstanceID, FormTemplateItemID, RowNum, DataValue) VALUES " +
                "('lvch-d1', 'lvch-f', 'lvch-m', 1, '10'), ('lvch-d2', 'lvch-f', 'lvch-m', 2, '15'), ('lvch-d3', 'lvch-f', 'lvch-s', 0, '差旅')");
            // Money takes its amount from the form item through FormTemplateItemID, while the
            // debit and credit accounts are fixed values in DataValue with no item.
            TestDatabase.Execute("REPLACE INTO FormTemplateVch (FormTemplateVchID, FormTemplateID, FormTemplateItemID, VchDataItemCode, DataValue) VALUES " +
                "('lvch-v1', 'lvch-t', 'lvch-m', 'Money', NULL), ('lvch-v2', 'lvch-t', NULL, 'DebitAcct', '6602'), ('lvch-v3', 'lvch-t', NULL, 'CreditAcct', '1001')");

            // Not merged: each Money row becomes its own debit entry, giving 10 and 15.
            Assert.True(Service.CreateFormTmpVch("lvch-f", false, Root, new DateTime(2026, 5, 6)));
            // Single() also checks that exactly one voucher exists for the form.
            Certificates vch = Service.GetVchListByFormInstanceID("lvch-f").Single();
            Assert.Equal(new DateTime(2026, 5, 6), vch.VchDate);
            Assert.Equal("系统管理员", vch.Preparer);
            Assert.Equal(Root, vch.PreparerID);
            Assert.Equal(new[] { 10m, 15m }, Entries(vch.VchID).Where(j => j.Direction == "D").Select(j => j.ODMoney));

            // Merged, the entries of one account and direction become one; the earlier temporary voucher is replaced.
            Assert.True(Service.CreateFormTmpVch("lvch-f", true, Root, new DateTime(2026, 5, 7)));
            vch = Service.GetVchListByFormInstanceID("lvch-f").Single();
            // 10 + 15 = 25.00 on each side. Adding ODMoney and OCMoney shows an entry's amount
            // whichever side it is posted on, because the test expects the other side to be 0.
            Assert.Equal(new[] { "D 6602 25.00", "C 1001 25.00" }, Entries(vch.VchID).Select(j => j.Direction + " " + j.FinancialAccountNO + " " + (j.ODMoney + j.OCMoney)));

            // A form instance that does not exist is refused (the service throws with the procedure's message).
            Assert.Throws<Exception>(() => Service.CreateFormTmpVch("lvch-nothing", false, Root, DateTime.Today));
        }

        /// <summary>
        /// Reads a voucher's entries through BPMObjectManager and materialises them into a list.
        /// </summary>
        static List<BPMObject.Journalizing> Entries(string vchId)
        {
            return BPMObjectManager.ManagerInstance().GetCertificateJournalizingList(vchId).ToList();
        }
    }
}
