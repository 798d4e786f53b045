/*
 * Checks budget account sets, auxiliary item mappings, expense cases and standards, travel forms,
 * and OA and domain user mappings through the authorization manager. The rows come from
 * AuthSetupTests.sql, which the static constructor loads once. The budget tests use different
 * fiscal years (2925, 2926, 2927), so sets added by one test do not enter another's listings. The
 * OA directory test reads departments and users from the host named by the IM_Url setting and
 * imports them against a server saved just before the import.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.DraviTec;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// 015's AuthorizationWrapperManager → AuthorizationService → 004 → db/140_auth_setup.sql, with the rows of
    /// AuthSetupTests.sql (user t25-u of department t25-d in company t25-c).
    /// </summary>
    public class AuthSetupTests : IClassFixture<ServerHostFixture>
    {
        /// <summary>
        /// The concrete manager, shared by every test in the class.
        /// </summary>
        static readonly AuthorizationWrapperManager m = AuthorizationWrapperManager.Manager;
        // The mapping types that db/395 seeds.
        const string OA = "30000000-0000-0000-0000-000000000000", Domain = "30000000-0000-0000-0000-000000000001";

        static AuthSetupTests()
        {
            // Loads the class's seed rows once, before any test runs.
            TestDatabase.ExecuteFile("AuthSetupTests.sql");
        }

        [Fact]
        public void BudgetAccountSetIsAddedReadByParentAndPagedAndDeleted()
        {
            // The user's accounts: those of the company above the user's department, not t25-x's.
            Assert.Equal(new[] { "t25-f1" }, m.GetFinancialInfo(null, 2925, "t25-u").Select(f => f.OriginalFinancialAccount.FinancialAccountID));
            // The one row returned has the number that the sets on account t25-f2 show below, so
            // the row is t25-f2 listed under t25-f1.
            Assert.Equal("T25-660201", m.GetFinancialInfo("t25-f1", 2925, "t25-u").Single().OriginalFinancialAccount.FinancialAccountNO);

            foreach (string n in new[] { "2", "3", "4" })
            {
                // Three sets for indicators b2 to b4, all on account t25-f2, for company t25-c in
                // year 2925.
                Assert.True(m.AddBudgetAccountSet(new BudgeAccountSet { BudgeAccountSetID = "t25-s" + n, BudgeIndicatorID = "t25-b" + n, FinancialAccountID = "t25-f2", FiscalYear = 2925, OrgID = "t25-c", IsLowest = true }));
            }
            // The update matches on BudgeAccountSetID and stores the new Description.
            Assert.True(m.UpdateBudgetAccountSet(new BudgeAccountSet { BudgeAccountSetID = "t25-s2", BudgeIndicatorID = "t25-b2", FinancialAccountID = "t25-f2", FiscalYear = 2925, OrgID = "t25-c", Description = "住宿", IsLowest = true }));
            // Lists the indicators under t25-b1 together with their sets. The tuple shows the
            // indicator code, the account number and name, and the Description saved just before.
            BudgeAccountSet set = m.GetBudgetAccountSetsByPId(2925, "t25-u", "t25-b1").Select(s => s.OriginalBudgeAccountSet).First();
            Assert.Equal(("t25-s2", "T25B102", "T25-660201", "差旅费", "住宿"), (set.BudgeAccountSetID, set.BudgeIndicatorCode, set.FinancialAccountNO, set.FinancialAccountName, set.Description));

            // The results are the strings "True" and "False". Code T25B1 is taken by t25-b1, so a
            // new indicator may not use it, while t25-b1 may keep its own code.
            Assert.Equal("False", m.CheckBudgetIndicatorCodeIsRight("t25-new", "T25B1", DateTime.Today));
            Assert.Equal("True", m.CheckBudgetIndicatorCodeIsRight("t25-b1", "T25B1", DateTime.Today));
            Assert.Equal("True", m.CheckBudgetIndicatorCodeIsRight("t25-new", "T25OLD", DateTime.Today)); // t25-b9 expired in 2000

            // Several set IDs can be deleted at once by joining them with commas.
            Assert.True(m.DeleteBudgetAccountSet("t25-s2,t25-s3"));
            // Indicators b2 and b3 are still listed, now without a set, so the listing covers
            // every child indicator whether or not it has a set.
            Assert.Equal(new[] { null, null, "t25-s4" }, m.GetBudgetAccountSetsByPId(2925, "t25-u", "t25-b1").Select(s => s.OriginalBudgeAccountSet.BudgeAccountSetID));
        }

        [Fact]
        public void BudgetAccountSetsArePagedByTheOrderFieldWithTheirTotal()
        {
            foreach (string n in new[] { "2", "3", "4" })
            {
                m.AddBudgetAccountSet(new BudgeAccountSet { BudgeAccountSetID = "t25-p" + n, BudgeIndicatorID = "t25-b" + n, FinancialAccountID = "t25-f2", FiscalYear = 2927, OrgID = "t25-c", IsLowest = true });
            }
            // t25-p9 belongs to org t25-x, so the user's listing and its total leave it out.
            m.AddBudgetAccountSet(new BudgeAccountSet { BudgeAccountSetID = "t25-p9", BudgeIndicatorID = "t25-b2", FiscalYear = 2927, OrgID = "t25-x" });

            // Page size 2, page 0, ordered by BudgeIndicatorCode. False gives descending order, so
            // the first page is B104 and B103.
            var page = new PagingClassWrapper(new PagingClass(2, 0, "BudgeIndicatorCode", false));
            Assert.Equal(new[] { "T25B104", "T25B103" }, m.GetBudgetAccountSets(2927, "t25-u", ref page).Select(s => s.OriginalBudgeAccountSet.BudgeIndicatorCode));
            Assert.Equal(3, page.OriginalPagingClass.RecordCount);
            // True gives ascending order B102, B103, B104, so page 1 of size 2 holds only B104.
            page = new PagingClassWrapper(new PagingClass(2, 1, "BudgeIndicatorCode", true));
            Assert.Equal(new[] { "T25B104" }, m.GetBudgetAccountSets(2927, "t25-u", ref page).Select(s => s.OriginalBudgeAccountSet.BudgeIndicatorCode));
        }

        [Fact]
        public void AuxiliaryItemsAreMappedToABudgetAccountSet()
        {
            // With no parent, the list includes the auxiliary sort t25-as, which is not lowest
            // because it has items under it.
            AssistSet sort = m.GetAuxiliaryList(2926, "t25-u", "t25-s8", null).Select(a => a.OriginalAssistSet).Single(a => a.NodeID == "t25-as");
            Assert.False(sort.IsLowest);
            Assert.Equal(new[] { "t25-ai1" }, m.GetAuxiliaryList(2926, "t25-u", "t25-s8", "t25-as").Select(a => a.OriginalAssistSet.NodeID));

            // The set is passed by its BudgeAccountSetID.
            Assert.True(m.SaveAuxiliaryBudgetMapping(new[] { new AssistSet { BudgeAccountSetID = "t25-s8", AsstItemID = "t25-ai2", Direction = MoneyFlowDirection.对方 } }));
            // The item and sort names come back from joins on the saved IDs.
            AssistSet mapped = m.GetExistAuxiliarySort("t25-s8").Single().OriginalAssistSet;
            Assert.Equal(("t25-ai2", "财务部", "t25-as", "部门", MoneyFlowDirection.对方), (mapped.NodeID, mapped.NodeName, mapped.AsstSortID, mapped.AsstSortName, mapped.Direction));
            // The indicator's account set of the year finds it too; a second save replaces the set's items.
            Assert.Equal(new[] { mapped.SubsidiarySetID, null }, m.GetAuxiliaryList(2926, "t25-u", "t25-b2", "t25-ai1").Select(a => a.OriginalAssistSet.SubsidiarySetID));
            // Saving again for the same set leaves only the new item, ai3.
            Assert.True(m.SaveAuxiliaryBudgetMapping(new[] { new AssistSet { BudgeAccountSetID = "t25-s8", AsstItemID = "t25-ai3", Direction = MoneyFlowDirection.双方 } }));
            Assert.Equal("t25-ai3", m.GetExistAuxiliarySort("t25-s8").Single().OriginalAssistSet.NodeID);
        }

        [Fact]
        public void ExpenseCasesAndStandardsAreSavedReadByItemAndOrgAndDeleted()
        {
            // The tree is read by parent: dictionary sort t25-ds holds e1, and e1 holds e2.
            Assert.Equal("t25-e1", m.GetExpenseTree("t25-ds").Single().OriginalDictItem.DictItemID);
            Assert.Equal(new[] { "t25-e2" }, m.GetExpenseTree("t25-e1").Select(i => i.OriginalDictItem.DictItemID));

            Assert.True(m.AddExpenseItemCase(new ExpenseItemCaseWrapper(new ExpenseItemCase { ExpenseItemCaseID = "t25-k1", ExpenseItemID = "t25-e2", DictSortID = "t25-city", ListOrder = 1, IsCondition = true, OrgID = "t25-c" })));
            ExpenseItemCase itemCase = m.GetExpenseItemCase("t25-e2", "t25-c").Single().Item;
            Assert.Equal(("住宿费", "城市级别", true), (itemCase.DictItemName, itemCase.DictSortName, itemCase.IsCondition));
            // The case was saved for company t25-c, so org t25-x sees none.
            Assert.Empty(m.GetExpenseItemCase("t25-e2", "t25-x"));

            Assert.True(m.AddExpenseStand(new ExpenseStandWrapper(new ExpenseStand { ExpenseStandID = "t25-st1", ExpenseItemID = "t25-e2", ExpenseStandName = "t25一类", StandQuota = 450.5m, CalcUnitName = "元/天", OrgID = "t25-x",
                ExpenseStandCaseList = new List<ExpenseStandCase> { new ExpenseStandCase { DictSortID = "t25-city", DictItemID = "t25-c1", ListOrder = 1 } } })));
            ExpenseStand stand = m.GetExpenseStand("t25-e2", "t25-x").Single().Item;
            // StandDictItemIDs is built from the standard's cases; with one case it is just
            // "t25-c1".
            Assert.Equal(("t25一类", 450.5m, "t25-c1", "住宿费"), (stand.ExpenseStandName, stand.StandQuota, stand.StandDictItemIDs, stand.DictItemName));

            Assert.True(m.DeleteExpenseItemCase("t25-k1"));
            Assert.True(m.DeleteExpenseStand("t25-st1"));
            Assert.Empty(m.GetExpenseItemCase("t25-e2", "t25-c"));
            Assert.Empty(m.GetExpenseStand("t25-e2", "t25-x"));
        }

        [Fact]
        public void TravelFormIsSavedWithTheStandardCheckAndReadBack()
        {
            // The Hashtable keys name the query parameters. The seeded standard t25-st9 applies to
            // city item t25-c2 at company t25-c.
            DataTable standard = m.GetTravelStandard(new Hashtable { { "ExpenseItemID", "t25-e2" }, { "OrgID", "t25-c" }, { "DictItemIDs", "t25-c2" } });
            Assert.Equal("t25-st9", standard.Rows.Cast<DataRow>().Single()["ExpenseStandID"]);

            string bill = "<root><TravelExpenseBill><FormInstanceID>t25-fi</FormInstanceID><WFInstanceID>t25-wf</WFInstanceID><OrgID>t25-c</OrgID><TravelReason>开会</TravelReason></TravelExpenseBill></root>";
            string sum = "<root><TravelExpenseSum><TravelExpenseSumID>t25-sum</TravelExpenseSumID><FormInstanceID>t25-fi</FormInstanceID><ExpenseItemID>t25-e2</ExpenseItemID></TravelExpenseSum></root>";
            // Passed by ref so SaveTravelInfo can write back a message for details over their
            // standard; it stays empty when none are over.
            string report = "";
            Assert.True(m.SaveTravelInfo(ref report, bill, Detail("t25-dt1", "t25-c1", 2, 900), sum));
            Assert.Equal("", report);
            Assert.True(m.SaveTravelInfo(ref report, bill, Detail("t25-dt2", "t25-c2", 1, 400), sum));
            // The one-day stay in city t25-c2 at 400 is over the 300.00 standard. The leading 2
            // matches the ListOrder that Detail takes from the ID's last character.
            Assert.Equal("2 二类城市住宿: 400.00 > 300.00", report);

            // The tables come back as the bill, then its details, then the summary. The form can
            // be found by WFInstanceID or, as below, by FormInstanceID.
            DataTable[] form = m.GetTravelFormInfo(new Hashtable { { "WFInstanceID", "t25-wf" } });
            Assert.Equal("开会", form[0].Rows[0]["TravelReason"]);
            Assert.Equal(new[] { 1000m, 300m }, form[1].Rows.Cast<DataRow>().Select(r => (decimal)r["StandAmount"]));
            Assert.Equal(1300m, form[2].Rows[0]["Amount"]);

            Assert.True(m.DeleteTravelDetails("t25-dt2"));
            Assert.Equal(new object[] { "t25-dt1" }, m.GetTravelFormInfo(new Hashtable { { "FormInstanceID", "t25-fi" } })[1].Rows.Cast<DataRow>().Select(r => r["TravelExpenseDtlID"]));
        }

        static string Detail(string id, string city, int days, int amount)
        {
            // Builds a one-row detail document for form t25-fi. ListOrder is the ID's last
            // character, so "t25-dt2" gets 2.
            return "<root><TravelExpenseDtl><TravelExpenseDtlID>" + id + "</TravelExpenseDtlID><FormInstanceID>t25-fi</FormInstanceID><ExpenseItemID>t25-e2</ExpenseItemID><DictItemIDs>" + city
                + "</DictItemIDs><Days>" + days + "</Days><Amount>" + amount + "</Amount><ListOrder>" + id.Last() + "</ListOrder></TravelExpenseDtl></root>";
        }

        [Fact]
        public void OAUsersAreMappedToUsersAndFoundByTheirOutsideCode()
        {
            Assert.True(m.UpdateOAServer(new[] { new OAServerWrapper(new OAServer { OAServerID = "t25-srv1", OrgID = "t25-c", ServerName = "T25 OA", OAPlatID = "t25-plat1", OAUrl = "127.0.0.1" }) }));
            // The update below uses the same OAUserID, so it changes this row's name, department
            // and order.
            Assert.True(m.AddOAUser(new[] { new CYOAUser { OAUserID = "t25-oa1", OAPlatID = "t25-plat1", OAUserCode = "T25U1", OAUserName = "旧名", ListOrder = 1 } }));
            Assert.True(m.UpdateOAUser(new[] { new CYOAUser { OAUserID = "t25-oa1", OAPlatID = "t25-plat1", OAUserCode = "T25U1", OAUserName = "张t25", DeptFName = "总部", ListOrder = 2 } }));
            // One user gets two mappings: the OA type points at the OA user's ID, and the Domain
            // type points at a domain account.
            Assert.True(m.UpdateUserMapping(new[] { new CYUserMappingEntity { UserID = "t25-u", UserMappingTypeID = OA, MappingUserID = "t25-oa1" },
                new CYUserMappingEntity { UserID = "t25-u", UserMappingTypeID = Domain, MappingUserID = @"T25\zhang" } }));

            // The OA user is found from the local user through the OA mapping.
            CYOAUser oaUser = m.GetOAUser("t25-u");
            Assert.Equal(("张t25", "总部", 2), (oaUser.OAUserName, oaUser.DeptFName, oaUser.ListOrder));
            Assert.Equal(new[] { @"T25\zhang" }, m.GetUserMapping("t25-u", "Domain").Select(x => x.MappingUserID));
            // The result is "userID,userName". An OA code is looked up within its platform, while
            // a domain account needs none.
            Assert.Equal("t25-u,张t25", m.GetUserCodeBYExternalUserCodeLK6("T25U1", "OA", "t25-plat1"));
            Assert.Equal("t25-u,张t25", m.GetUserCodeBYExternalUserCodeLK6(@"T25\zhang", "Domain", null));
            // For an unknown platform both parts are empty, leaving just the comma.
            Assert.Equal(",", m.GetUserCodeBYExternalUserCodeLK6("T25U1", "OA", "t25-other"));
            // 009's save and lookup (through BPMService) take the same procedures: the user's mapping of the type changes.
            Assert.True(BPMManager.Manager.SaveUserMapping(new[] { new CYUserORM { UserID = "t25-u", UserMappingTypeID = Domain, MappingUserID = @"T25\li" } }));
            // BPMManager's save replaced the user's Domain mapping, so the new account now
            // resolves.
            Assert.Equal("t25-u,张t25", BPMManager.Manager.GetUserCodeBYExternalUserCode(@"T25\li", "Domain"));
            // An unknown account gives null here, where GetUserCodeBYExternalUserCodeLK6 gives
            // ",".
            Assert.Null(BPMManager.Manager.GetUserCodeBYExternalUserCode(@"T25\nobody", "Domain"));
            Assert.Equal(new[] { @"T25\li" }, m.GetUserMapping("t25-u", "Domain").Select(x => x.MappingUserID));

            // A mapping without an outside user is removed; so is the OA user's with the OA user.
            Assert.True(m.UpdateUserMapping(new[] { new CYUserMappingEntity { UserID = "t25-u", UserMappingTypeID = Domain } }));
            // Deleting the OA user also removes the OA mapping, so no mapping of any type remains.
            Assert.True(m.DeleteOAUser("t25-oa1"));
            Assert.Empty(m.GetUserMapping("t25-u", null));
            Assert.Null(m.GetOAUser("t25-u"));
        }

        [Fact]
        public void OADirectoryImportReplacesTheServersUsersAndDepartments()
        {
            // Runs MessageTests' static constructor first, whatever order xUnit runs the classes
            // in, so its setup has happened before the IM_Url host is read.
            RuntimeHelpers.RunClassConstructor(typeof(MessageTests).TypeHandle);
            // Authority is the host and port of IM_Url. It serves both as the server's OAUrl and
            // as the directory to read.
            string host = new Uri(ConfigurationManager.AppSettings["IM_Url"]).Authority;
            Assert.True(m.UpdateOAServer(new[] { new OAServerWrapper(new OAServer { OAServerID = "t25-srv2", OrgID = "t25-c", ServerName = "T25 目录", OAPlatID = "t25-plat2", OAUrl = host }) }));
            OAServer server = m.GetOAServer("t25-plat2").Single();
            Assert.Equal(("T25公司", "T25 目录"), (server.OrgName, server.ServerName));
            // Two users of this server: one the directory has (U001), one it has not.
            m.AddOAUser(new[] { new CYOAUser { OAUserID = "t25-oa2", OAPlatID = "t25-plat2", OAUserCode = "U001", OAUserName = "旧名" },
                new CYOAUser { OAUserID = "t25-oa3", OAPlatID = "t25-plat2", OAUserCode = "T25GONE" } });
            m.UpdateUserMapping(new[] { new CYUserMappingEntity { UserID = "t25-u2", UserMappingTypeID = OA, MappingUserID = "t25-oa2" },
                new CYUserMappingEntity { UserID = "t25-u3", UserMappingTypeID = OA, MappingUserID = "t25-oa3" } });

            // "d" fetches the departments and "u" the users. Importing them for server t25-srv2
            // updates U001 and removes T25GONE together with its mapping.
            Assert.True(m.ImPortOADepartmensAndUsers("t25-srv2", m.GetAllData("d", host), m.GetAllData("u", host)));
            CYOAUser kept = m.GetOAUser("t25-u2");
            // DeptFName is the department path joined with "/", and OAUrl comes from the server.
            Assert.Equal(("t25-oa2", "张三", "总部/财务部", host), (kept.OAUserID, kept.OAUserName, kept.DeptFName, kept.OAUrl));
            Assert.Null(m.GetOAUser("t25-u3"));

            Assert.True(m.DeleteOAServer("t25-srv2"));
            Assert.Empty(m.GetOAServer("t25-plat2"));
            // Deleting the server removes its users, so t25-u2 no longer resolves to an OA user.
            Assert.Null(m.GetOAUser("t25-u2"));
        }
    }
}
