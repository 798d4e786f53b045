/*
 * Exercises form template storage end to end through BPMManager, with some calls through
 * FormObjectManager, AuthorizationWrapperManager, TestDatabase and RENREVANService. Each test adds
 * its own templates under ids prefixed ft-, links any workflow rows it needs with REPLACE INTO,
 * and reads the results back through several lookups. The delete test shows that a template's
 * items, extensions, indicators and groups go with it, unless a form instance refers to the
 * template. Rights are set through the claim API, the permission calls or the FormClaimSet
 * procedure, and are read back per task template or task instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.ObjectManager;
using JalriMex.BPMObjectWrapper;
using JalriMex.DraviTec;
using JalriMex.FormObject;
using JalriMex.ObjectBase;
using JalriMex.Service.Utility;
using LORROVAN.Manager;
using Xunit;
using V2 = JalriMex.FormObject_V2;

namespace JalriMex.Tests
{
    /// <summary>Form templates, items, extensions, template indicators, step rights and the V2 designer (db/340): 015's BPMManager → BPMService → 009.</summary>
    public class FormTemplateTests : IClassFixture<ServerHostFixture>
    {
        /// <summary>
        /// Id of a business type whose name, 费用报销, is read back through the template.
        /// </summary>
        const string BisType = "10000000-0000-0000-0000-000000000001";

        /// <summary>
        /// Shorthand for the shared BPMManager instance.
        /// </summary>
        static BPMManager Bpm { get { return BPMManager.Manager; } }

        /// <summary>
        /// Items get ItemName F plus order and DisplayName 字段 plus order, so a read shows which
        /// item came back. When sub is given, the item points at a subform template.
        /// </summary>
        static FormTemplateItemWrapper Item(string id, string template, int order, string sub = null)
        {
            return new FormTemplateItemWrapper(new FormTemplateItem { FormTemplateItemID = id, FormTemplateID = template, ListOrder = order,
                ItemName = "F" + order, DisplayName = "字段" + order, ItemType = FieldTypeEnum.字典, DataSource = DataSource.Indicator, SubFormTemplateID = sub });
        }

        /// <summary>
        /// A template with only an id and a name, which is enough for the tests that hang parts on
        /// it.
        /// </summary>
        static void AddTemplate(string id, string name)
        {
            Bpm.AddFormTemplate(new[] { new FormTemplateWrapper(new FormTemplate { FormTemplateID = id, FormTemplateName = name }) });
        }

        [Fact]
        public void FormTemplatesAreAddedReadAndRenamedThroughBPMService()
        {
            // CreateDT is left unset, and the read below finds today's date, set on the server.
            Bpm.AddFormTemplate(new[] { new FormTemplateWrapper(new FormTemplate { FormTemplateID = "ft-a", FormTemplateCode = "FT-A", FormTemplateName = "报销单",
                WFBisTypeID = BisType, FormTemplateStatus = TemplateStatus.已发布, CreateUserID = "ft-u", IsExternalForm = true }) });
            FormTemplate read = Bpm.GetFormTemplateByID("ft-a").Single().OriginalFormTemplate;
            Assert.Equal("报销单", read.FormTemplateName);
            Assert.Equal(TemplateStatus.已发布, read.FormTemplateStatus);
            // WFBisTypeName is not sent. It is looked up from WFBisTypeID.
            Assert.Equal("费用报销", read.WFBisTypeName);
            Assert.True(read.IsExternalForm);
            Assert.Equal(DateTime.Today, read.CreateDT.Date);

            // The whole object read back is sent again with one change. The name is then changed
            // by the narrower call.
            read.FormTemplateCode = "FT-A2";
            Assert.True(Bpm.UpdateFormTemplate(new[] { new FormTemplateWrapper(read) }));
            Assert.True(Bpm.UpdateFormTemplateName("ft-a", "差旅报销单"));
            read = Bpm.GetFormTemplateByID("ft-a").Single().OriginalFormTemplate;
            Assert.Equal("FT-A2", read.FormTemplateCode);
            Assert.Equal("差旅报销单", read.FormTemplateName);
            Assert.Contains(Bpm.GetFormTemplateByBisTypeID(BisType), t => t.OriginalFormTemplate.FormTemplateID == "ft-a");
            // GetFormTemplate filters by CreateUserID, so ft-u finds the template and ft-nobody
            // does not.
            Assert.Contains(Bpm.GetFormTemplate("ft-u"), t => t.OriginalFormTemplate.FormTemplateID == "ft-a");
            Assert.DoesNotContain(Bpm.GetFormTemplate("ft-nobody"), t => t.OriginalFormTemplate.FormTemplateID == "ft-a");

            // FormTemplateName is VARCHAR(200): the procedure's error comes back as false.
            Assert.False(Bpm.UpdateFormTemplateName("ft-a", new string('x', 300)));
        }

        [Fact]
        public void FormsOfAWorkflowAreReadFromItsTemplateAndItsTaskInstances()
        {
            AddTemplate("ft-w", "请款单");
            // The template's form is granted as 010's MainViewModel.SaveWFtemplateFormPermission grants it.
            Assert.True(AuthorizationWrapperManager.Manager.OperationRightByBatch(new[] { new RightEntity { IdentityID = "ft-wf", IdentityType = IdentityType.WFTemplate,
                ResourceType = ResourceType.FormTemplate, ResourceID = "ft-w", ClaimRight = RightType.拥有, ActionType = RightActionType.AddRight } }));
            // Adds a workflow template, its instance and a task instance, so the task-instance
            // lookup can climb up to ft-wf.
            TestDatabase.Execute("REPLACE INTO WFTemplate (WFTemplateID, WFTemplateName) VALUES ('ft-wf', '请款');" +
                "REPLACE INTO WFInstance (WFInstanceID, WFTemplateID) VALUES ('ft-wi', 'ft-wf');" +
                "REPLACE INTO WFTaskInstance (WFTaskInstanceID, WFInstanceID, WFTaskTemplateID) VALUES ('ft-wk', 'ft-wi', 'ft-wt')");

            Assert.Equal("ft-w", Bpm.GetFormTemplateListByWFTemplateID("ft-wf").Single().OriginalFormTemplate.FormTemplateID);
            Assert.Equal("ft-w", Bpm.GetFormTemplatesByWFTemlateID("ft-wf").Single().OriginalFormTemplate.FormTemplateID);
            Assert.Equal("ft-w", Bpm.GetFromTemplateByWFTaskInstanceId("ft-wk").Single().OriginalFormTemplate.FormTemplateID);
            // This lookup returns one template, not a list.
            Assert.Equal("请款单", Bpm.GetFormTemplateByWFTemplateId("ft-wf").FormTemplateName);
            // An unknown workflow template gives an empty list.
            Assert.Empty(Bpm.GetFormTemplateListByWFTemplateID("ft-none"));
        }

        [Fact]
        public void DeletingATemplateDeletesItsPartsUnlessAFormInstanceUsesIt()
        {
            // The template gets one of each part: an item, an extension, an indicator and an item
            // group.
            AddTemplate("ft-d", "删");
            Bpm.AddFormTemplateItem(new[] { Item("ft-d1", "ft-d", 1) });
            Bpm.AddFormTemplateEx(new[] { new FormTemplateEx { FormTemplateExID = "ft-dx", FormTemplateID = "ft-d", ExtendType = "Print" } });
            FormObjectManager.ManagerInstance().AddFormTemplateIndicator(new[] { new FormTemplateIndicator { FormTemplateIndicatorID = "ft-di", FormTemplateID = "ft-d", IndicatorID = "n" } });
            Bpm.AddFormTemplateItemGroups(new[] { new V2.FormItemGroup { FormItemGroupID = "ft-dg", FormTemplateID = "ft-d" } });

            // The delete by id removes the template and every part checked below.
            Assert.True(Bpm.DeleteFormTemplate("ft-d"));
            Assert.Empty(Bpm.GetFormTemplateByID("ft-d"));
            Assert.Empty(Bpm.GetFormTemplateItemByFormTemplateId("ft-d"));
            Assert.Empty(Bpm.GetFormTemplateEx("ft-d"));
            Assert.Empty(FormObjectManager.ManagerInstance().GetFormTemplateIndicatorByFormTemplate("ft-d"));
            Assert.Empty(Bpm.GetFormItemGroupsByFormTemplateId("ft-d"));

            AddTemplate("ft-u1", "用");
            // A form instance now refers to ft-u1.
            TestDatabase.Execute("REPLACE INTO FormInstance (FormInstanceID, FormTemplateID) VALUES ('ft-ui', 'ft-u1')");
            // This overload takes the wrappers read by GetFormTemplateByID. It and the V2 delete
            // both refuse, and the template stays.
            Assert.False(Bpm.DeleteFormTemplate(Bpm.GetFormTemplateByID("ft-u1")));
            Assert.False(Bpm.DeleteFormtemplateV2("ft-u1").success);
            Assert.Single(Bpm.GetFormTemplateByID("ft-u1"));
        }

        [Fact]
        public void TemplateExtensionsAreAddedReadUpdatedAndDeleted()
        {
            AddTemplate("ft-x", "扩展");
            // Extends holds the extension's text as given.
            Assert.True(Bpm.AddFormTemplateEx(new[] { new FormTemplateEx { FormTemplateExID = "ft-x1", FormTemplateID = "ft-x", ExtendType = "Print", Extends = "<a/>" } }));
            FormTemplateEx ex = Bpm.GetFormTemplateEx("ft-x").Single();
            Assert.Equal("<a/>", ex.Extends);
            // LastUpdateTime is set on the server at the time of the add.
            Assert.Equal(DateTime.Today, ex.LastUpdateTime.Date);

            ex.Extends = "<b/>";
            Assert.True(Bpm.UpdateFormTemplateEx(new[] { ex }));
            Assert.Equal("<b/>", Bpm.GetFormTemplateEx("ft-x").Single().Extends);
            // Deletion is by extension id, not by template id.
            Assert.True(Bpm.DeleteFormTemplateEx("ft-x1"));
            Assert.Empty(Bpm.GetFormTemplateEx("ft-x"));
        }

        [Fact]
        public void ItemsKeepTheirOrderAndSubFormsAndAnIdUsedAlreadyIsRefused()
        {
            AddTemplate("ft-i", "明细");
            AddTemplate("ft-is", "明细子表");
            // Items go in out of order, and the read returns them by ListOrder.
            Bpm.AddFormTemplateItem(new[] { Item("ft-i3", "ft-i", 3, "ft-is"), Item("ft-i1", "ft-i", 1), Item("ft-i2", "ft-i", 2, "ft-is") });
            var items = Bpm.GetFormTemplateItemByFormTemplateId("ft-i").Select(i => i.OriginalFormTemplateItem).ToList();
            Assert.Equal(new[] { "ft-i1", "ft-i2", "ft-i3" }, items.Select(i => i.FormTemplateItemID));
            Assert.Equal(FieldTypeEnum.字典, items[0].ItemType);
            Assert.Equal(DataSource.Indicator, items[0].DataSource);
            Assert.Equal("字段1", FormObjectManager.ManagerInstance().GetFormTemplateItemByID("ft-i1").DisplayName);

            // ft-i2 and ft-i3 both point at ft-is, yet the subform comes back once. Its ListOrder
            // is 2, that of ft-i2, not ft-i3's 3.
            SubFormTemplate sub = Bpm.GetSubFormTemplateByFormTemplateID("ft-i").Single().OriginalSubFormTemplate;
            Assert.Equal("明细子表", sub.FormTemplateName);
            Assert.Equal(2, sub.ListOrder);

            // The update sends the whole item read back, with two fields changed.
            items[0].DisplayName = "金额";
            items[0].IsSum = true;
            Assert.True(Bpm.UpdateFormTemplateItem(new[] { new FormTemplateItemWrapper(items[0]) }));
            FormTemplateItem read = FormObjectManager.ManagerInstance().GetFormTemplateItemByID("ft-i1");
            Assert.Equal("金额", read.DisplayName);
            Assert.True(read.IsSum);
            // Ids joined by , delete ft-i1 and ft-i3, leaving ft-i2.
            Assert.True(Bpm.DeleteFormteplateItem("ft-i1,ft-i3"));
            Assert.Equal("ft-i2", Bpm.GetFormTemplateItemByFormTemplateId("ft-i").Single().OriginalFormTemplateItem.FormTemplateItemID);

            // ft-i2 still exists, so adding it again, even with another order, raises a SQL fault.
            Assert.Throws<FaultException<CYSqlFault>>(() => Bpm.AddFormTemplateItem(new[] { Item("ft-i2", "ft-i", 5) }));
        }

        [Fact]
        public void ItemExtensionsOfATypeAreAddedOnceThenUpdated()
        {
            AddTemplate("ft-e", "扩展项");
            Bpm.AddFormTemplateItem(new[] { Item("ft-e1", "ft-e", 1) });
            // Adding the same item and ExtendType twice keeps one row, which holds the later
            // value.
            Assert.True(Bpm.AddFormTemplateItemEx(new[] { new FormTemplateItemEx { FormTemplateItemID = "ft-e1", ExtendType = "Style", Extends = "red" } }));
            Assert.True(Bpm.AddFormTemplateItemEx(new[] { new FormTemplateItemEx { FormTemplateItemID = "ft-e1", ExtendType = "Style", Extends = "blue" } }));
            FormTemplateItemEx ex = Bpm.GetFormTemplateItemEx("ft-e1").Single();
            Assert.Equal("blue", ex.Extends);

            ex.Extends = "green";
            Assert.True(Bpm.UpdateFormTemplateItemEx(new[] { ex }));
            Assert.Equal("green", Bpm.GetFormTemplateItemEx("ft-e1").Single().Extends);
            // The delete matches on item id and ExtendType, so Extends is not needed.
            Assert.True(Bpm.DeleteFormTemplateItemEx(new[] { new FormTemplateItemEx { FormTemplateItemID = "ft-e1", ExtendType = "Style" } }));
            Assert.Empty(Bpm.GetFormTemplateItemEx("ft-e1"));
        }

        [Fact]
        public void TemplateIndicatorsAreAddedReadUpdatedAndDeleted()
        {
            FormObjectManager m = FormObjectManager.ManagerInstance();
            Bpm.AddFormTemplate(new[] { new FormTemplateWrapper(new FormTemplate { FormTemplateID = "ft-n", FormTemplateName = "指标", CreateUserID = "ft-nu" }) });
            // The template's CreateUserID ft-nu lets GetFormTemplateIndicator find this indicator
            // by user.
            m.AddFormTemplateIndicator(new[] { new FormTemplateIndicator { FormTemplateIndicatorID = "ft-n1", FormTemplateID = "ft-n", IndicatorID = "ind1", IsFill = true } });
            FormTemplateIndicator read = m.GetFormTemplateIndicatorByFormTemplate("ft-n").Single();
            Assert.Equal("ind1", read.IndicatorID);
            Assert.True(read.IsFill);
            Assert.Equal("ft-n1", m.GetFormTemplateIndicator("ft-nu").Single().FormTemplateIndicatorID);

            read.IsInWF = true;
            // The object read back is updated and then deleted as a whole.
            Assert.True(m.UpdateFormTemplateIndicator(new[] { read }));
            Assert.True(m.GetFormTemplateIndicatorByFormTemplate("ft-n").Single().IsInWF);
            Assert.True(m.DeleteFormTemplateIndicator(new[] { read }));
            Assert.Empty(m.GetFormTemplateIndicatorByFormTemplate("ft-n"));
        }

        [Fact]
        public void AStepsRightsOnItemsAreItsTaskTemplatesClaims()
        {
            AddTemplate("ft-p", "权限");
            AddTemplate("ft-q", "他表");
            Bpm.AddFormTemplateItem(new[] { Item("ft-p1", "ft-p", 1), Item("ft-p2", "ft-p", 2), Item("ft-q1", "ft-q", 1) });
            // Here the workflow template names ft-p in its FormTemplateID column, and task
            // instance ft-pk runs task template ft-pt.
            TestDatabase.Execute("REPLACE INTO WFTemplate (WFTemplateID, FormTemplateID) VALUES ('ft-pwf', 'ft-p');" +
                "REPLACE INTO WFInstance (WFInstanceID, WFTemplateID) VALUES ('ft-pwi', 'ft-pwf');" +
                "REPLACE INTO WFTaskInstance (WFTaskInstanceID, WFInstanceID, WFTaskTemplateID) VALUES ('ft-pk', 'ft-pwi', 'ft-pt')");

            // Stores rights for task template ft-pt on items of template ft-p: 读写 and required for
            // ft-p1, 隐藏 for ft-p2.
            Assert.True(Bpm.AddFormIndicatorPermission("ft-p", "ft-pt", new[] {
                new IndicatorPermissionWrapper(new IndicatorPermission { FormTemplateItemID = "ft-p1", ClaimRight = RightType.读写, IsFill = true }),
                new IndicatorPermissionWrapper(new IndicatorPermission { FormTemplateItemID = "ft-p2", ClaimRight = RightType.隐藏 }) }));
            // The read by task instance goes through ft-pk to task template ft-pt, and rights come
            // back in item order.
            var rights = Bpm.GetIndicatorPermissionByTaskInstanceID("ft-pk", "ft-p").Select(p => p.OriginalIndicatorPermission).ToList();
            Assert.Equal(new[] { RightType.读写, RightType.隐藏 }, rights.Select(p => p.ClaimRight).ToArray());
            // ItemName here holds the item's DisplayName 字段1, not its ItemName F1.
            Assert.Equal("字段1", rights[0].ItemName);
            Assert.True(rights[0].IsFill);
            // The read by template and identity lists every item with its right, and the last,
            // ft-p2, is 隐藏.
            Assert.Equal(RightType.隐藏, Bpm.GetFormTemplateItemByFormTemplateID("ft-p", "ft-pt", "WFTaskTemplate").Last().ClaimRight);
            // The task-instance item read leaves out ft-p2, whose right is 隐藏, and gives ft-p1
            // with its right.
            var seen = Bpm.GetFormTemplateItemByTaskInstanceID("ft-pk").Select(i => i.OriginalFormTemplateItem).ToList();
            Assert.Equal("ft-p1", seen.Single().FormTemplateItemID);
            Assert.Equal(RightType.读写, seen.Single().ClaimRight);

            // Only IsInWF is set on the item sent.
            Assert.True(Bpm.UpdateFormTemplateItemPermission(new[] { new FormTemplateItemWrapper(new FormTemplateItem { FormTemplateItemID = "ft-p1", IsInWF = true }) }));
            FormTemplateItem item = FormObjectManager.ManagerInstance().GetFormTemplateItemByID("ft-p1");
            Assert.True(item.IsInWF);
            // The item's own IsFill stays false, because the IsFill given with the right belongs
            // to the permission, not the item.
            Assert.False(item.IsFill);

            // ft-q1 belongs to ft-q, not ft-p, so the right is refused with a SQL fault.
            Assert.Throws<FaultException<CYSqlFault>>(() => Bpm.AddFormIndicatorPermission("ft-p", "ft-pt",
                new[] { new IndicatorPermissionWrapper(new IndicatorPermission { FormTemplateItemID = "ft-q1" }) }));
        }

        [Fact]
        public void DesignerV2SavesTemplatesGroupsAndItems()
        {
            // V2 calls answer with a response object whose success field reports the outcome.
            Assert.True(Bpm.AddFormTemplateV2(new V2.FormTemplate { FormTemplateID = "ft-v", FormTemplateName = "表单2", CreateUserID = "ft-vu", Description = "说明",
                FormTemplateStatus = V2.TemplateStatus.已发布 }).success);
            V2.FormTemplate read = Bpm.GetFormTemplateByFormTemplateId("ft-v");
            Assert.Equal("说明", read.Description);
            Assert.Equal(V2.TemplateStatus.已发布, read.FormTemplateStatus);
            // The V2 update takes XML and changes only the fields it holds. JSFunction is set, and
            // Description, absent here, is kept.
            Assert.True(Bpm.UpdateFormTemplateV2("<root><FormTemplate><FormTemplateID>ft-v</FormTemplateID><JSFunction>f()</JSFunction></FormTemplate></root>").success);
            // The list by user finds templates by CreateUserID ft-vu.
            read = Bpm.GetFormTemplateListByUserId("ft-vu").Single(t => t.FormTemplateID == "ft-v");
            Assert.Equal("f()", read.JSFunction);
            Assert.Equal("说明", read.Description);

            // Groups are added with GroupOrder 2 before 1, and the read returns them by
            // GroupOrder.
            Assert.True(Bpm.AddFormTemplateItemGroups(new[] {
                new V2.FormItemGroup { FormItemGroupID = "ft-vg2", FormTemplateID = "ft-v", GroupName = "明细", GroupType = V2.GroupType.Table, GroupOrder = 2 },
                new V2.FormItemGroup { FormItemGroupID = "ft-vg1", FormTemplateID = "ft-v", GroupName = "基本", GroupType = V2.GroupType.Card, GroupOrder = 1 } }).success);
            Assert.True(Bpm.AddFormTemplateItemsV2(new[] {
                new V2.FormTemplateItem { FormTemplateItemID = "ft-vi2", FormTemplateID = "ft-v", FormItemGroupID = "ft-vg2", ControlType = V2.ControlType.MoneyField, SumType = V2.SumType.sum },
                new V2.FormTemplateItem { FormTemplateItemID = "ft-vi1", FormTemplateID = "ft-v", FormItemGroupID = "ft-vg1", ControlType = V2.ControlType.DateField, IsWF = true, IsFill = true } }).success);
            Assert.Equal(new[] { "ft-vg1", "ft-vg2" }, Bpm.GetFormItemGroupsByFormTemplateId("ft-v").Select(g => g.FormItemGroupID));
            Assert.Equal(new[] { "ft-vi1", "ft-vi2" }, Bpm.GetFormTemplateItemsByFormTemplateId("ft-v").Select(i => i.FormTemplateItemID));
            V2.FormTemplateItem item = Bpm.GetFormTemplateItemByIDV2("ft-vi1");
            Assert.Equal(V2.ControlType.DateField, item.ControlType);
            Assert.True(item.IsWF);
            Assert.Equal(V2.SumType.sum, Bpm.GetFormTemplateItemByIDV2("ft-vi2").SumType);

            // 006's region list and 001's group read.
            AuthorizationManagerClaim("ft-vt", "ft-vg1", RightType.隐藏);
            // Gives task template ft-vt the right 隐藏 on group ft-vg1, then reads the groups for
            // that identity through the named procedure. The parameters go by name, as strings.
            CYResponse<DataTable> groups = Bpm.ExecuteProcedure("P1GetGroupByFormTemplateID", new Dictionary<string, string> {
                { "p_FormTemplateID", "ft-v" }, { "p_IdentityID", "ft-vt" }, { "p_IdentityType", "WFTaskTemplate" } });
            Assert.True(groups.success, groups.msg);
            // Row 0 is ft-vg1, the Card group with GroupOrder 1. ClaimRight is boxed as a short,
            // since unboxing to short needs exactly that type, and GroupType comes back as the
            // enum's name.
            Assert.Equal((short)RightType.隐藏, (short)groups.Data.Rows[0]["ClaimRight"]);
            Assert.Equal("Card", groups.Data.Rows[0]["GroupType"]);
            // 001's reader of the same template's groups finds both.
            Assert.Equal(2, RENREVANService.Instance.GetFormItemGroup("ft-v").Rows.Count);

            // Deleting group ft-vg2 and item ft-vi2 leaves one of each.
            Assert.True(Bpm.DeleteFormItemGroups("ft-vg2").success);
            Assert.True(Bpm.DeleteFormteplateItemV2("ft-vi2").success);
            Assert.Equal("ft-vg1", Bpm.GetFormItemGroupsByFormTemplateId("ft-v").Single().FormItemGroupID);
            Assert.Equal("ft-vi1", Bpm.GetFormTemplateItemsByFormTemplateId("ft-v").Single().FormTemplateItemID);
            Assert.True(Bpm.DeleteFormtemplateV2("ft-v").success);
            // After the delete, the lookup returns null rather than throwing.
            Assert.Null(Bpm.GetFormTemplateByFormTemplateId("ft-v"));
        }

        /// <summary>The right as 006 saves it: a claim of the task template on the group.</summary>
        static void AuthorizationManagerClaim(string taskTemplate, string group, RightType right)
        {
            // FormClaimSet is called with the task template as identity, the group as resource and
            // the right as a short. The other two arguments are fixed.
            TestDatabase.Execute("CALL FormClaimSet(4, @p0, -1, @p1, @p2)", taskTemplate, group, (short)right);
        }
    }
}
