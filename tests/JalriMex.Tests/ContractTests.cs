/*
 * Drives contracts, their items and payments through ContractManager, and the number sequences
 * through BPMManager, against the shared server fixture. The static constructor loads
 * ContractTests.sql once. Paid reads back paid amounts through RENREVANService's GetDictItemProc,
 * so payment effects are checked apart from the contract API. Contracts use ids prefixed ct-, and
 * item ids are built from the contract id, which later payments rely on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using JalriMex.BPMObject;
using JalriMex.DraviTec;
using JalriMex.RennoVel;
using JalriMex.Service.Utility;
using LORROVAN.Manager;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// Contracts, their items and payments through 015's ContractManager → BPMService → 009's
    /// ContractManagement, and the number sequences through BPMManager (db/390_bpm_contracts.sql).
    /// </summary>
    public class ContractTests : IClassFixture<ServerHostFixture>
    {
        /// <summary>
        /// Runs once, before the class's first test, so every test sees the SQL file already
        /// loaded.
        /// </summary>
        static ContractTests()
        {
            TestDatabase.ExecuteFile("ContractTests.sql");
        }

        /// <summary>
        /// Each item id is the contract id, a dash and the item name (ct-m1 with "a" gives
        /// ct-m1-a), with price 10 × quantity 2 = amount 20.
        /// </summary>
        static Contract Contract(string id, string code, params string[] items)
        {
            return new Contract
            {
                ContractID = id, ContractCode = code, ContractName = "办公楼维修", ContractAmount = 1000.50m, InputMode = true, WFInstanceID = id + "-wf",
                ContractItems = items.Select(i => new ContractItem { ContractItemID = id + "-" + i, ContractItemName = i, ContractItemPrice = 10m, ContractItemQty = 2m, ContractItemAmount = 20m }).ToList()
            };
        }

        /// <summary>What has been paid on the contract, then on each of its items by name (column PaidAmount), or whether they are paid (PaymentStatus).</summary>
        static decimal[] Paid(string contractId, string column = "PaidAmount")
        {
            // One row per result, read in order: the contract first, then its items.
            DataTable t = RENREVANService.Instance.GetDictItemProc("TestContractPaid", new Dictionary<string, object> { { "p_ContractID", contractId } });
            // Convert.ToDecimal lets the same helper read PaidAmount and PaymentStatus alike.
            return t.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r[column])).ToArray();
        }

        [Fact]
        public void ContractsAreAddedReadUpdatedReleasedAndDeleted()
        {
            // A contract with two items is expected to give 3.
            Assert.Equal(3, ContractManager.Manager.AddContract(Contract("ct-c1", "CT-001", "砂浆", "钢筋")));
            var read = ContractManager.Manager.GetContractByID("ct-c1");
            Assert.Equal("办公楼维修", read.ContractName);
            Assert.Equal(1000.50m, read.ContractAmount);
            // A status of -1 does not filter: the paged test below gets all three contracts with
            // it, and only the released one with 1.
            Assert.Equal("ct-c1", ContractManager.Manager.GetContractByCode("CT-001", -1).ContractID);
            Assert.Equal("ct-c1", ContractManager.Manager.GetContractByWFInstanceID("ct-c1-wf").Single().OriginalContract.ContractID);
            Assert.True(ContractManager.Manager.ExistCode("CT-001"));
            Assert.False(ContractManager.Manager.ExistCode("CT-none"));
            // A code already used.
            Assert.Throws<FaultException<CYSqlFault>>(() => ContractManager.Manager.AddContract(Contract("ct-c2", "CT-001")));

            // The update sends a new item list: 砂浆 drops out and 水泥 comes in, leaving two items.
            var changed = Contract("ct-c1", "CT-001", "钢筋", "水泥");
            changed.ContractName = "办公楼加固";
            Assert.True(ContractManager.Manager.UpdateContract(changed) > 0);
            Assert.Equal("办公楼加固", ContractManager.Manager.GetContractByID("ct-c1").ContractName);
            int total;
            var items = ContractManager.Manager.GetContractItemByContractID("ct-c1", 10, 0, "ASC", "ContractItemName", out total).ToList();
            Assert.Equal(2, total);
            // Ascending order by ContractItemName puts 水泥 before 钢筋 under the database's ordering.
            Assert.Equal(new[] { "水泥", "钢筋" }, items.Select(i => i.ContractItemName));

            Assert.Equal(1, ContractManager.Manager.AddContractItem(new ContractItem { ContractItemID = "ct-c1-沙", ContractID = "ct-c1", ContractItemName = "沙", ContractItemAmount = 5m }));
            Assert.Equal(1, ContractManager.Manager.UpdateContractItem(new ContractItem { ContractItemID = "ct-c1-沙", ContractID = "ct-c1", ContractItemName = "细沙", ContractItemAmount = 6m }));
            Assert.Equal(1, ContractManager.Manager.DeleteContractItem("ct-c1-水泥"));
            items = ContractManager.Manager.GetContractItemByContractID("ct-c1", 10, 0, "DESC", "ContractItemAmount", out total).ToList();
            // After adding 沙 (5), renaming it to 细沙 (6) and deleting 水泥, descending by amount
            // gives 钢筋 (20) then 细沙 (6).
            Assert.Equal(new[] { "钢筋", "细沙" }, items.Select(i => i.ContractItemName));
            Assert.Equal(6m, items[1].ContractItemAmount);

            // In force once released.
            Assert.Null(ContractManager.Manager.GetContractByContractCode("CT-001"));
            // Until release, lookup by contract code returns null. Ids are split on ';', and the
            // unknown id is skipped, so only 1 contract is released.
            Assert.Equal(1, ContractManager.Manager.ReleaseContract("ct-c1;ct-none"));
            Assert.Equal(1, ContractManager.Manager.GetContractByContractCode("CT-001").ContractStatus);

            Assert.True(ContractManager.Manager.DeleteContract("ct-c1") > 0);
            Assert.Null(ContractManager.Manager.GetContractByID("ct-c1"));
            // Deleting the contract also leaves no items under its id.
            Assert.Equal(0, ContractManager.Manager.GetContractItemByContractID("ct-c1", 10, 0, "ASC", null, out total).Count());
        }

        [Fact]
        public void PagedReadsSetTheirTotals()
        {
            foreach (string n in new[] { "1", "2", "3" })
            {
                ContractManager.Manager.AddContract(Contract("ct-p" + n, "CT-P" + n));
            }
            // Only t31-p2's counterpart, ct-p2, is released; the status filter below relies on
            // that.
            ContractManager.Manager.ReleaseContract("ct-p2");

            int total;
            var page = ContractManager.Manager.GetContractsByCode("CT-P", -1, 2, 0, "DESC", "ContractCode", out total).ToList();
            // total counts every matching contract (3), not just the two on the page.
            Assert.Equal(3, total);
            Assert.Equal(new[] { "CT-P3", "CT-P2" }, page.Select(c => c.ContractCode));
            // Offset 2 with page size 2 leaves the last contract alone.
            Assert.Equal("CT-P1", ContractManager.Manager.GetContractsByCode("CT-P", -1, 2, 2, "DESC", "ContractCode", out total).Single().ContractCode);
            Assert.Equal("CT-P2", ContractManager.Manager.GetContractsByCode("CT-P", 1, 10, 0, "ASC", "ContractCode", out total).Single().ContractCode);
            Assert.Equal(1, total);

            // An order field that is no column orders by the creation time.
            var all = ContractManager.Manager.GetPageContracts(100, 0, "ASC", "1; DROP TABLE Contract", out total).ToList();
            // The odd order field does not make the read fail. Other tests' contracts may be
            // present, hence at least 3, and with page size 100 every counted contract is
            // returned.
            Assert.True(total >= 3);
            Assert.Equal(total, all.Count);
        }

        [Fact]
        public void PaymentsAddToWhatHasBeenPaidOnTheContractAndItsItems()
        {
            ContractManager.Manager.AddContract(Contract("ct-m1", "CT-M1", "a", "b"));
            var first = new ContractPayment { ContractPaymentID = "ct-pay1", ContractID = "ct-m1", ContractPaymentCode = "FK-1", Operator = "李四", PaymentDt = new DateTime(2026, 5, 6) };
            first.Items.Add(new ContractPaymentItem { ContractPaymentItemID = "ct-pi1", ContractItemID = "ct-m1-a", PayableAmount = 100m, DebitTax = 6m });
            first.Items.Add(new ContractPaymentItem { ContractPaymentItemID = "ct-pi2", ContractItemID = "ct-m1-b", PayableAmount = 50m });
            Assert.True(ContractManager.Manager.AddPayment(first) > 0);
            var second = new ContractPayment { ContractPaymentID = "ct-pay2", ContractID = "ct-m1", WFInstanceID = "ct-m1-paywf" };
            second.Items.Add(new ContractPaymentItem { ContractPaymentItemID = "ct-pi3", ContractItemID = "ct-m1-a", PayableAmount = 30m });
            Assert.True(ContractManager.Manager.ContractPayment(second) > 0);
            // Contract 100 + 50 + 30 = 180; item a 100 + 30 = 130; item b 50. The order is the
            // contract, then items a and b.
            Assert.Equal(new[] { 180m, 130m, 50m }, Paid("ct-m1"));

            var payments = ContractManager.Manager.GetContractPayMents("ct-m1").ToList();
            Assert.Equal(new[] { "ct-pay1", "ct-pay2" }, payments.Select(p => p.ContractPaymentID).OrderBy(s => s));
            // The second payment set no code; one is expected to be filled in.
            Assert.NotEmpty(payments.Single(p => p.ContractPaymentID == "ct-pay2").ContractPaymentCode);
            var items = ContractManager.Manager.GetContractPayMentItems("ct-pay1").ToList();
            Assert.Equal(new[] { 100m, 50m }, items.Select(i => i.PayableAmount));
            Assert.Equal(6m, items[0].DebitTax);
            // Items carry their contract's id, although the test set only ContractItemID on them.
            Assert.Equal("ct-m1", items[0].ContractID);
            Assert.Equal(3, ContractManager.Manager.GetPaymentItemsByContractID("ct-m1").Count());
            Assert.Equal("ct-pay2", ContractManager.Manager.GetContractPaymentByWFInstanceID("ct-m1-paywf").Single().OriginalContractPayMent.ContractPaymentID);
            Assert.Equal("ct-pi3", ContractManager.Manager.GetContractPaymentItemByWFInstanceID("ct-m1-paywf").Single().OriginalContractPayMentItem.ContractPaymentItemID);

            // Pays 20 on item b directly, outside any payment: contract 200, b 70. An unknown item
            // gives false.
            Assert.True(ContractManager.Manager.PayMentContractItem("ct-m1-b", 20m));
            Assert.False(ContractManager.Manager.PayMentContractItem("ct-none", 20m));
            Assert.Equal(new[] { 200m, 130m, 70m }, Paid("ct-m1"));

            Assert.True(ContractManager.Manager.DeletePaymentItem("ct-pi3") > 0);
            // Removing ct-pi3 takes its 30 off: contract 170, item a 100.
            Assert.Equal(new[] { 170m, 100m, 70m }, Paid("ct-m1"));
            Assert.True(ContractManager.Manager.DeletePayment("ct-pay1") > 0);
            // Deleting payment ct-pay1 removes its items too (150): contract 20, a 0, and b keeps
            // only the direct 20.
            Assert.Equal(new[] { 20m, 0m, 20m }, Paid("ct-m1"));
            // PaymentStatus is 1 where something is paid and 0 where nothing is.
            Assert.Equal(new[] { 1m, 0m, 1m }, Paid("ct-m1", "PaymentStatus"));
        }

        [Fact]
        public void NumbersOfASequenceNeverRepeat()
        {
            int a = int.Parse(BPMManager.Manager.GenerateContractNumber());
            int b = int.Parse(BPMManager.Manager.GenerateContractNumber());
            // Contract numbers parse as integers and follow one another.
            Assert.Equal(a + 1, b);

            string s1 = BPMManager.Manager.GetSequenceNumber("BJ");
            string s2 = BPMManager.Manager.GetSequenceNumber("BJ");
            // Eight digits, the prefix, then four digits; two calls never give the same number,
            // and an empty prefix throws.
            Assert.Matches("^[0-9]{8}BJ[0-9]{4}$", s1);
            Assert.NotEqual(s1, s2);
            Assert.ThrowsAny<Exception>(() => BPMManager.Manager.GetSequenceNumber(""));
        }
    }
}
