/*
 * Round-trips contracts, contract lines, settlement bills and settlement invoices through
 * RENREVANService. Objects are built in memory or as hand-written XML, passed to the Save methods
 * as XML strings, and read back as DataTables or models to be checked field by field. Every id
 * comes from NewId, a GUID-based value, so rows from different tests and runs do not meet. Several
 * tests check that a failed save leaves nothing behind and that deleting lines changes the sums
 * derived from them. The last test runs the example program's Main with console output captured.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using Xml = JalriMex.BPM.DataAccess.Common.Utility;
using LORROVAN.Manager;
using LORROVAN.Model;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// 001's contracts, invoices and settlement bills (db/400_lorrovan_contracts.sql) through
    /// RENREVANService.Instance, and the example program examples/LorrovanExample.
    /// </summary>
    public class LorrovanContractTests
    {
        /// <summary>
        /// Captured once when the type initialises and shared by every test.
        /// </summary>
        static readonly RENREVANService Service = RENREVANService.Instance;

        static string NewId()
        {
            // "t35-" plus the GUID minus its first four characters. For a GUID "12345678-abcd-…"
            // this gives "t35-5678-abcd-…", 36 characters in all.
            return "t35-" + Guid.NewGuid().ToString().Substring(4);
        }

        static CYContract NewContract(string id)
        {
            // The contract number is taken from eight characters of the id after its prefix, so
            // the example id above gives "T35-5678-abc" and each fresh id gets its own number.
            return new CYContract
            {
                ContractID = id, ContractNumber = "T35-" + id.Substring(4, 8), ContractName = "供水工程合同",
                ContractStatus = "1", IsReceiving = true, IsValid = true, IsPrimary = true,
                ContractAmountMoney = 1000.50m, CreateOrgID = "t35-org", SignCustName = "客户甲",
                SignedDT = new DateTime(2026, 3, 1, 10, 30, 0), CreateDT = new DateTime(2026, 3, 2)
            };
        }

        /// <summary>
        /// Each line gets a fresh id and a receiving date inside the given year. ReceivedMoney 100
        /// and guarantee 5 are fixed so later sums can be predicted.
        /// </summary>
        static CYContractDtl NewLine(string contractId, int year, decimal money)
        {
            return new CYContractDtl
            {
                ContractDtlID = NewId(), ContractID = contractId, ContractDtlYear = year,
                ReceivingDT = new DateTime(year, 6, 30), ContractDtlMoney = money, ReceivedMoney = 100m,
                QualityGuaranteeMoney = 5m
            };
        }

        [Fact]
        public void ContractIsSavedWithItsLinesAndReadBack()
        {
            string id = NewId();
            CYContract contract = NewContract(id);
            // The lines are given out of year order; the read is expected to return them sorted by
            // year.
            CYContractDtl[] lines = { NewLine(id, 2027, 400m), NewLine(id, 2026, 600.50m) };

            // The array overload serialises both lines into one XML string; success reports
            // whether the save went through.
            Assert.True(Service.SaveContractInfo(Xml.Serializer(contract), Xml.Serializer<CYContractDtl>(lines)).success);

            DataRow row = Service.GetContractPrimaryInfo(id).Data.Rows.Cast<DataRow>().Single();
            Assert.Equal(contract.ContractNumber, row["ContractNumber"]);
            Assert.Equal("供水工程合同", row["ContractName"]);
            // The row values are boxed, so Assert.Equal compares them as objects and the column
            // types must match exactly: bool, decimal and DateTime.
            Assert.Equal(true, row["IsReceiving"]);
            Assert.Equal(1000.50m, row["ContractAmountMoney"]);
            Assert.Equal(new DateTime(2026, 3, 1, 10, 30, 0), row["SignedDT"]);
            // Unset fields come back as DBNull in the DataRow, but as null in the model, as
            // MaintenanceMoney shows.
            Assert.Equal(DBNull.Value, row["ProjStartDT"]);

            CYContractDtl[] read = Service.GetContractDetailsInfo(id).ToArray();
            Assert.Equal(new[] { 2026, 2027 }, read.Select(d => d.ContractDtlYear));
            Assert.Equal(600.50m, read[0].ContractDtlMoney);
            Assert.Equal(new DateTime(2026, 6, 30), read[0].ReceivingDT);
            Assert.Equal(5m, read[0].QualityGuaranteeMoney);
            Assert.Null(read[0].MaintenanceMoney);

            // The number is another contract's clash, not the contract's own.
            Assert.True(Service.IsContractNumberExist(contract.ContractNumber, NewId()));
            Assert.False(Service.IsContractNumberExist(contract.ContractNumber, id));
        }

        [Fact]
        public void ContractSaveIsOneTransaction()
        {
            string id = NewId();
            // A line with a null ContractID makes the save fail. The message must name that
            // column, and the contract head sent in the same call must not remain.
            CYContractDtl line = NewLine(null, 2026, 1m);

            ResponseMsg r = Service.SaveContractInfo(Xml.Serializer(NewContract(id)), Xml.Serializer(line));

            Assert.False(r.success);
            Assert.Contains("ContractID", r.msg);
            Assert.Empty(Service.GetContractPrimaryInfo(id).Data.Rows);
        }

        [Fact]
        public void ContractIsChangedListedSynchronisedAndDeletedWithItsLines()
        {
            string id = NewId();
            CYContract contract = NewContract(id);
            CYContractDtl[] lines = { NewLine(id, 2026, 300m), NewLine(id, 2027, 200m) };
            // Tables[2] holds a counter. It is read before saving, so a later call with this value
            // picks up the new contract.
            DataSet before = Service.GetContract("t35-org", null, 0, "true");
            int seen = Convert.ToInt32(before.Tables[2].Rows[0]["Timestamp"]);
            Assert.True(Service.SaveContractInfo(Xml.Serializer(contract), Xml.Serializer<CYContractDtl>(lines)).success);

            // The update carries only id, name and status; the fields it leaves out, such as
            // SignCustName, are expected to keep their values.
            string update = "<root><Contract><ContractID>" + id + "</ContractID><ContractName>改名合同</ContractName>"
                + "<ContractStatus>2</ContractStatus></Contract></root>";
            Assert.True(Service.UpdateContractPrimaryInfo(update).success);

            // The Hashtable keys name the list's filters. The contract is a receiving one, so
            // p_IsReceiving false finds nothing.
            DataTable list = Service.GetContractList(new Hashtable { { "p_ContractNumber", contract.ContractNumber }, { "p_IsReceiving", true } }).Data;
            DataRow listed = list.Rows.Cast<DataRow>().Single();
            Assert.Equal("改名合同", listed["ContractName"]);
            Assert.Equal("2", listed["ContractStatus"]);
            Assert.Equal("客户甲", listed["SignCustName"]);
            Assert.Empty(Service.GetContractList(new Hashtable { { "p_ContractNumber", contract.ContractNumber }, { "p_IsReceiving", false } }).Data.Rows);

            // The web service hands on what was written after the count it was given, with the lines.
            DataSet changed = Service.GetContract("t35-org", null, seen, "true");
            // Three tables: changed contracts, their lines and the new counter.
            Assert.Equal(3, changed.Tables.Count);
            Assert.Contains(id, changed.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["ContractID"]));
            Assert.Equal(2, changed.Tables[1].Rows.Cast<DataRow>().Count(r => (string)r["ContractID"] == id));
            int now = Convert.ToInt32(changed.Tables[2].Rows[0]["Timestamp"]);
            // Asking from the newest counter no longer returns this contract.
            Assert.DoesNotContain(id, Service.GetContract("t35-org", null, now, "true").Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["ContractID"]));
            Assert.Empty(Service.GetContract("t35-org", id, 0, "false").Tables[0].Rows);

            // After deleting the 300 line, the form info reflects only the remaining line: 200 of
            // line money and 100 received.
            Assert.True(Service.DeleteContractDetailsInfo(lines[0].ContractDtlID).success);
            DataRow form = Service.GetContractFormInfo(id).Rows[0];
            Assert.Equal(200m, form["ContractDtlMoney"]);
            Assert.Equal(100m, form["ReceivedMoney"]);

            // Deleting the contract head also removes its lines.
            Assert.True(Service.DeleteContractPrimaryInfo(id).success);
            Assert.Empty(Service.GetContractPrimaryInfo(id).Data.Rows);
            Assert.Empty(Service.GetContractDetailsInfo(id));
        }

        [Fact]
        public void SettlementBillSumsItsInvoices()
        {
            string contractId = NewId(), billId = NewId(), wf = NewId(), line1 = NewId(), line2 = NewId();
            // "<root/>" saves the contract with no lines.
            Assert.True(Service.SaveContractInfo(Xml.Serializer(NewContract(contractId)), "<root/>").success);
            string bill = "<root><ContractSettleBill><ContractSettleBillID>" + billId + "</ContractSettleBillID><WFInstanceID>" + wf
                + "</WFInstanceID><ContractID>" + contractId + "</ContractID><SettleBillCode>JS-1</SettleBillCode>"
                + "<SettleDT>2026-04-01 00:00:00</SettleDT></ContractSettleBill></root>";
            // line1 names the bill, while line2 carries only the workflow id. Both are expected
            // back under that workflow.
            string details = "<root><ContractSettleBillDtl><ContractSettleBillDtlID>" + line1 + "</ContractSettleBillDtlID><ContractSettleBillID>"
                + billId + "</ContractSettleBillID><InvoiceNumber>FP-1</InvoiceNumber><InvoiceMoney>120.25</InvoiceMoney></ContractSettleBillDtl>"
                + "<ContractSettleBillDtl><ContractSettleBillDtlID>" + line2 + "</ContractSettleBillDtlID><WFInstanceID>" + wf
                + "</WFInstanceID><InvoiceNumber>FP-2</InvoiceNumber><InvoiceMoney>79.75</InvoiceMoney></ContractSettleBillDtl></root>";

            Assert.True(Service.SaveContractSettleBillInfo(bill, details).success);

            DataTable[] read = Service.GetContractSettleBillInfo(wf);
            DataRow head = read[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("JS-1", head["SettleBillCode"]);
            Assert.Equal("供水工程合同", head["ContractName"]);
            // SettleMoney is the sum of the invoices, 120.25 + 79.75 = 200; after line1 is deleted
            // only 79.75 remains.
            Assert.Equal(200m, head["SettleMoney"]);
            Assert.Equal(new[] { "FP-1", "FP-2" }, read[1].Rows.Cast<DataRow>().Select(r => (string)r["InvoiceNumber"]).OrderBy(n => n));

            Assert.True(Service.DeleteContractSettleBillDetails(line1).success);
            Assert.Equal(79.75m, Service.GetContractSettleBillInfo(wf)[0].Rows[0]["SettleMoney"]);

            // Lines without a bill: nothing of the save stays.
            string otherWf = NewId();
            string orphan = "<root><ContractSettleBillDtl><ContractSettleBillDtlID>" + NewId() + "</ContractSettleBillDtlID></ContractSettleBillDtl></root>";
            // The bill gets a new id and workflow so it cannot clash with the first one. The
            // orphan line has neither bill nor workflow id, so the save fails and the new bill
            // head must not remain either.
            Assert.False(Service.SaveContractSettleBillInfo(bill.Replace(billId, NewId()).Replace(wf, otherWf), orphan).success);
            Assert.Empty(Service.GetContractSettleBillInfo(otherWf)[0].Rows);
        }

        [Fact]
        public void SettlementInvoiceFormBecomesAContractInvoice()
        {
            string contractId = NewId(), formId = NewId(), wf = NewId(), line1 = NewId();
            Assert.True(Service.SaveContractInfo(Xml.Serializer(NewContract(contractId)), "<root/>").success);
            // The form head; its three lines below carry 100.50, 200 and 9.
            string form = "<root><ContractSettleBillInvoice><ContractSettleBillInvoiceID>" + formId + "</ContractSettleBillInvoiceID><WFInstanceID>"
                + wf + "</WFInstanceID><ContractID>" + contractId + "</ContractID><InvoiceItem>设计费</InvoiceItem>"
                + "<InvoiceDT>2026-05-06T00:00:00</InvoiceDT></ContractSettleBillInvoice></root>";
            string lines = "<root><ContractSettleBillInvoiceDtl><ContractSettleBillInvoiceDtlID>" + line1 + "</ContractSettleBillInvoiceDtlID><ContractSettleBillInvoiceID>"
                + formId + "</ContractSettleBillInvoiceID><InvoiceNumber>A</InvoiceNumber><InvoiceMoney>100.50</InvoiceMoney></ContractSettleBillInvoiceDtl>"
                + "<ContractSettleBillInvoiceDtl><ContractSettleBillInvoiceDtlID>" + NewId() + "</ContractSettleBillInvoiceDtlID><ContractSettleBillInvoiceID>"
                + formId + "</ContractSettleBillInvoiceID><InvoiceNumber>B</InvoiceNumber><InvoiceMoney>200</InvoiceMoney></ContractSettleBillInvoiceDtl>"
                + "<ContractSettleBillInvoiceDtl><ContractSettleBillInvoiceDtlID>" + NewId() + "</ContractSettleBillInvoiceDtlID><ContractSettleBillInvoiceID>"
                + formId + "</ContractSettleBillInvoiceID><InvoiceNumber>C</InvoiceNumber><InvoiceMoney>9</InvoiceMoney></ContractSettleBillInvoiceDtl></root>";

            Assert.True(Service.SaveContractBillFormInfo(form, lines).success);
            // Deleting line A (100.50) leaves 200 + 9 = 209 as the form's InvoiceMoney, with two
            // lines left.
            Assert.True(Service.DeleteContractBillDetailsInfo(new Hashtable { { "contractBillInvoiceDetailId", line1 } }).success);
            ResponseMsg<DataTable[]> read = Service.GetContractBillFormInfo(new Hashtable { { "WFInstanceID", wf } });
            Assert.Equal("设计费", read.Data[0].Rows[0]["InvoiceItem"]);
            Assert.Equal(209m, read.Data[0].Rows[0]["InvoiceMoney"]);
            Assert.Equal(2, read.Data[1].Rows.Count);

            // Turns the form found by workflow id into one contract invoice: money 209, the same
            // item, and InvoiceDT as BillingDT. The contract's InvoicedMoney becomes 209, and an
            // unknown workflow id fails.
            Assert.True(Service.InsertContractInvoiceRecord(wf).success);
            DataRow invoice = Service.GetContractBillInfo(contractId).Rows.Cast<DataRow>().Single();
            Assert.Equal(209m, invoice["InvoiceMoney"]);
            Assert.Equal("设计费", invoice["InvoiceItem"]);
            Assert.Equal(new DateTime(2026, 5, 6), invoice["BillingDT"]);
            Assert.Equal(209m, Service.GetContractFormInfo(contractId).Rows[0]["InvoicedMoney"]);
            Assert.False(Service.InsertContractInvoiceRecord(NewId()).success);

            // An invoice saved again by its id is changed, not added; then deleted.
            string invoiceId = (string)invoice["ContractInvoiceID"];
            // The existing ContractInvoiceID makes this an update. InvoiceItem is not sent and is
            // expected to keep its value.
            Assert.True(Service.SaveContractBillInfo("<root><ContractInvoice><ContractInvoiceID>" + invoiceId + "</ContractInvoiceID><ContractID>"
                + contractId + "</ContractID><InvoiceMoney>210</InvoiceMoney></ContractInvoice></root>").success);
            DataRow changed = Service.GetContractBillInfo(contractId).Rows.Cast<DataRow>().Single();
            Assert.Equal(210m, changed["InvoiceMoney"]);
            Assert.Equal("设计费", changed["InvoiceItem"]);
            Assert.True(Service.DeleteContractBillInfo(invoiceId).success);
            Assert.Empty(Service.GetContractBillInfo(contractId).Rows);
        }

        [Fact]
        public void ExampleProgramSavesAContractAndPrintsIt()
        {
            // Main writes to Console, so output is redirected to a StringWriter. The finally block
            // restores the original writer even if Main throws, so later tests write to the real
            // console again.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            int code;
            try
            {
                // The argument becomes the contract's name; 0 is the exit code expected on
                // success.
                code = LorrovanExample.Program.Main(new[] { "示例程序合同" });
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Equal(0, code);
            Assert.Contains("ContractName: 示例程序合同", output.ToString());
            // The amount is printed with two decimal places.
            Assert.Contains("ContractAmountMoney: 120000.00", output.ToString());
        }
    }
}
