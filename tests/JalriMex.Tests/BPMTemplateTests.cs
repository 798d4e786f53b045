/*
 * Exercises the workflow-template manager against the test database. Each fact seeds or clears
 * rows with raw SQL, calls BPMManager.Manager with wrapper objects, then reads back through the
 * same manager to check what was stored. The shared helpers build and read templates of code
 * t26-C, and the first fact's steps build on one another in order. Ids carry the t26- prefix, and
 * list assertions filter on it or on the code, because other rows share these tables. Refused adds
 * and deletes surface as FaultException<CYSqlFault>.
 */
using System;
using System.Linq;
using System.ServiceModel;
using JalriMex.AuthorizationObject;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.DraviTec;
using JalriMex.Service.Utility;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// Workflow templates, task templates with their options and route rules, business types and
    /// start rights (db/320_bpm_templates.sql), through 015's BPMManager and the services. Ids t26-*.
    /// </summary>
    public class BPMTemplateTests : IClassFixture<ServerHostFixture>
    {
        /// <summary>
        /// Business type id that Template puts on every template; Read expects its name to come
        /// back as 费用报销, so that row must already exist in the database.
        /// </summary>
        const string FYBX = "10000000-0000-0000-0000-000000000001";

        /// <summary>
        /// Every call in these facts goes through this one static property, so the facts share the
        /// manager's instance and the database.
        /// </summary>
        static BPMManager Bpm { get { return BPMManager.Manager; } }

        /// <summary>
        /// Builds an unpublished template (IsValid false) of code t26-C whose name carries the
        /// version; ver "1.0.9" gives the name "报销 1.0.9", which the first assertion after adding
        /// checks.
        /// </summary>
        static WFTemplateWrapper Template(string id, string ver)
        {
            return new WFTemplateWrapper(new WFTemplate { WFTemplateID = id, WFBisTypeID = FYBX, WFTemplateCode = "t26-C", WFTemplateName = "报销 " + ver,
                WFTemplateVer = ver, CreateUserID = "t26-u", CreateDeptID = "t26-o", WFTemplateStatus = 1, IsValid = false, WFLoadXaml = "<x/>" });
        }

        /// <summary>
        /// Single throws unless exactly one template has code t26-C and this version, so each read
        /// also checks that the pair is unique.
        /// </summary>
        static WFTemplate Read(string ver) { return Bpm.GetWFTemplate("t26-C", ver).Single().OriginalWFTemplate; }

        [Fact]
        public void WorkflowTemplatesAreAddedUpdatedPublishedAndListed()
        {
            // Removes earlier t26-w templates and the t26-ud1 duty with its grants, then inserts
            // that duty linking user t26-u1 to organisation t26-o, which the user-based lists
            // below rely on.
            TestDatabase.Execute("DELETE FROM WFTemplate WHERE WFTemplateID LIKE 't26-w%'; DELETE FROM CYUserDuty WHERE UserDutyID = 't26-ud1';" +
                "DELETE FROM UserBisType WHERE UserDutyID = 't26-ud1';" +
                "INSERT INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID) VALUES ('t26-ud1', 't26-u1', 't26-o', 't26-p')");
            // Compared as plain text, "1.0.9" sorts above "1.0.10"; the later assertions expect
            // t26-w10 to be the highest version, which text order would not give.
            Bpm.AddWFTemplates(new[] { Template("t26-w9", "1.0.9"), Template("t26-w10", "1.0.10") });
            WFTemplate t = Read("1.0.9");
            Assert.Equal("报销 1.0.9", t.WFTemplateName);
            // Template never sets this name, so the value must come from the business type row
            // that FYBX points to.
            Assert.Equal("费用报销", t.WFBisTypeName);
            Assert.Equal("<x/>", t.WFLoadXaml);
            Assert.False(t.IsValid);
            // No WFInstance row refers to the template yet; IsUsed turns true below once one does.
            Assert.False(t.IsUsed);
            Assert.NotNull(t.CreateDT);

            t.WFTemplateName = "差旅报销";
            // The object read back is sent whole, so every field but the new name goes back
            // unchanged.
            Assert.True(Bpm.UpdateWFTemplate(new[] { new WFTemplateWrapper(t) }));
            Assert.Equal("差旅报销", Read("1.0.9").WFTemplateName);
            // A code and version stand once.
            Assert.Throws<FaultException<CYSqlFault>>(() => Bpm.AddWFTemplates(new[] { Template("t26-w11", "1.0.9") }));

            // By code the highest published version is found; one withdrawn is no longer found.
            Assert.Empty(Bpm.GetWFTemplate("t26-C", null));
            // The return value counts the templates changed: one id gives 1.
            Assert.Equal(1, Bpm.ReleaseWFTemplate("t26-w9", true));
            // A null version finds only published templates, so t26-w9 is found now where nothing
            // was before.
            Assert.Equal("t26-w9", Bpm.GetWFTemplate("t26-C", null).Single().OriginalWFTemplate.WFTemplateID);
            // Ids are comma-separated; t26-w9 was already published and still counts, so the
            // result is 2, not 1.
            Assert.Equal(2, Bpm.ReleaseWFTemplate("t26-w9,t26-w10", true));
            // With both versions published, the code lookup returns only the higher one, t26-w10.
            Assert.Equal("t26-w10", Bpm.GetWFTemplatesByCode("t26-C").Single().OriginalWFTemplate.WFTemplateID);
            // false withdraws the template and clears IsValid, as the next line reads back.
            Assert.Equal(1, Bpm.ReleaseWFTemplate("t26-w10", false));
            Assert.False(Read("1.0.10").IsValid);
            // With 1.0.10 withdrawn, the highest published version falls back to 1.0.9.
            Assert.Equal("t26-w9", Bpm.GetWFTemplatesByCode("t26-C").Single().OriginalWFTemplate.WFTemplateID);
            // Naming the version finds a template even while it is withdrawn, unlike a null
            // version.
            Assert.Equal("t26-w10", Bpm.GetWFTemplate("t26-C", "1.0.10").Single().OriginalWFTemplate.WFTemplateID);
            // An unknown id changes nothing and returns 0 rather than raising a fault.
            Assert.Equal(0, Bpm.ReleaseWFTemplate("t26-none", true));

            // Lists: by business type (newest version first), the designer's (created by the user or
            // the user's organisation), and those the user may start (published, business type granted).
            Assert.Equal(new[] { "t26-w10", "t26-w9" }, Bpm.GetWFTemplatesByWBisID(FYBX + ",").Select(w => w.OriginalWFTemplate.WFTemplateID).Where(id => id.StartsWith("t26-")));
            // t26-u1 did not create the templates (t26-u did), but its duty in t26-o matches
            // CreateDeptID, so both templates count through the organisation.
            Assert.Equal(2, Bpm.GetWFTemplatesByUserID("t26-u1").Count(w => w.OriginalWFTemplate.WFTemplateCode == "t26-C"));
            // t26-u0 has no duty row and created nothing, so no t26-C template is listed for it.
            Assert.Empty(Bpm.GetWFTemplatesByUserID("t26-u0").Where(w => w.OriginalWFTemplate.WFTemplateCode == "t26-C"));
            // With 0 nothing is listed until the user's duty is granted the business type; with 1
            // the published t26-w9 is listed without that grant, and the withdrawn t26-w10 is left
            // out.
            Assert.Empty(Bpm.GetWFTemplates("t26-u1", 0).Where(w => w.OriginalWFTemplate.WFTemplateCode == "t26-C"));
            Assert.Equal("t26-w9", Bpm.GetWFTemplates("t26-u1", 1).Single(w => w.OriginalWFTemplate.WFTemplateCode == "t26-C").OriginalWFTemplate.WFTemplateID);
            // NewChecked true grants FYBX to duty t26-ud1, after which the 0 list shows t26-w9.
            Bpm.UpdateUserBizTypeAuthorize(new[] { new UserBisType { UserDutyID = "t26-ud1", WFBisTypeID = FYBX, NewChecked = true } }.ToList());
            Assert.Equal("t26-w9", Bpm.GetWFTemplates("t26-u1", 0).Single(w => w.OriginalWFTemplate.WFTemplateCode == "t26-C").OriginalWFTemplate.WFTemplateID);

            // A template from which an instance was started stays.
            TestDatabase.Execute("INSERT INTO WFInstance (WFInstanceID, WFTemplateID) VALUES ('t26-i1', 't26-w9')");
            // IsUsed is derived from the WFInstance row just inserted, not from a stored flag.
            Assert.True(Read("1.0.9").IsUsed);
            // The fault comes while t26-w9 has an instance started from it.
            Assert.Throws<FaultException<CYSqlFault>>(() => Bpm.DeleteWFTemplates("t26-w9,t26-w10,"));
            // Dropping the instance and the grant lets the delete go through and leaves none of
            // this fact's rows behind.
            TestDatabase.Execute("DELETE FROM WFInstance WHERE WFInstanceID = 't26-i1'; DELETE FROM UserBisType WHERE UserDutyID = 't26-ud1'");
            Assert.True(Bpm.DeleteWFTemplates("t26-w9,t26-w10,"));
            // After the delete, a lookup of both ids finds nothing.
            Assert.Empty(Bpm.GetWFTemplatesByID("t26-w9,t26-w10"));
        }

        [Fact]
        public void TaskTemplatesOptionsAndRouteRulesAreKept()
        {
            // Clears the steps of t26-w1 and the prefixed options and route rules so that the adds
            // below cannot collide.
            TestDatabase.Execute("DELETE FROM WFTaskTemplate WHERE WFTemplateID = 't26-w1'; DELETE FROM WFTaskOption WHERE WFTaskOptionID LIKE 't26-%';" +
                "DELETE FROM WFRouteExpression WHERE RouteExpressionID LIKE 't26-%'");
            // t26-k1 carries the time limit, sign rule and pass percentage checked below; t26-k2
            // has only a name and later holds the approver by duty and the route rules.
            Bpm.AddWFTaskTemplates(new[] {
                new WFTaskTemplateWrapper(new WFTaskTemplate { WFTaskTemplateID = "t26-k1", WFTemplateID = "t26-w1", WFTaskTemplateName = "部门审批", TimeLimit = 2, TimeLimitUnit = "D", SignCheck = EnumSignCheck.简单多数, PassPercentage = 50, IsValid = true }),
                new WFTaskTemplateWrapper(new WFTaskTemplate { WFTaskTemplateID = "t26-k2", WFTemplateID = "t26-w1", WFTaskTemplateName = "分支判断" }) });
            // A step is found by its template id together with its name.
            WFTaskTemplate k = Bpm.GetWFTaskTemplatesByTemplateIDAndName("t26-w1", "部门审批").Single().OriginalWFTaskTemplate;
            Assert.Equal(new[] { 2, 50 }, new[] { k.TimeLimit, k.PassPercentage });
            Assert.Equal(EnumSignCheck.简单多数, k.SignCheck);
            Assert.Equal(2, Bpm.GetWFTaskTemplates("t26-w1").Count());
            k.Description = "两日内";
            Assert.True(Bpm.UpdateWFTaskTemplates(new[] { new WFTaskTemplateWrapper(k) }));
            Assert.Equal("两日内", Bpm.GetWFTaskTemplatesByIDs("t26-k1").Single().OriginalWFTaskTemplate.Description);

            // The approver of a step, and the approvers of the template's steps by type.
            Assert.True(Bpm.UpdateWFTaskTemplateByID("t26-k1", "t26-o", "t26-p", "admin-none"));
            // The fifth argument is stored as OrgFormItems, and the empty user argument leaves
            // t26-k2 as an approver by organisation and duty.
            Assert.True(Bpm.UpdateNewWFTaskTemplateByID("t26-k2", "t26-o", "t26-p", "", "Dept"));
            Assert.Equal("Dept", Bpm.GetWFTaskTemplatesByIDs("t26-k2").Single().OriginalWFTaskTemplate.OrgFormItems);
            Assert.Equal("t26-k1", Bpm.GetApproverList("t26-w1", "User").Single().OriginalApprover.Resources);
            // The "1" list holds only t26-k2, with the organisation and duty set above and the
            // type Duty.
            var duty = Bpm.GetApproverList("t26-w1", "1").Single().OriginalApprover;
            Assert.Equal(new[] { "t26-k2", "t26-o", "t26-p" }, new[] { duty.TaskTemplateID, duty.OrgID, duty.DutyID });
            Assert.Equal(IdentityType.Duty, duty.Type);

            // Options: add and update both save; delete by ids.
            Bpm.AddTaskOptions("t26-k1", new[] {
                new WFTaskOptionWrapper(new WFTaskOption { WFTaskOptionID = "t26-o1", WFTaskTemplateID = "t26-k1", WFTaskOptionType = "0", WFTaskOptionValue = "同意", IsValid = true }),
                new WFTaskOptionWrapper(new WFTaskOption { WFTaskOptionID = "t26-o2", WFTaskTemplateID = "t26-k1", WFTaskOptionType = "0", WFTaskOptionValue = "驳回", IsValid = true }) });
            // Both options exist now, so Single needs the id filter.
            var option = Bpm.GetTaskOptions("t26-k1").Single(o => o.OriginalWFTaskOption.WFTaskOptionID == "t26-o2").OriginalWFTaskOption;
            option.WFTaskOptionValue = "退回";
            Assert.True(Bpm.UpdateTaskOptions(new[] { new WFTaskOptionWrapper(option) }));
            // OrderBy makes the check independent of the order in which the options come back.
            Assert.Equal(new[] { "同意", "退回" }, Bpm.GetTaskOptions("t26-k1").Select(o => o.OriginalWFTaskOption.WFTaskOptionValue).OrderBy(v => v));
            Assert.True(Bpm.DeleteWFTaskOptions("t26-o1,"));
            // Deleting t26-o1 leaves only t26-o2 on the step.
            Assert.Equal("t26-o2", Bpm.GetTaskOptions("t26-k1").Single().OriginalWFTaskOption.WFTaskOptionID);

            // Route rules keep their order; after a delete the others close up.
            Bpm.UpdateWFRouteExpressions(new[] { "小额", "中额", "大额" }.Select((v, i) =>
                new WFRouteExpression { RouteExpressionID = "t26-r" + i, WFTaskTemplateID = "t26-k2", RouteExpression = "#金额# ≥ " + i, RouteValue = v, ListOrder = 2 - i }));
            // ListOrder is 2 - i, so 小额 (i = 0) gets 2, 中额 1 and 大额 0; the rules come back by
            // ListOrder: 大额, 中额, 小额.
            Assert.Equal(new[] { "大额", "中额", "小额" }, Bpm.GetWFRouteExpressions("t26-k2").Select(r => r.RouteValue));
            // Deletes 中额, which had ListOrder 1, leaving orders 0 and 2 before renumbering.
            Assert.True(Bpm.DeleteWFRouteExpressions("t26-r1"));
            // The remaining rules are renumbered without a gap: 大额 keeps 0 and 小额 moves from 2 to
            // 1.
            Assert.Equal(new[] { 0, 1 }, Bpm.GetWFRouteExpressions("t26-k2").Select(r => r.ListOrder));
            Assert.Equal(new[] { "大额", "小额" }, Bpm.GetWFRouteExpressions("t26-k2").Select(r => r.RouteValue));

            // A task template goes with its options and rules.
            Assert.True(Bpm.DeleteWFTaskTemplates("t26-k1,t26-k2,"));
            // Deleting the steps also removes the option and rules keyed to them, as the next two
            // checks show.
            Assert.Empty(Bpm.GetWFTaskTemplates("t26-w1"));
            Assert.Empty(Bpm.GetTaskOptions("t26-k1"));
            Assert.Empty(Bpm.GetWFRouteExpressions("t26-k2"));
        }

        [Fact]
        public void StepsOfATaskInstanceAreFound()
        {
            // REPLACE INTO makes the seed repeatable without deleting first. t26-k3 has
            // IsDynamicNext 1 and t26-k4 has 0; instance t26-i2 ignores t26-k4; t26-k3 has two
            // task instances, t26-ti1 with status 1 and t26-ti2 with status 0; of form t26-f, only
            // Amount is marked IsInWF.
            TestDatabase.Execute("REPLACE INTO WFTemplate (WFTemplateID, WFTemplateCode, FormTemplateID) VALUES ('t26-w2', 't26-C2', 't26-f');" +
                "REPLACE INTO WFTaskTemplate (WFTaskTemplateID, WFTemplateID, WFTaskTemplateName, IsDynamicNext) VALUES ('t26-k3', 't26-w2', '部门审批', 1), ('t26-k4', 't26-w2', '领导审批', 0);" +
                "REPLACE INTO WFTaskOption (WFTaskOptionID, WFTaskTemplateID, WFTaskOptionValue) VALUES ('t26-o3', 't26-k3', '同意');" +
                "REPLACE INTO WFInstance (WFInstanceID, WFTemplateID, WFInstanceName, IgnoreWFTaskTemplateID) VALUES ('t26-i2', 't26-w2', '报销', 't26-k4');" +
                "REPLACE INTO WFTaskInstance (WFTaskInstanceID, WFInstanceID, WFTaskTemplateID, OperatorID, OrgID, DutyID, WFTaskInstanceStatus) VALUES" +
                "  ('t26-ti1', 't26-i2', 't26-k3', '00000000-0000-0000-0000-000000000000', 't26-o', 't26-p', 1), ('t26-ti2', 't26-i2', 't26-k3', 't26-u9', 't26-o', 't26-p', 0);" +
                "REPLACE INTO FormTemplateItem (FormTemplateItemID, FormTemplateID, ItemName, ListOrder, IsInWF) VALUES ('t26-fi1', 't26-f', 'Amount', 1, 1), ('t26-fi2', 't26-f', 'Memo', 2, 0)");
            // A task whose step lets the approver choose the next one.
            Assert.True(Bpm.GetWFTaskTemplate("t26-ti1"));
            // The options are reached from the task instance through its step t26-k3, which has
            // the one option 同意.
            Assert.Equal("同意", Bpm.GetWFTaskOptionByWFTaskInstanceID("t26-ti2").Single().OriginalWFTaskOption.WFTaskOptionValue);
            // The ignored step comes from the instance's IgnoreWFTaskTemplateID, reached here from
            // a task instance.
            Assert.Equal("t26-k4", Bpm.GetIgnoreWFTaskTelates("t26-ti1").Single().OriginalWFTaskTemplate.WFTaskTemplateID);
            // The same ignored step is reached directly from the workflow instance id.
            Assert.Equal("t26-k4", Bpm.GetJumpTaskWFTemplate("t26-i2").Single().OriginalWFTaskTemplate.WFTaskTemplateID);
            // Who handled the step: only the completed task's operator.
            var user = Bpm.GetApprovalInfoByWFTaskTemplateID("t26-k3", "t26-i2").Single().OriginalUser;
            // Single over two task instances of t26-k3 shows that only t26-ti1 (status 1) is
            // reported; the organisation comes from the task row and the instance name from
            // WFInstance.
            Assert.Equal(new[] { "admin", "t26-o", "报销" }, new[] { user.UserName, user.OrgID, user.WFInstanceName });
            // The items of the template's form, all or those in the flow.
            Assert.Equal(new[] { "Amount", "Memo" }, Bpm.GetFormTemplateItemsByWFTaskTemplateID("t26-k3", false).Select(i => i.ItemName));
            // t26-k4 belongs to the same template, so it sees the same form; true keeps only items
            // with IsInWF set, which drops Memo.
            Assert.Equal("Amount", Bpm.GetFormTemplateItemsByWFTaskTemplateID("t26-k4", true).Single().ItemName);
            // A form granted to the template as the designer links it.
            TestDatabase.Execute("REPLACE INTO CYClaim (ClaimID, IdentityType, IdentityID, EnumValue, Resources) VALUES ('t26-c1', 8, 't26-w2', 13, 't26-f2');" +
                "REPLACE INTO FormTemplateItem (FormTemplateItemID, FormTemplateID, ItemName, ListOrder, IsInWF) VALUES ('t26-fi3', 't26-f2', 'Days', 3, 1)");
            // Once the CYClaim row ties template t26-w2 to form t26-f2, that form's Days item
            // joins Amount; Amount (ListOrder 1) comes before Days (ListOrder 3).
            Assert.Equal(new[] { "Amount", "Days" }, Bpm.GetFormTemplateItemsByWFTaskTemplateID("t26-k3", true).Select(i => i.ItemName));
        }

        [Fact]
        public void BusinessTypesAndTheRightsToStartThem()
        {
            // User t26-u2 gets two duties, both t26-p: one in t26-o and one in t26-o2.
            TestDatabase.Execute("DELETE FROM WFBisType WHERE WFBisTypeCode LIKE 't26-%'; DELETE FROM CYUserDuty WHERE UserDutyID LIKE 't26-ud%';" +
                "INSERT INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID) VALUES ('t26-ud2', 't26-u2', 't26-o', 't26-p'), ('t26-ud3', 't26-u2', 't26-o2', 't26-p')");
            // The finally block removes this fact's business types, grants, template and duties
            // even when an assertion fails first.
            try
            {
                // AddWFBisTypes returns the types it added, and the next line checks them in input
                // order.
                var added = Bpm.AddWFBisTypes(new[] { new WFBisTypeWrapper(new WFBisType { WFBisTypeID = "t26-b1", WFBisTypeCode = "t26-B1", WFBisTypeName = "采购", GroupName = "行政", IsValid = true }),
                    new WFBisTypeWrapper(new WFBisType { WFBisTypeID = "t26-b2", WFBisTypeCode = "t26-B2", WFBisTypeName = "用车", IsValid = true }) })
                    .Select(b => b.OriginalWFBusinessType).ToList();
                Assert.Equal(new[] { "采购", "用车" }, added.Select(b => b.WFBisTypeName));
                WFBisType b1 = Bpm.GetAllWFBisTypes().Single(b => b.OriginalWFBusinessType.WFBisTypeID == "t26-b1").OriginalWFBusinessType;
                Assert.Equal("行政", b1.GroupName);
                b1.WFBisTypeName = "办公采购";
                // The object read back is sent whole, so only the name changes.
                Assert.True(Bpm.UpdateWFBisTypes(new[] { new WFBisTypeWrapper(b1) }));
                Assert.Equal("办公采购", Bpm.GetAllWFBisTypes().Single(b => b.OriginalWFBusinessType.WFBisTypeID == "t26-b1").OriginalWFBusinessType.WFBisTypeName);
                // A code stands once.
                Assert.Throws<FaultException<CYSqlFault>>(() => Bpm.AddWFBisTypes(new[] { new WFBisTypeWrapper(new WFBisType { WFBisTypeCode = "t26-B1", WFBisTypeName = "重复" }) }));

                // b1 granted to the user in t26-o, b2 to the duty t26-p in t26-o2.
                TestDatabase.Execute("INSERT INTO DutyBisType (DutyBizTypeID, DutyID, OrgID, WFBisTypeID) VALUES ('t26-g1', 't26-p', 't26-o2', 't26-b2')");
                // The arguments go user, duty, organisation. Every t26 entry starts unchecked and
                // carries the duty row t26-ud2, the one in t26-o.
                var list = Bpm.GetUserBisTypeByUserIDAndOrgIDAndDutyID("t26-u2", "t26-p", "t26-o").Select(b => b.OriginalUserBusinessType).ToList();
                Assert.True(list.Where(b => b.WFBisTypeID.StartsWith("t26-")).All(b => !b.Checked && b.UserDutyID == "t26-ud2"));
                var b1Right = list.Single(b => b.WFBisTypeID == "t26-b1");
                b1Right.NewChecked = true;
                // Checked false with NewChecked true grants b1 to that duty.
                Assert.True(Bpm.UpdateUserBizTypeAuthorize(new[] { b1Right }.ToList()));
                Assert.True(Bpm.GetUserBisTypeByUserIDAndOrgIDAndDutyID("t26-u2", "t26-p", "t26-o").Single(b => b.OriginalUserBusinessType.WFBisTypeID == "t26-b1").OriginalUserBusinessType.Checked);
                // In t26-o2, b2 is marked as granted through the DutyBisType row rather than to
                // the user.
                Assert.True(Bpm.GetUserBisTypeByUserIDAndOrgIDAndDutyID("t26-u2", "t26-p", "t26-o2").Single(b => b.OriginalUserBusinessType.WFBisTypeID == "t26-b2").OriginalUserBusinessType.IsDutyWFBisType);

                // The user's business types: granted to the user, or to the duty in that organisation.
                Assert.Equal(new[] { "t26-b1" }, Bpm.GetUserWFBisType("t26-u2", "t26-o", "").Select(b => b.OriginalUserBusinessType.WFBisTypeID).Where(id => id.StartsWith("t26-")));
                // Only b2 is listed in t26-o2, and only as a duty grant, because b1 was granted
                // through the duty row in t26-o.
                var inO2 = Bpm.GetUserWFBisType("t26-u2", "t26-o2", "t26-p").Select(b => b.OriginalUserBusinessType).Single(b => b.WFBisTypeID.StartsWith("t26-"));
                Assert.Equal("t26-b2", inO2.WFBisTypeID);
                Assert.True(inO2.IsDutyWFBisType && !inO2.IsUserWFBisType);
                // By user, both grants are listed; by duty, only b2, the one granted in
                // DutyBisType.
                Assert.Equal(new[] { "t26-b1", "t26-b2" }, Bpm.GetWFBisTypes(IdentityType.User, "t26-u2").Select(b => b.OriginalWFBusinessType.WFBisTypeID).Where(id => id.StartsWith("t26-")));
                Assert.Equal(new[] { "t26-b2" }, Bpm.GetWFBisTypes(IdentityType.Duty, "t26-p").Select(b => b.OriginalWFBusinessType.WFBisTypeID).Where(id => id.StartsWith("t26-")));

                b1Right.Checked = true;
                // Checked true with NewChecked false withdraws the grant: after the call no t26
                // type is listed for the user in t26-o.
                b1Right.NewChecked = false;
                Assert.True(Bpm.UpdateUserBizTypeAuthorize(new[] { b1Right }.ToList()));
                Assert.Empty(Bpm.GetUserWFBisType("t26-u2", "t26-o", "").Where(b => b.OriginalUserBusinessType.WFBisTypeID.StartsWith("t26-")));

                // A business type that a template uses stays.
                TestDatabase.Execute("REPLACE INTO WFTemplate (WFTemplateID, WFBisTypeID) VALUES ('t26-w3', 't26-b2')");
                // The fault comes while template t26-w3 refers to b2.
                Assert.Throws<FaultException<CYSqlFault>>(() => Bpm.DeleteWFBisTypesByIds("t26-b1,t26-b2,"));
                TestDatabase.Execute("DELETE FROM WFTemplate WHERE WFTemplateID = 't26-w3'");
                // With the template gone, both types delete and none is left in the full list.
                Assert.True(Bpm.DeleteWFBisTypesByIds("t26-b1,t26-b2,"));
                Assert.Empty(Bpm.GetAllWFBisTypes().Where(b => b.OriginalWFBusinessType.WFBisTypeID.StartsWith("t26-")));
            }
            finally
            {
                // Runs whether or not the asserts passed, so the next run starts without these
                // rows.
                TestDatabase.Execute("DELETE FROM WFBisType WHERE WFBisTypeCode LIKE 't26-%'; DELETE FROM DutyBisType WHERE DutyBizTypeID LIKE 't26-%';" +
                    "DELETE FROM WFTemplate WHERE WFTemplateID = 't26-w3'; DELETE FROM CYUserDuty WHERE UserDutyID IN ('t26-ud2', 't26-ud3')");
            }
        }
    }
}
