/*
 * Tests the accounting calls of BPMManager.Manager against a database that the test itself seeds
 * through TestDatabase.Execute. Each row the tests write has an id starting with "t32-", and most
 * inserts use REPLACE INTO, so a rerun overwrites the rows instead of adding to them. The voucher
 * test follows one form through a fixed order: map template items, make the certificate, edit its
 * entries, number it, then read the balance. Each later step relies on the rows the earlier steps
 * left. Refused calls are expected to surface as FaultException<CYSqlFault>, and xUnit shares one
 * ServerHostFixture across the three tests.
 */
using System;
using System.Linq;
using System.ServiceModel;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.ObjectManager;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.DraviTec;
using JalriMex.Service.Utility;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>Vouchers and accounting setup (db/380_bpm_accounting.sql) through 015's BPMManager → BPMService → 009.</summary>
    public class AccountingTests : IClassFixture<ServerHostFixture>
    {
        /// <summary>A form of the test's own: the summary in its main row, an amount in each detail row.</summary>
        static void Form(string id, string template, params string[] amounts)
        {
            // The form instance id is passed as @p0 and reused as its WFInstanceID and its
            // WFTaskInstanceID, so later calls can reach the same rows through any of the three.
            TestDatabase.Execute("REPLACE INTO FormTemplateItem (FormTemplateItemID, FormTemplateID, ItemName) VALUES ('t32-item-sum', @p0, '事由'), ('t32-item-amt', @p0, '金额')", template);
            TestDatabase.Execute("REPLACE INTO FormInstance (FormInstanceID, WFInstanceID, FormTemplateID, CreateDeptID, CreateUserID, BisDate) VALUES (@p0, @p0, @p1, 't32-dept', 't32-u1', '2031-03-01')", id, template);
            TestDatabase.Execute("REPLACE INTO WFTaskInstance (WFTaskInstanceID, WFInstanceID, WFTaskTemplateID) VALUES (@p0, @p0, 't32-tt1')", id);
            // FormData rows get a fresh UUID() id, so REPLACE could not overwrite them; deleting
            // the form's rows first keeps reruns from piling them up. Row 0 holds the summary, and
            // the detail rows follow from 1.
            TestDatabase.Execute("DELETE FROM FormData WHERE FormInstanceID = @p0; INSERT INTO FormData (FormDataID, FormInstanceID, RowNum, FormTemplateItemID, DataValue) VALUES (UUID(), @p0, 0, 't32-item-sum', '借备用金')", id);
            // Each amount becomes detail row i + 1: amounts "300" and "200" give rows 1 and 2 of
            // item t32-item-amt.
            for (int i = 0; i < amounts.Length; i++)
            {
                TestDatabase.Execute("INSERT INTO FormData (FormDataID, FormInstanceID, RowNum, FormTemplateItemID, DataValue) VALUES (UUID(), @p0, @p1, 't32-item-amt', @p2)", id, i + 1, amounts[i]);
            }
        }

        static FormTemplateVchWrapper Item(string template, string code, string item, string value)
        {
            // A mapping either points at a form item through FormTemplateItemID or fixes a value
            // through DataValue; the item name repeats the code.
            return new FormTemplateVchWrapper(new FormTemplateVch { FormTemplateID = template, WFTaskTemplateID = "t32-tt1", VchDataItemCode = code, VchDataItemName = code, FormTemplateItemID = item, DataValue = value });
        }

        [Fact]
        public void VoucherIsMadeFromAFormNumberedAndPrinted()
        {
            TestDatabase.Execute("REPLACE INTO AccountTitle (AcctID, OrgnID, FiscalYear, AcctNO, AcctFullName) VALUES ('t32-a1221', NULL, 2031, '1221', '其他应收款'), ('t32-a1002', NULL, 2031, '1002', '银行存款')");
            Form("t32-f1", "t32-ft1", "300", "200");
            // DebitAcct is given as the account number "1221" and CreditAcct as the AcctID
            // "t32-a1002"; the entry check below shows that both end up as codes 1221 and 1002.
            Assert.True(BPMManager.Manager.AddFormTemplateVch(new[] { Item("t32-ft1", "Summary", "t32-item-sum", null), Item("t32-ft1", "DebitAcct", null, "1221"), Item("t32-ft1", "CreditAcct", null, "t32-a1002"), Item("t32-ft1", "Money", "t32-item-amt", null) }));
            Assert.Throws<FaultException<CYSqlFault>>(() => BPMManager.Manager.AddFormTemplateVch(new[] { Item("t32-ft1", "Nothing", null, "1") }));
            // Four mappings were saved, so a count of 4 also shows that the refused "Nothing"
            // mapping added none.
            Assert.Equal(4, BPMManager.Manager.GetFormTemplateVchList("t32-ft1", "t32-tt1").Count());
            // The Money item reads the first detail row, so its value is "300", not "200".
            Assert.Equal("300", BPMManager.Manager.GetCertificateItems("t32-f1", "t32-ft1", "t32-tt1").Single(i => i.OriginalFormTemplateVch.VchDataItemCode == "Money").OriginalFormTemplateVch.DataValue);

            // One debit and one credit entry per row with an amount, balanced; the voucher has no number yet.
            Assert.True(BPMManager.Manager.CreateCertificate("t32-f1", "t32-f1", "张三"));
            Certificate vch = BPMManager.Manager.PreviewCertificate("t32-f1").Single().OriginalCertificate;
            Assert.Null(vch.VchNO);
            Assert.Equal("借备用金", vch.CSummary);
            var entries = BPMManager.Manager.GetCertificateJournalizingList(vch.VchID).Select(j => j.OriginalJournalizing).ToList();
            // Two detail rows with amounts 300 and 200 give four entries, each row's debit
            // followed by its credit: 1221, 1002, 1221, 1002.
            Assert.Equal(new[] { "1221", "1002", "1221", "1002" }, entries.Select(j => j.AcctCodes));
            // Credit entries carry 0 as ODMoney, so the debit totals 300 + 200 = 500, which the
            // next line requires OCMoney to match.
            Assert.Equal(new[] { 300m, 0m, 200m, 0m }, entries.Select(j => j.ODMoney));
            Assert.Equal(entries.Sum(j => j.ODMoney), entries.Sum(j => j.OCMoney));
            Assert.Equal(4, BPMManager.Manager.GetJournalizingList("t32-f1", "t32-tt1").Count());

            entries[0].Summary = "借差旅备用金";
            Assert.True(BPMManager.Manager.UpdateJournalizing_(entries[0]));
            Assert.Equal("借差旅备用金", BPMManager.Manager.GetCertificateJournalizingList(vch.VchID).First().OriginalJournalizing.Summary);
            // The first entry's asset row names t32-u1, the CreateUserID that Form wrote for the
            // form.
            var asst = BPMManager.Manager.GetAssetEntryByVchEntryID(entries[0].VchEntryID).Rows[0];
            Assert.Equal("t32-u1", asst["AsstItemID"]);
            Assert.True(BPMManager.Manager.SaveAsst((string)asst["AsstEntryID"], "ProjectID", "t32-prj"));
            Assert.Equal("t32-prj", BPMManager.Manager.GetAssetEntryByVchEntryID(entries[0].VchEntryID).Rows[0]["ProjectID"]);
            // Writing the VchEntryID column through SaveAsst is refused, while ProjectID above is
            // accepted.
            Assert.Throws<FaultException<CYSqlFault>>(() => BPMManager.Manager.SaveAsst((string)asst["AsstEntryID"], "VchEntryID", "x"));

            // Numbered once; then neither renumbered nor made again.
            Assert.True(BPMManager.Manager.CreateVoucher(vch.VchID));
            // The first numbered voucher gets VchNO 1.
            Assert.Equal(1, BPMManager.Manager.PreviewCertificate("t32-f1").Single().OriginalCertificate.VchNO);
            Assert.Throws<FaultException<CYSqlFault>>(() => BPMManager.Manager.CreateVoucher(vch.VchID));
            Assert.Throws<FaultException<CYSqlFault>>(() => BPMManager.Manager.CreateCertificate("t32-f1", "t32-f1", "张三"));
            Assert.Equal(vch.VchID, BPMManager.Manager.GetPrintCertificate("t32-f1", "t32-f1").Single().VchID);
            Assert.Equal(4, BPMManager.Manager.GetPrintJournalizing("t32-f1", "t32-tt1").Count());
            // The number set through BPMManager can also be read through the RENREVANService
            // instance.
            Assert.Equal(1, LORROVAN.Manager.RENREVANService.Instance.GetVchListByFormInstanceID("t32-f1").Single().VchNO);
            // The numbered entries on the imprest account are what the employee still holds.
            Assert.Equal(500m, BPMManager.Manager.GetDepositBalance("t32-dept", "t32-u1").Data);

            // Debit and credit of another template that do not balance.
            Form("t32-f2", "t32-ft2", "300");
            // DebitMoney takes 300 from the form's only detail row while CreditMoney is fixed at
            // 100, so the voucher cannot balance.
            BPMManager.Manager.AddFormTemplateVch(new[] { Item("t32-ft2", "DebitAcct", null, "1221"), Item("t32-ft2", "CreditAcct", null, "1002"), Item("t32-ft2", "DebitMoney", "t32-item-amt", null), Item("t32-ft2", "CreditMoney", null, "100") });
            Assert.Throws<FaultException<CYSqlFault>>(() => BPMManager.Manager.CreateCertificate("t32-f2", "t32-f2", "张三"));
            // The refused CreateCertificate leaves no certificate behind for t32-f2.
            Assert.Empty(BPMManager.Manager.PreviewCertificate("t32-f2"));
        }

        [Fact]
        public void BillNumbersAreNeverTheSameTwice()
        {
            // Both calls use the same argument, so the second number must differ from the first by
            // the call alone.
            string first = BPMManager.Manager.GetBillNumber("t32-none"), second = BPMManager.Manager.GetBillNumber("t32-none");
            Assert.StartsWith("BILL" + DateTime.Now.ToString("yyyyMM"), first);
            Assert.NotEqual(first, second);
        }

        [Fact]
        public void AccountingOrganisationsSettlementModesAndAccounts()
        {
            TestDatabase.Execute("REPLACE INTO AccOrg (AccOrgID, AccOrgCode, AccOrgName) VALUES ('t32-acc1', 'T32A', '核算一部')");
            TestDatabase.Execute("REPLACE INTO CYOrg (OrgID, OrgCode, OrgName, POrgID, LevelCode) VALUES ('t32-org1', 'T32O', '三二部', 't32-porg', 't32-0001')");
            TestDatabase.Execute("REPLACE INTO SettlementModeItem (DictItemID, DictItemCode, DictItemName) VALUES ('t32-sm1', 'T32S', '现金')");
            // t32-a1001 has PID t32-a1, so it is the child of account 1 in the same accounting org
            // and fiscal year.
            TestDatabase.Execute("REPLACE INTO AccountTitle (AcctID, OrgnID, FiscalYear, AcctNO, AcctFullName, PID) VALUES ('t32-a1001', 't32-acc1', 2031, '1001', '库存现金', 't32-a1'), ('t32-a1', 't32-acc1', 2031, '1', '资产', NULL)");

            // The search text "核算一" is only part of the org's name, and AccOrgCodeName joins the
            // code and the name with a space.
            Assert.Equal("T32A 核算一部", BPMManager.Manager.GetAccOrg(null, "核算一").Select(w => w.OriginalAccOrg).Single(a => a.AccOrgID == "t32-acc1").AccOrgCodeName);
            Assert.True(BPMManager.Manager.SaveOrgAndAccOrgMap(new AccOrg { OrgID = "t32-org1", AccOrgID = "t32-acc1", FiscalYear = "2031" }));
            Assert.Throws<FaultException<CYSqlFault>>(() => BPMManager.Manager.SaveOrgAndAccOrgMap(new AccOrg { OrgID = "t32-org1", AccOrgID = "t32-none" }));
            // t32-org1's parent is t32-porg; looking up the parent gives one row that carries the
            // accounting org mapped to t32-org1.
            Assert.Equal("核算一部", BPMManager.Manager.GetAccOrgByOrgId("t32-porg").Single().OriginalAccOrg.AccOrgName);
            Assert.Equal("t32-org1", BPMManager.Manager.GetMappedAccOrg().Single(a => a.AccOrgID == "t32-acc1").OrgID);
            Assert.True(BPMManager.Manager.DeleteAccOrgMap("t32-org1"));
            // After the mapping is deleted, the same lookup still gives one row, now with a null
            // AccOrgID.
            Assert.Null(BPMManager.Manager.GetAccOrgByOrgId("t32-porg").Single().OriginalAccOrg.AccOrgID);

            Assert.Equal("现金", BPMManager.Manager.GetSettlementItem().Single(s => s.DictItemID == "t32-sm1").DictItemName);
            var set = new SettlementModeSet { SettlementModeID = "t32-sm1", OrgID = "t32-org1", FiscalYear = 2031, FinancialAccountID = "t32-a1001" };
            Assert.True(BPMManager.Manager.SaveSettlementMode(new[] { set }));
            // Saving the same set twice succeeds, and the Single below shows that the second save
            // added no second row.
            Assert.True(BPMManager.Manager.SaveSettlementMode(new[] { set }));
            var saved = BPMManager.Manager.GetMappedSettlementModeSet("t32-org1", 2031).Single();
            Assert.Equal(new[] { "T32S", "现金", "1001", "库存现金" }, new[] { saved.SettlementModeNO, saved.SettlementModeName, saved.FinancialAccountNO, saved.FinancialAccountName });
            Assert.Throws<FaultException<CYSqlFault>>(() => BPMManager.Manager.SaveSettlementMode(new[] { new SettlementModeSet { SettlementModeID = "t32-none", OrgID = "t32-org1" } }));
            Assert.True(BPMManager.Manager.DeleteMappedSettlementMode(saved.SettlementModeSetID));
            Assert.Empty(BPMManager.Manager.GetMappedSettlementModeSet("t32-org1", 2031));

            var title = BPMManager.Manager.GetAccountTitle("t32-a1", 2031, "t32-acc1").Single();
            // Asking for t32-a1 gives only its child 1001, not t32-a1 itself, and OrgnName comes
            // from the AccOrg row seeded above.
            Assert.Equal(new[] { "1001", "库存现金", "核算一部" }, new[] { title.AcctNO, title.AcctFullName, title.OrgnName });
        }
    }
}
