/*
 * Checks BPMManager's lookups of organisations, people, customers, user mappings, print templates
 * and merged approval against rows of BPMLookupTests.sql. Several results are also read through
 * RENREVANService.Instance to show that both routes agree. The organisation tree used below has
 * section t34-sec under project t34-proj, which sits under company t34-co, and a department
 * t34-dept where user t34-u1 works. A few rows are written directly with TestDatabase or read with
 * a test-only procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.DataAccess.Common;
using JalriMex.DraviTec;
using LORROVAN.Manager;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// Organisation and people lookups, user mapping, print templates and merged approval
    /// (db/395_bpm_lookups.sql) through 015's BPMManager and the services, some also through 001; the
    /// rows of BPMLookupTests.sql.
    /// </summary>
    public class BPMLookupTests : IClassFixture<ServerHostFixture>
    {
        /// <summary>
        /// Held by its interface and shared by every test in the class.
        /// </summary>
        static readonly IBPMManager Manager = BPMManager.Manager;

        static BPMLookupTests()
        {
            // Loads the class's seed rows once, before any test runs.
            TestDatabase.ExecuteFile("BPMLookupTests.sql");
        }

        [Fact]
        public void OrganisationsAreFoundUpAndDownTheTree()
        {
            // Walks up from the org to the nearest ancestor of the given nature. The company has
            // no ancestor of that nature, so the third call gives null.
            Assert.Equal("t34-co", Manager.GetParentOrg("t34-sec", OrgNature.法人单位).OrgID);
            Assert.Equal("t34-proj", Manager.GetParentOrg("t34-sec", OrgNature.项目部).OrgID);
            Assert.Null(Manager.GetParentOrg("t34-co", OrgNature.科室));
            Assert.Equal("t34-co", Manager.GetLegalOrgByOrgID("t34-proj"));
            Assert.Equal("t34-proj", RENREVANService.Instance.GetParentOrg("t34-sec", OrgNature.项目部).OrgID);

            // The last argument chooses the level returned: 1 gives the user's department, 0 gives
            // the company.
            Manager.GetOrgIdByUserId("t34-u1", out string orgId, out string orgName, 1);
            Assert.Equal(new[] { "t34-dept", "T34工程部" }, new[] { orgId, orgName });
            RENREVANService.Instance.GetOrgIdByUserId("t34-u1", out orgId, out orgName, 0);
            Assert.Equal("t34-co", orgId);
            // Returns the org the user belongs to directly, with its nature as an int.
            Manager.GetUserOrgSortGet("t34-u1", out orgId, out orgName, out int orgSort);
            Assert.Equal(new[] { "t34-sec", "T34一号项目财务科" }, new[] { orgId, orgName });
            Assert.Equal((int)OrgNature.科室, orgSort);

            // Projects below the company: every level, one level, by key word over every nature.
            Assert.Equal(new[] { "t34-proj", "t34-proj2" }, Manager.GetProjectList("t34-co", null).Select(o => o.OrgID).OrderBy(s => s));
            Assert.Equal(new[] { "t34-proj2" }, Manager.GetProjectList("t34-co", null, 2, 1).Select(o => o.OrgID));
            Assert.Equal(new[] { "t34-proj", "t34-sec" }, Manager.GetProjectList("t34-co", "一号", -1).Select(o => o.OrgID));

            // The synchronisation copies the organisations into the accounting org table. A
            // test-only procedure reads the result back, and the department's parent there is the
            // company.
            Assert.True(Manager.SynchroOrg());
            DataRow acc = DatabaseService.ExecuteDataTable("TestBPMLookupAccOrgGet",
                new ParameterBase[] { new DefaultParameter { Name = "@AccOrgID", Value = "t34-dept" } }).Rows[0];
            Assert.Equal("T34工程部", acc["AccOrgName"]);
            Assert.Equal("t34-co", acc["PAccOrgID"]);
        }

        [Fact]
        public void PeopleAndCustomersAreLookedUp()
        {
            // The person who started workflow instance t34-wf1, with the department, company and
            // duty name from that person's records.
            var borrower = Manager.GetAdvanceholderDept("t34-wf1").Single();
            Assert.Equal(new[] { "t34-u1", "T34张会计", "t34-sec", "t34-co", "T34项目经理" },
                new[] { borrower.UserID, borrower.UserName, borrower.DeptID, borrower.OrgID, borrower.DutyName });

            Assert.True(Manager.UpdateEmployeeSignature(new[] { new Employee { EmployeeID = "t34-e2", Signature = "签章-李" } }));
            // Lists the holders of a duty, and the signature saved just before comes back.
            Employee holder = Manager.GetAllEmployes("Duty", "t34-duty1").Single().OriginalEmployee;
            Assert.Equal(new[] { "t34-e2", "T34李经理", "签章-李" }, new[] { holder.EmployeeID, holder.EmployeeName, holder.Signature });
            Assert.Equal(new[] { "t34-e1", "t34-e2" }, Manager.GetAllEmployes("2", "t34-proj").Select(e => e.OriginalEmployee.EmployeeID).Concat(
                Manager.GetAllEmployes("0", "t34-u1").Select(e => e.OriginalEmployee.EmployeeID)).OrderBy(s => s));
            Assert.True(RENREVANService.Instance.UpdateEmployeeSignature(new[] { new CYEmployee { EmployeeID = "t34-e1", Signature = "签章-张" } }));
            CYEmployee e1 = RENREVANService.Instance.GetAllEmployes("User", "t34-u1").Single();
            Assert.Equal(new[] { "签章-张", "T34一号项目财务科" }, new[] { e1.Signature, e1.OrgName });

            // On a match the customer ID comes back and the message is empty.
            Manager.CheckCustomer("t34-u1", "T34C1", "T34客户甲", out string custId, out string msg);
            Assert.Equal(new[] { "t34-c1", "" }, new[] { custId, msg });
            Manager.CheckCustomer("t34-u1", "T34C1", "别的名字", out custId, out msg);
            // When the name differs, the message quotes the stored name.
            Assert.Contains("T34客户甲", msg);
            // Another company's customer is not the user's.
            Manager.CheckCustomer("t34-u1", "T34C3", null, out custId, out msg);
            Assert.Equal("", custId);
            Assert.Contains("客户不存在", msg);

            // Lists the user company's customers whose code starts with T34.
            Assert.Equal(new[] { "t34-c1", "t34-c2" }, Manager.GetUserCustOrg("T34", "t34-u1", null, null).Select(c => c.CustID));
            CustOrg branch = Manager.GetUserCustOrg(null, "t34-u2", "t34-c1", "t34-wf1").Single();
            // CustCodeName is the code and the name joined by a space.
            Assert.Equal(new[] { "t34-c2", "T34C2 T34客户甲分部" }, new[] { branch.CustID, branch.CustCodeName });
            Assert.True(branch.IsLowest);
            Assert.Equal(2, RENREVANService.Instance.GetGsCustomerList("t34-proj", null, "客户甲", null).Data.Rows.Count);
        }

        [Fact]
        public void OutsideUsersAreMappedToLocalUsers()
        {
            // Maps t34-u1 to the domain account t34.zhang.
            TestDatabase.Execute("REPLACE INTO CYUserMapping (UserMappingID, UserID, UserMappingTypeID, MappingUserID, ModifyDate) "
                + "VALUES ('t34-m1', 't34-u1', '30000000-0000-0000-0000-000000000001', 't34.zhang', NOW())");

            Assert.Equal(new[] { "OA", "Domain", "CRECFIS", "WeiXin" }, Manager.GetUserMappingTypes().Select(t => t.UserMappingTypeCode));

            CYExosystemUser[] domain = Manager.GetExosystemUsers(ExosystemTypeCode.Domain, "T34域").Select(u => u.OriginalExosystemUser).ToArray();
            Assert.Equal(new[] { "t34.zhang", "t34.li", "t34.zhao" }, domain.Select(u => u.ItemCode));
            // Only t34.zhang has a local user; the others are unmapped.
            Assert.Equal(new[] { "t34-u1", null, null }, domain.Select(u => u.UserID));
            Assert.True(domain.All(u => u.IsLowest && u.PItemName == "T34域"));
            Assert.Equal("王秘书", Manager.GetExosystemUsers(ExosystemTypeCode.OA, "T34办公室").Single().OriginalExosystemUser.ItemName);
            Assert.Empty(Manager.GetExosystemUsers(ExosystemTypeCode.WeiXin, "T34域"));

            CYUserMapping mapped = Manager.GetUserMappingTree("t34-sec", ExosystemTypeCode.Domain).Single().OriginalUserMapping;
            // MappingUserName is the name held by the outside system, which differs from the local
            // name T34张会计.
            Assert.Equal(new[] { "t34-u1", "User", "t34.zhang", "张会计" }, new[] { mapped.ItemID, mapped.ItemType, mapped.MappingUserCode, mapped.MappingUserName });
            Assert.True(mapped.IsMapped);
            // With no org, the tree starts at the top, where the company is listed.
            Assert.Equal("t34-co", Manager.GetUserMappingTree(null, ExosystemTypeCode.Domain).Select(i => i.OriginalUserMapping.ItemID).Single(id => id.StartsWith("t34")));

            // Pages of the outside users: the total of all pages, the mapped one with its local user.
            int count = 0;
            // Page size 2, page 0. count receives the total of all pages (3), and the mapped
            // account shows its local user.
            List<CYUserMapping> page = Manager.GetMappingUsers(false, "T34域", ExosystemTypeCode.Domain, 2, 0, "t34-u2", ref count).ToList();
            Assert.Equal(3, count);
            Assert.Equal(new[] { "t34.zhang", "t34.li" }, page.Select(u => u.ItemCode));
            Assert.Equal(new[] { "t34-u1", "T34张会计" }, new[] { page[0].MappingUserID, page[0].MappingUserName });
            Assert.Equal(new[] { true, false }, page.Select(u => u.IsMapped));
            // With true, only unmapped accounts come back: two of them, and none mapped.
            page = Manager.GetMappingUsers(true, "T34域", ExosystemTypeCode.Domain, 10, 0, "t34-u2", ref count).ToList();
            Assert.Equal(2, count);
            Assert.DoesNotContain(page, u => u.IsMapped);
        }

        [Fact]
        public void PrintTemplatesAreTakenFromTheNearestOrganisation()
        {
            // Clears templates left by an earlier run; the result is ignored.
            Manager.PrintTemplateDelete("t34-pt1,t34-pt2");
            var template = new PrintTemplate
            {
                PrintTemplateID = "t34-pt1", PrintTemplateCode = "T34JK", PrintTemplateName = "借款单", PrintTemplateVer = "1",
                PrintTemplateData = "<Report><Title>借款单</Title></Report>", IsValid = true, OrgID = "t34-co", CreatorUserID = "t34-u1"
            };
            Assert.True(Manager.PrintTemplateAdd(template));

            // Section t34-sec has no template of its own, so the lookup walks up to the company's
            // template.
            PrintTemplate read = Manager.PrintTemplateGet("t34-sec", "T34JK");
            Assert.Equal(new[] { "t34-pt1", "借款单", "<Report><Title>借款单</Title></Report>", "t34-u1" },
                new[] { read.PrintTemplateID, read.PrintTemplateName, read.PrintTemplateData, read.CreatorUserID });
            // CreateDT is filled in on save even though the template did not set it.
            Assert.NotEqual(DateTime.MinValue, read.CreateDT);

            template.PrintTemplateName = "借款单(公司)";
            Assert.True(Manager.PrintTemplateUpdate(template));
            Assert.True(Manager.PrintTemplateAdd(new PrintTemplate { PrintTemplateID = "t34-pt2", PrintTemplateCode = "T34JK", PrintTemplateName = "借款单(项目)", IsValid = true, OrgID = "t34-proj" }));
            // The project's template now sits nearer to t34-sec than the company's, so it wins.
            Assert.Equal("t34-pt2", Manager.PrintTemplateGet("t34-sec", "T34JK").PrintTemplateID);
            // t34-proj2 has no template, so the company's template still applies.
            Assert.Equal("借款单(公司)", Manager.PrintTemplateGet("t34-proj2", "T34JK").PrintTemplateName);

            // The company has this code and version already.
            template.PrintTemplateID = "t34-pt3";
            // Re-adding the same code and version for the company throws, even with a new ID.
            Assert.ThrowsAny<Exception>(() => Manager.PrintTemplateAdd(template));

            Assert.True(Manager.PrintTemplateDelete("t34-pt1,t34-pt2"));
            Assert.Null(Manager.PrintTemplateGet("t34-sec", "T34JK"));
        }

        [Fact]
        public void MergedApprovalTakesTheWaitingTasksOfTheOrganisations()
        {
            // With org t34-proj only t34-task1 comes back, with its workflow code and the
            // employee's name.
            DataTable tasks = Manager.SettleMergeApprove("t34-task1,t34-task2,t34-task3", "t34-proj");
            DataRow task = tasks.Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "t34-task1", "T34-JK-001", "T34张会计" }, new[] { task["WFTaskInstanceID"], task["WFInstanceCode"], task["EmployeeName"] });
            // With no org, two of the three tasks are returned.
            Assert.Equal(2, Manager.SettleMergeApprove("t34-task1,t34-task2,t34-task3", null).Rows.Count);
        }
    }
}
