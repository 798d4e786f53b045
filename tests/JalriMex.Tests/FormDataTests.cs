/*
 * Runs form-data operations end to end through BPMManager and, in places, RENREVANService
 * directly, against tables the static constructor seeds once. Each id a test writes begins with
 * fd-, so the tests do not read each other's rows. Setup rows that the service does not write go
 * in through TestDatabase with REPLACE INTO. Most tests add what they read back. The resource,
 * dictionary and item-sort tests read seeded rows, sometimes through a resource type they add
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using JalriMex.AuthorizationObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.DraviTec;
using JalriMex.FormObject;
using JalriMex.Service.Utility;
using LORROVAN.Manager;
using Xunit;
using V2 = JalriMex.FormObject_V2;

namespace JalriMex.Tests
{
    /// <summary>
    /// Form instances, form data, attachments, resource types, resources and item sorts through 015's
    /// BPMManager → BPMService → 009 (db/350_bpm_form_data.sql), and 001's readers of the same procedures.
    /// </summary>
    public class FormDataTests : IClassFixture<ServerHostFixture>
    {
        /// <summary>
        /// A static constructor runs once, before the first use of the class, so FormDataTests.sql
        /// seeds the tables before any test here reads them.
        /// </summary>
        static FormDataTests()
        {
            TestDatabase.ExecuteFile("FormDataTests.sql");
        }

        /// <summary>
        /// Every form built here belongs to workflow instance fd-w1 and gets the code id + -code.
        /// Callers vary only the id, template and creating user.
        /// </summary>
        static FormInstance Form(string id, string template, string user)
        {
            return new FormInstance { FormInstanceID = id, WFInstanceID = "fd-w1", FormTemplateID = template, FormInstanceCode = id + "-code", CreateUserID = user, Creator = "张三" };
        }

        [Fact]
        public void FormInstancesAreAddedReadUpdatedAndDeleted()
        {
            // REPLACE INTO swaps out any row with the same key, so these setup rows can be written
            // again without a duplicate-key error.
            TestDatabase.Execute("REPLACE INTO WFTaskInstance (WFTaskInstanceID, WFInstanceID) VALUES ('fd-k1', 'fd-w1')");
            TestDatabase.Execute("REPLACE INTO FormTemplate (FormTemplateID, FormTemplateName) VALUES ('fd-t1', '报销单')");
            // One call adds both forms and returns wrappers of the stored forms, with CreateDT
            // filled in by the add.
            var added = BPMManager.Manager.AddFormInstance(new[] { new FormInstanceWrapper(Form("fd-f1", "fd-t1", "fd-u1")), new FormInstanceWrapper(Form("fd-f2", "fd-t2", "fd-u2")) })
                .Select(w => w.OriginalFormInstance).ToList();
            Assert.Equal(new[] { "fd-f1", "fd-f2" }, added.Select(f => f.FormInstanceID).OrderBy(s => s));
            Assert.NotNull(added[0].CreateDT);

            // This lookup takes ids joined by ;, while DeleteFormInstance below takes them joined
            // by ,.
            var read = BPMManager.Manager.GetFormInstanceById("fd-f1;fd-f2").Select(w => w.OriginalFormInstance).ToList();
            Assert.Equal(2, read.Count);
            Assert.Equal("张三", read[0].Creator);
            Assert.Equal(new[] { "fd-f1", "fd-f2" }, BPMManager.Manager.GetFormInstanceByWFInstanceId("fd-w1").Select(w => w.OriginalFormInstance.FormInstanceID).OrderBy(s => s));
            Assert.Equal("fd-f2", BPMManager.Manager.GetFormInstanceByWFInstanceIdAndFormTemplateId("fd-w1", "fd-t2").Single().OriginalFormInstance.FormInstanceID);
            // Task instance fd-k1 belongs to fd-w1, so both forms of that workflow instance come
            // back.
            Assert.Equal(2, BPMManager.Manager.GetFormInstanceByWFTaskInstanceId("fd-k1").Count());
            // The lookup by user matches CreateUserID, and only fd-f1 was created by fd-u1.
            Assert.Equal("fd-f1", BPMManager.Manager.GetFormInstance("fd-u1").Single().OriginalFormInstance.FormInstanceID);
            // The name comes from the FormTemplate row for fd-t1 written at the start of the test.
            Assert.Equal("报销单", BPMManager.Manager.GetFormTemplateByFormInstanceID("fd-f1").Single().OriginalFormTemplate.FormTemplateName);
            Assert.Equal("fd-w1", BPMManager.Manager.GetFormInstanceByWFInstanceIdV2("fd-w1").WFInstanceID);

            // The update sends a whole fresh form, so the fields read back are the ones set here.
            var changed = Form("fd-f1", "fd-t1", "fd-u1");
            changed.IsCompleted = true;
            changed.Description = "已审";
            Assert.True(BPMManager.Manager.UpdateFormInstance(new[] { new FormInstanceWrapper(changed) }));
            var updated = BPMManager.Manager.GetFormInstanceById("fd-f1").Single().OriginalFormInstance;
            Assert.True(updated.IsCompleted);
            Assert.Equal("已审", updated.Description);

            // The same id again: the database refuses it.
            Assert.Throws<FaultException<CYSqlFault>>(() => BPMManager.Manager.AddFormInstance(new[] { new FormInstanceWrapper(Form("fd-f1", "fd-t1", "fd-u1")) }));

            Assert.True(BPMManager.Manager.DeleteFormInstance("fd-f1,fd-f2"));
            Assert.Empty(BPMManager.Manager.GetFormInstanceByWFInstanceId("fd-w1"));
        }

        [Fact]
        public void FormDataIsSavedPerItemAndRowAndASaveReplacesTheItemsItSends()
        {
            // Item fd-it1 has ListOrder 1 and fd-it2 has ListOrder 2.
            // GetFormDataByFormInstanceIdV2 takes ItemName from these rows.
            TestDatabase.Execute("REPLACE INTO FormTemplateItem (FormTemplateItemID, FormTemplateID, ItemName, ListOrder) VALUES ('fd-it1', 'fd-t3', 'Amount', 1), ('fd-it2', 'fd-t3', 'Reason', 2)");
            Assert.True(BPMManager.Manager.AddFormData(new[] {
                new A1FormDataWrapper(new A1FormData { FormInstanceID = "fd-f3", FormTemplateItemID = "fd-it1", RowNum = 0, DataValue = "10", UserID = "fd-u3" }),
                new A1FormDataWrapper(new A1FormData { FormInstanceID = "fd-f3", FormTemplateItemID = "fd-it1", RowNum = 1, DataValue = "20", UserID = "fd-u3" }),
                new A1FormDataWrapper(new A1FormData { FormInstanceID = "fd-f3", FormTemplateItemID = "fd-it2", RowNum = 0, DataValue = "出差", UserID = "fd-u3" }) }));
            // The expected order is row 0's values in item order (10, then 出差), followed by row
            // 1's 20.
            Assert.Equal(new[] { "10", "出差", "20" }, BPMManager.Manager.GetFormDataByFormInstanceId("fd-f3").Select(w => w.OriginalA1FormData.DataValue));

            // A second save of item 1 replaces its rows (both row numbers) and keeps item 2's.
            var v2 = BPMManager.Manager.AddFormDataV2(new[] { new V2.FormData { FormInstanceID = "fd-f3", FormTemplateItemID = "fd-it1", RowNum = 0, DataValue = "15" } }, "fd-u4");
            // The V2 call reports failure through success and msg instead of throwing. msg becomes
            // the assert's message.
            Assert.True(v2.success, v2.msg);
            var data = BPMManager.Manager.GetFormDataByFormInstanceIdV2("fd-f3").ToList();
            // Row 1's 20 is gone even though this save sent only row 0, and fd-it2's row is
            // untouched.
            Assert.Equal(new[] { "15", "出差" }, data.Select(d => d.DataValue));
            Assert.Equal(new[] { "Amount", "Reason" }, data.Select(d => d.ItemName));

            // GetImprestFormDataByUserID: the data a user wrote.
            Assert.Equal("15", BPMManager.Manager.GetImprestFormDataByUserID("fd-u4").Single().OriginalA1FormData.DataValue);

            // A 3000-character value is too long to store. Unlike the duplicate form id above,
            // this comes back as success false, not as a fault.
            var tooLong = BPMManager.Manager.AddFormDataV2(new[] { new V2.FormData { FormInstanceID = "fd-f3", FormTemplateItemID = "fd-it2", DataValue = new string('x', 3000) } }, "fd-u4");
            Assert.False(tooLong.success);
            // There are still two rows: the failed save of fd-it2 did not remove the row it would
            // have replaced.
            Assert.Equal(2, BPMManager.Manager.GetFormDataByFormInstanceIdV2("fd-f3").Count());
        }

        [Fact]
        public void AttachmentsAreAddedReadAndDeleted()
        {
            // The second attachment leaves CreateDT and ExpandName unset, and the assertions check
            // only the first one's.
            BPMManager.Manager.AddFormInstanceAttachment(new[] {
                new FormInstanceAttachmentWrapper(new FormInstanceAttachment { FormInstanceAttachmentID = "fd-a1", FormInstanceID = "fd-f4", FileName = "发票", ExpandName = ".pdf", FileSize = "12KB", CreateDT = new System.DateTime(2026, 3, 4, 5, 6, 7) }),
                new FormInstanceAttachmentWrapper(new FormInstanceAttachment { FormInstanceAttachmentID = "fd-a2", FormInstanceID = "fd-f4", FileName = "合同" }) });
            var read = BPMManager.Manager.GetFormInstanceAttachmentByFormInstance("fd-f4").Select(w => w.OriginalFormInstanceAttachment).ToList();
            Assert.Equal(new[] { "fd-a1", "fd-a2" }, read.Select(a => a.FormInstanceAttachmentID));
            // The given CreateDT is stored as sent, not replaced by the time of the add.
            Assert.Equal(new System.DateTime(2026, 3, 4, 5, 6, 7), read[0].CreateDT);
            Assert.Equal(".pdf", read[0].ExpandName);

            // Delete returns the number of rows removed, so a second delete of the same id gives 0
            // rather than an error.
            Assert.Equal(1, BPMManager.Manager.DeleteFormInstanceAttachmentByID("fd-a1"));
            Assert.Equal(0, BPMManager.Manager.DeleteFormInstanceAttachmentByID("fd-a1"));
            Assert.Equal("fd-a2", BPMManager.Manager.GetFormInstanceAttachmentByFormInstance("fd-f4").Single().OriginalFormInstanceAttachment.FormInstanceAttachmentID);
        }

        [Fact]
        public void TableColumnsComeFromTheDatabase()
        {
            // 列编码 holds each column's name, and the first one read is FormInstanceAttachmentID.
            var columns = BPMManager.Manager.GetTableColumns("FormInstanceAttachment").Select(c => c.列编码).ToList();
            Assert.Equal("FormInstanceAttachmentID", columns[0]);
            Assert.Contains("PathFileName", columns);
            // An unknown table yields an empty list rather than an error.
            Assert.Empty(BPMManager.Manager.GetTableColumns("NoSuchTable"));
        }

        static ResourceTypeEntity Type(string id, string code)
        {
            // Maps a resource type onto TestFormDataResource. ResID is the key and ResCode and
            // ResName the code and name. ParentResID links a row to its parent in the same table,
            // which IsSelfJoin marks.
            return new ResourceTypeEntity { ResourceTypeID = id, ResourceTypeCode = code, ResourceTypeName = "地区", TableName = "TestFormDataResource", PKeyField = "ResID", CodeField = "ResCode", NameField = "ResName", ParentIDField = "ParentResID", IsSelfJoin = true };
        }

        [Fact]
        public void ResourceTypesAreAddedSavedUpdatedAndDeleted()
        {
            // AddResourceType answers with the string true on success. Adding the same id again
            // gives some other string.
            Assert.Equal("true", BPMManager.Manager.AddResourceType(new[] { new ResourceTypeEntityWrapper(Type("fd-rt1", "FD1")) }));
            Assert.NotEqual("true", BPMManager.Manager.AddResourceType(new[] { new ResourceTypeEntityWrapper(Type("fd-rt1", "FD1")) }));

            var updated = Type("fd-rt1", "FD1");
            updated.ResourceTypeName = "区域";
            updated.ListOrder = 3;
            Assert.Equal("true", BPMManager.Manager.UpdateResourceType(new[] { new ResourceTypeEntityWrapper(updated) }));
            // SaveResourceType adds a type that is not there yet.
            Assert.True(BPMManager.Manager.SaveResourceType(Type("fd-rt2", "FD2")));

            // fd-nobody holds no claims yet sees both types, since neither is marked IsDataRight.
            // The filter drops types added by the seed or other tests.
            var types = BPMManager.Manager.GetResourceType("fd-nobody", IdentityType.User).Select(w => w.OriginalResourceTypeEntity).Where(t => t.ResourceTypeID == "fd-rt1" || t.ResourceTypeID == "fd-rt2").ToList();
            // fd-rt2 comes before fd-rt1, which was given ListOrder 3 in the update.
            Assert.Equal(new[] { "fd-rt2", "fd-rt1" }, types.Select(t => t.ResourceTypeID));
            Assert.Equal("区域", types[1].ResourceTypeName);
            Assert.Equal("ResName", types[1].NameField);
            Assert.True(types[1].IsSelfJoin);

            // Ids joined by ; delete both types.
            Assert.True(BPMManager.Manager.DeleteResourceType("fd-rt1;fd-rt2"));
            Assert.DoesNotContain(BPMManager.Manager.GetResourceType("fd-nobody", IdentityType.User), w => w.OriginalResourceTypeEntity.ResourceTypeID == "fd-rt1");
        }

        [Fact]
        public void ResourcesAreReadFromTheTableTheirTypeNamesAsATree()
        {
            // fd-rt3 reads the seeded TestFormDataResource rows.
            BPMManager.Manager.AddResourceType(new[] { new ResourceTypeEntityWrapper(Type("fd-rt3", "FD3")) });

            // An empty parent id asks for the top level. fd-u5 holds no claims, which matters only
            // for data-right types, as the next test shows.
            var top = BPMManager.Manager.GetResourceByResourceTypeID("fd-rt3", "", "fd-u5").Select(w => w.OriginalDictItem).ToList();
            Assert.Equal(new[] { "华北", "华南" }, top.Select(d => d.DictItemName));
            // IsLowest marks a row with no children: 华北 has some and 华南 has none.
            Assert.Equal(new[] { false, true }, top.Select(d => d.IsLowest));
            var children = BPMManager.Manager.GetResourceByResourceTypeID("fd-rt3", "fd-r1", "fd-u5").Select(w => w.OriginalDictItem).ToList();
            Assert.Equal(new[] { "0101", "0102" }, children.Select(d => d.DictItemCode));
            Assert.Equal("fd-r1", children[0].PDictItemID);

            // 001's reader gives the same children, 北京 and 天津, with DictItemSort set to the type's
            // code FD3.
            var ex = RENREVANService.Instance.GetResourceByResourceTypeIDEx("fd-rt3", "fd-r1", "fd-u5", null).ToList();
            Assert.Equal(new[] { "北京", "天津" }, ex.Select(d => d.DictItemName));
            Assert.Equal("FD3", ex[0].DictItemSort);
            // V2 takes the procedure's parameters by name in a Hashtable, and an empty
            // p_PDictItemID again gives the two top-level rows.
            var v2 = BPMManager.Manager.GetResourceDataV2(new Hashtable { { "p_ResourceTypeID", "fd-rt3" }, { "p_PDictItemID", "" } });
            Assert.Equal(2, v2.Count());
            // Matching 天 against the names finds only fd-r3.
            Assert.Equal("fd-r3", BPMManager.Manager.GetResourceByResourceName("fd-rt3", "天", "fd-u5").Single().OriginalDictItem.DictItemID);

            // A type whose table is not in the database has no resources.
            var missing = Type("fd-rt4", "FD4");
            missing.TableName = "NoSuchTable";
            BPMManager.Manager.AddResourceType(new[] { new ResourceTypeEntityWrapper(missing) });
            // A type whose table is missing gives an empty list, not a fault.
            Assert.Empty(BPMManager.Manager.GetResourceByResourceTypeID("fd-rt4", "", "fd-u5"));
        }

        [Fact]
        public void DataRightsShowAnIdentityOnlyTheResourcesItHoldsAClaimOn()
        {
            var type = Type("fd-rt5", "FD5");
            // IsDataRight makes the type show only the resources on which the reading identity
            // holds a claim.
            type.IsDataRight = true;
            BPMManager.Manager.AddResourceType(new[] { new ResourceTypeEntityWrapper(type) });
            // fd-u6 holds duty fd-p6, and the claim below names fd-p6 as its identity, so fd-u6
            // reaches the claim through that duty.
            TestDatabase.Execute("REPLACE INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID) VALUES ('fd-ud6', 'fd-u6', 'fd-o6', 'fd-p6')");
            TestDatabase.Execute("REPLACE INTO CYClaim (ClaimID, IdentityType, IdentityID, ResourceTypeID, Resources, ClaimRight) VALUES ('fd-c1', 1, 'fd-p6', 'fd-rt5', 'fd-r4', 2)");

            // fd-u6 sees only fd-r4, the resource named in the claim. fd-u7, which has no duty,
            // sees nothing.
            Assert.Equal("fd-r4", BPMManager.Manager.GetResourceByResourceTypeID("fd-rt5", "", "fd-u6").Single().OriginalDictItem.DictItemID);
            Assert.Empty(BPMManager.Manager.GetResourceByResourceTypeID("fd-rt5", "", "fd-u7"));
            // With an empty user id, both top-level rows come back.
            Assert.Equal(2, BPMManager.Manager.GetResourceByResourceTypeID("fd-rt5", "", "").Count());
            // The type as read for fd-u6 carries ClaimRight 2, the value from the claim row. fd-u7
            // does not see the type at all.
            Assert.Equal(2, BPMManager.Manager.GetResourceType("fd-u6", IdentityType.User).Single(w => w.OriginalResourceTypeEntity.ResourceTypeID == "fd-rt5").OriginalResourceTypeEntity.ClaimRight);
            Assert.DoesNotContain(BPMManager.Manager.GetResourceType("fd-u7", IdentityType.User), w => w.OriginalResourceTypeEntity.ResourceTypeID == "fd-rt5");
        }

        [Fact]
        public void DictionarySortItemsUnitsAndCommonItemsAreRead()
        {
            // The items of dictionary sort fd-ds come back as 现金 and then 零钱, which sits under
            // fd-d1.
            var items = BPMManager.Manager.GetResourceByDictSortID("fd-ds", "fd-u8").Select(w => w.OriginalDictItem).ToList();
            Assert.Equal(new[] { "现金", "零钱" }, items.Select(d => d.DictItemName));
            Assert.False(items[0].IsLowest);
            Assert.Equal("fd-d1", items[1].PDictItemID);

            // A resource type over the dictionary items has those of the sort with its id.
            BPMManager.Manager.AddResourceType(new[] { new ResourceTypeEntityWrapper(new ResourceTypeEntity { ResourceTypeID = "fd-ds", ResourceTypeCode = "FDDS", TableName = "CYDictItem", PKeyField = "DictItemID", CodeField = "DictItemCode", NameField = "DictItemName", ParentIDField = "PID", IsSelfJoin = true, IsDict = true }) });
            // With IsDict set and TableName CYDictItem, a type whose id matches a sort id reads
            // that sort's items. An empty parent id gives the top-level fd-d1 and fd-d3.
            Assert.Equal(new[] { "fd-d1", "fd-d3" }, BPMManager.Manager.GetResourceByResourceTypeID("fd-ds", "", "fd-u8").Select(w => w.OriginalDictItem.DictItemID));

            // Only units with ids starting fd- are kept, which leaves out any others in the table.
            var units = BPMManager.Manager.GetCalcUnitList().Select(w => w.OriginalCalcUnit).Where(u => u.CalcUnitID.StartsWith("fd-")).ToList();
            Assert.Equal("元", units.Single().CalcUnitName);

            // Both entries share org and type and differ only in DictItemID.
            var common = new[] { new CommonDictItem { OrgID = "fd-o1", ResourceTypeID = "fd-rt9", DictItemID = "fd-d1" }, new CommonDictItem { OrgID = "fd-o1", ResourceTypeID = "fd-rt9", DictItemID = "fd-d2" } };
            Assert.True(BPMManager.Manager.AddToCommonDictItem(common));
            // 001's add of fd-d2 again also returns true, and the list read back still holds fd-d2
            // once.
            Assert.True(RENREVANService.Instance.AddToCommonDictItem(common.Skip(1)));
            // TestFormDataCommDictItems takes p_OrgID and lists that org's common items.
            DataTable set = RENREVANService.Instance.GetDictItemProc("TestFormDataCommDictItems", new Dictionary<string, object> { { "p_OrgID", "fd-o1" } });
            Assert.Equal(new object[] { "fd-d1", "fd-d2" }, set.Rows.Cast<DataRow>().Select(r => r["DictItemID"]));
        }

        [Fact]
        public void ItemSortsAndItemsAreReadLevelByLevel()
        {
            // The type argument picks which sorts and items are read: BudgeSort and BudgeIndicator
            // here, IndicatorType and Indicator below.
            Assert.Equal("费用", BPMManager.Manager.GetItemSortBySortId<BudgeSort>("fd-s1", "fd-u9").Single().BudgeSortName);
            // Read by parent sort, fd-s1 has the single child fd-s2, which has no children of its
            // own.
            var sub = BPMManager.Manager.GetItemSortByPSortId<BudgeSort>("fd-s1", "fd-u9").Single();
            Assert.Equal("fd-s2", sub.BaseID);
            Assert.True(sub.IsLowest);

            // Items of sort fd-s2 start at the top level with 交通, whose unit name is filled in and
            // which has children.
            var top = BPMManager.Manager.GetItemBySortId<BudgeIndicator>("fd-s2", "fd-u9").Single();
            Assert.Equal("交通", top.Name);
            Assert.Equal("元", top.CalcUnitName);
            Assert.False(top.IsLowest);
            // Reads go down by parent id and back up by item id: fd-b2 is the child of fd-b1.
            Assert.Equal("fd-b2", BPMManager.Manager.GetItemByParentId<BudgeIndicator>("fd-b1", "fd-u9").Single().BudgeIndicatorID);
            Assert.Equal("fd-b1", BPMManager.Manager.GetItemByItemId<BudgeIndicator>("fd-b2", "fd-u9").Single().ParentID);
            // 001's procedure reader also lists fd-b1's child.
            Assert.Equal("机票", RENREVANService.Instance.GetBudgeIndicatorProc("fd-b1", "fd-u9", "0").Single().BudgeIndicatorName);

            // fd-t1 is an indicator sort id here. The same text names a form template in another
            // test, but in a different table.
            Assert.Equal("产量", BPMManager.Manager.GetItemSortBySortId<IndicatorType>("fd-t1", "fd-u9").Single().IndicatorTypeName);
            Assert.Equal("原煤", BPMManager.Manager.GetItemBySortId<Indicator>("fd-t1", "fd-u9").Single().IndicatorName);
            // Indicator fd-i1 has no children, so the result is an empty list rather than null.
            Assert.Empty(BPMManager.Manager.GetItemByParentId<Indicator>("fd-i1", "fd-u9"));
        }
    }
}
