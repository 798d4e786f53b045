/*
 * Exercises the business-object service through its shared singleton. Each test first calls
 * AddObject, which saves an object, a main table, a detail table whose PID points at the main one,
 * and five attributes. The test then drives the service and checks what it reads back. The areas
 * covered are listing and editing, creating the physical tables, copying, links to global business
 * elements, form template items built from a table, and per-branch accounting settings. Each test
 * uses its own object ID, so rows from different tests stay apart in the shared database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalriMex.FormObject_V2;
using LORROVAN.Manager;
using LORROVAN.Model;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>Business objects, their tables and attributes, objects in form templates and object accounting (db/440): RENREVANService.Instance.</summary>
    public class LorrovanObjectTests
    {
        /// <summary>
        /// A property rather than a stored field, so every access reads RENREVANService.Instance
        /// afresh.
        /// </summary>
        static RENREVANService S { get { return RENREVANService.Instance; } }

        /// <summary>
        /// AttrName and FldName both take the given name, and the title is that name behind a fixed
        /// prefix. OrgID is always s1-org, which every lookup in these tests passes, and precision
        /// is always 2; length stays 0 when not given.
        /// </summary>
        static S1Object_Attribute Attr(string id, string table, string object_, string name, int type, int order, int length = 0)
        {
            return new S1Object_Attribute { AttrID = id, TableID = table, ObjectID = object_, OrgID = "s1-org", AttrName = name, FldName = name,
                TitleName = "属性" + name, AttrTypeID = type, AttrLength = length, AttrPrecision = 2, Disp_Order = order };
        }

        /// <summary>An object with a main table (id, WFInstanceID, Amount, a hidden Memo) and a detail table under it.</summary>
        static void AddObject(string id, string name)
        {
            // The object is saved first because the tables and attributes below carry its
            // ObjectID. Is_Created is left unset, and the first test reads it back as 0.
            S.PS1ObjectUpdate(new S1Object { ObjectID = id, ObjectName = name, TitleName = "订单" + id, OrgID = "s1-org", Is_User_Define = 1 });
            S.PS1ObjectTableUpdate(new S1Object_Table { TableID = id + "-m", ObjectID = id, OrgID = "s1-org", TableName = name, TitleName = "主表", ListOrder = 1 });
            // PID makes this the child of the main table, so the detail table comes back with
            // IsLowest 1 and the main table with 0.
            S.PS1ObjectTableUpdate(new S1Object_Table { TableID = id + "-d", ObjectID = id, OrgID = "s1-org", PID = id + "-m", TableName = name + "_dtl", TitleName = "明细", ListOrder = 2 });
            // Only the key attribute is marked primary.
            S1Object_Attribute key = Attr(id + "-a1", id + "-m", id, "ID", 36, 1);
            key.Is_Primary = 1;
            S1Object_Attribute memo = Attr(id + "-a4", id + "-m", id, "Memo", 167, 4, 100);
            // Hidden attributes still count in the attribute reads, but the form template test
            // gets items for ID, WFInstanceID and Amount only, none for Memo.
            memo.Is_Hidden = 1;
            // Four attributes go to the main table with Disp_Order 1 to 4, and Qty goes to the
            // detail table, five in all.
            foreach (var a in new[] { key, Attr(id + "-a2", id + "-m", id, "WFInstanceID", 167, 2, 36), Attr(id + "-a3", id + "-m", id, "Amount", 106, 3, 18), memo,
                Attr(id + "-a5", id + "-d", id, "Qty", 56, 1) })
            {
                // Saved one at a time; a later attribute whose name is already used in the same
                // table is refused, as the first test checks.
                S.PS1ObjectAttrUpdate(a);
            }
        }

        [Fact]
        public void ObjectsTablesAndAttributesAreSavedAndReadAndANameUsedAlreadyIsRefused()
        {
            AddObject("s1-o", "s1t_order");
            S1Object o = S.GetPS1Object("s1-org", 0, null).Single(x => x.ObjectID == "s1-o");
            Assert.Equal("订单s1-o", o.TitleName);
            // Is_Created stays 0 until CreateObject builds the tables.
            Assert.Equal(0, o.Is_Created);
            // Passing an object ID as the third argument leaves that object out of the list, while
            // null lists it.
            Assert.DoesNotContain(S.GetPS1Object("s1-org", 0, "s1-o"), x => x.ObjectID == "s1-o");

            var tables = S.PS1ObjectTableGet("s1-org", "s1-o").ToList();
            Assert.Equal(new[] { "s1-o-m", "s1-o-d" }, tables.Select(t => t.TableID));
            // IsLowest is 1 only for the table with no child, here the detail table.
            Assert.Equal(new[] { 0, 1 }, tables.Select(t => t.IsLowest));
            Assert.Equal("s1t_order", tables[0].ObjectName);

            var attrs = S.PS1ObjectAttrGet("s1-org", "s1-o-m", 0).ToList();
            // Attributes come back in Disp_Order, with the hidden Memo included.
            Assert.Equal(new[] { "ID", "WFInstanceID", "Amount", "Memo" }, attrs.Select(a => a.AttrName));
            // AttrTypeName comes from the type list, where 106 is decimal.
            Assert.Equal("decimal", attrs[2].AttrTypeName);
            // Flag 0 gives four, the main table's attributes; flag 1 gives five, adding the detail
            // table's Qty.
            Assert.Equal(4, S.PS1GetObjectAllAttr("s1-org", "s1-o", 0).Count());
            Assert.Equal(5, S.PS1GetObjectAllAttr("s1-org", "s1-o", 1).Count());
            // Model properties are found by table ID alone, so the null org and object arguments
            // still give the main table's four rows.
            Assert.Equal(4, S.GetModelPropertyList(null, null, "s1-o-m").Rows.Count);
            Assert.Contains(S.PS1AttrTypeGet(), t => t.AttrTypeName == "decimal" && t.AttrTypeID == 106);

            // Saving an existing AttrID changes it in place, and the new title is read back at the
            // same position.
            attrs[2].TitleName = "金额";
            Assert.True(S.PS1ObjectAttrUpdate(attrs[2]));
            Assert.Equal("金额", S.PS1ObjectAttrGet("s1-org", "s1-o-m", 0).ElementAt(2).TitleName);

            // s1t_order is already the ObjectName of s1-o, so a second object with that name
            // throws.
            Assert.ThrowsAny<Exception>(() => S.PS1ObjectUpdate(new S1Object { ObjectID = "s1-o2", ObjectName = "s1t_order" }));
            // Amount already exists in the main table, so a new AttrID with the same name throws.
            Assert.ThrowsAny<Exception>(() => S.PS1ObjectAttrUpdate(Attr("s1-o-a9", "s1-o-m", "s1-o", "Amount", 56, 9)));
        }

        [Fact]
        public void CreateObjectMakesItsTablesAndObjectCopyCopiesItUnderANewName()
        {
            AddObject("s1-c", "s1t_claim");
            // CreateObject builds the physical tables named by each TableName, s1t_claim and
            // s1t_claim_dtl, which the insert below relies on.
            Assert.True(S.CreateObject("s1-c"));
            Assert.Contains(S.GetPS1Object("s1-org", 0, null, 1), x => x.ObjectID == "s1-c");
            // IsObjectNameExist looks for rows of the given workflow instance in the named table:
            // false while the table is empty, true once a row with WFInstanceID s1-wf is inserted.
            Assert.False(S.IsObjectNameExist("s1-wf", "s1t_claim"));
            TestDatabase.Execute("INSERT INTO s1t_claim (ID, WFInstanceID, Amount, Memo) VALUES ('r1', 's1-wf', 12.5, 'x');" +
                "INSERT INTO s1t_claim_dtl (Qty) VALUES (3)");
            Assert.True(S.IsObjectNameExist("s1-wf", "s1t_claim"));

            // The copy gets the new ID and title, and every table name gains a suffix from the
            // start of the new ID: s1t_claim becomes s1t_claim_c0ffee00.
            Assert.True(S.ObjectCopy("s1-c", "c0ffee00-0000-0000-0000-000000000001", "报销副本"));
            S1Object copy = S.GetPS1Object("s1-org", 0, null).Single(x => x.ObjectID == "c0ffee00-0000-0000-0000-000000000001");
            Assert.Equal("报销副本", copy.TitleName);
            Assert.Equal("s1t_claim_c0ffee00", copy.ObjectName);
            // The copy is not created even though its source was, so its tables exist only as
            // definitions.
            Assert.Equal(0, copy.Is_Created);
            var tables = S.PS1ObjectTableGet("s1-org", copy.ObjectID).ToList();
            Assert.Equal(new[] { "s1t_claim_c0ffee00", "s1t_claim_dtl_c0ffee00" }, tables.Select(t => t.TableName));
            // The copy's detail table points at the copy's main table, not at the source's.
            Assert.Equal(tables[0].TableID, tables[1].PID);
            Assert.Equal(5, S.PS1GetObjectAllAttr("s1-org", copy.ObjectID, 1).Count());

            // Deleting the detail table also drops its Qty attribute, leaving four, and the main
            // table becomes the lowest.
            Assert.True(S.PS1ObjectTableDelete("s1-org", tables[1].TableID));
            Assert.Equal(4, S.PS1GetObjectAllAttr("s1-org", copy.ObjectID, 1).Count());
            Assert.Equal(1, S.PS1ObjectTableGet("s1-org", copy.ObjectID).Single().IsLowest);
            Assert.True(S.PS1ObjectAttrDelete("s1-org", S.PS1ObjectAttrGet("s1-org", tables[0].TableID, 0).First().AttrID));
            // Deleting the object also removes its tables, so the table list comes back empty.
            Assert.True(S.PS1ObjectDelete("s1-org", copy.ObjectID));
            Assert.Empty(S.PS1ObjectTableGet("s1-org", copy.ObjectID));
            // Copying an object that does not exist throws instead of returning false.
            Assert.ThrowsAny<Exception>(() => S.ObjectCopy("s1-none", "s1-none2", "无"));
        }

        [Fact]
        public void AttributesAreLinkedToGlobalBusinessElements()
        {
            AddObject("s1-g", "s1t_global");
            // Each link ties one attribute of a table to a global business element, and the read
            // joins in the attribute's name.
            Assert.True(S.PS1ObjectGlbBizElemAttrUpdate(new[] { new ObjectGlbBizElemAttr { ObjectID = "s1-g", TableID = "s1-g-m", AttrID = "s1-g-a3",
                GlbBizElemID = "ge-amount", GlbBizElemName = "金额" } }));
            ObjectGlbBizElemAttr link = S.PS1ObjectGlbBizElemAttrGet("s1-g").Single();
            Assert.Equal("金额", link.GlbBizElemName);
            Assert.Equal("Amount", link.AttrName);
            // The argument is a comma-separated list of object IDs; s1-none has no links, and the
            // first row is s1-g's Amount link.
            Assert.Equal("ge-amount", S.GetObjectGlbGroupAttr("s1-g,s1-none").Rows[0]["GlbBizElemID"]);

            // Saving the same attribute without a GlbBizElemID removes the link, so the next read
            // is empty.
            Assert.True(S.PS1ObjectGlbBizElemAttrUpdate(new[] { new ObjectGlbBizElemAttr { ObjectID = "s1-g", AttrID = "s1-g-a3" } }));
            Assert.Empty(S.PS1ObjectGlbBizElemAttrGet("s1-g"));
        }

        [Fact]
        public void AnObjectsTablesBecomeItemsOfAFormTemplate()
        {
            AddObject("s1-f", "s1t_form");
            // The group maps template s1-ft to the object's main table, and the mapping is read
            // back by template ID.
            Assert.True(S.SetFormItemGroupMappingModel(new FormItemGroup { FormItemGroupID = "s1-fg", FormTemplateID = "s1-ft", GroupName = "订单",
                ObjectID = "s1-f", ObjectTableID = "s1-f-m", GroupOrder = 1 }).success);
            Assert.Equal("s1-f-m", S.GetFormItemGroup("s1-ft").Rows[0]["ObjectTableID"]);

            Assert.True(S.AddFormTemplate(new Dictionary<string, string> { { "FormTemplateID", "s1-ft" }, { "FormItemGroupIDs", "s1-fg" }, { "FormitemIDs", "" } }).success);
            var items = S.GetFormItemsByFormTemplateId("s1-ft").ToList();
            // Four attributes give three items because the hidden Memo is left out.
            Assert.Equal(new[] { "ID", "WFInstanceID", "Amount" }, items.Select(i => i.ItemName));
            // The decimal Amount becomes a money field.
            Assert.Equal(ControlType.MoneyField, items[2].ControlType);
            Assert.Equal("s1-fg", items[2].FormItemGroupID);
            // The model property rows still list all four attributes, Memo included.
            Assert.Equal(4, S.GetFormTemplateItmeModelProperty("s1-ft", "s1-fg").Rows.Count);
            // Adding the same template again keeps three items, so repeated calls do not duplicate
            // them.
            Assert.True(S.AddFormTemplate(new Dictionary<string, string> { { "FormTemplateID", "s1-ft" }, { "FormItemGroupIDs", "s1-fg" }, { "FormitemIDs", "" } }).success);
            Assert.Equal(3, S.GetFormItemsByFormTemplateId("s1-ft").Count());

            // Pointing the first item at the WFInstanceID attribute shows up as its
            // ObjectAttrName.
            Assert.True(S.SetFormTemplateItemModelProperty(new FormTemplateItemChild { FormTemplateItemID = items[0].FormTemplateItemID, ObjectAttrID = "s1-f-a2" }).success);
            DataRow row = S.GetFormTemplateItmeModelProperty("s1-ft", "s1-fg").Select("FormTemplateItemID = '" + items[0].FormTemplateItemID + "'")[0];
            Assert.Equal("WFInstanceID", row["ObjectAttrName"]);

            // REPLACE INTO lets the fixed keys be written again on a rerun, and @p0 is the Amount
            // item's ID.
            TestDatabase.Execute("REPLACE INTO FormInstance (FormInstanceID, FormTemplateID, WFInstanceID) VALUES ('s1-fi', 's1-ft', 's1-fw');" +
                "REPLACE INTO FormData (FormDataID, FormInstanceID, FormTemplateItemID, DataValue) VALUES ('s1-fd', 's1-fi', @p0, '99.5')", items[2].FormTemplateItemID);
            // Reading by form instance fills each item's DataValue from the FormData row of that
            // item.
            var withValues = S.GetFormtemplateItemByFormInsId("s1-fi", "s1-tt", JalriMex.AuthorizationObject.IdentityType.TaskTemplate).ToList();
            Assert.Equal("99.5", withValues.Single(i => i.FormTemplateItemID == items[2].FormTemplateItemID).DataValue);
            // The object is found from the form instance of workflow s1-fw, whose template is
            // mapped to s1-f.
            Assert.Equal("订单s1-f", S.ObjectVchGetByWFInstanceID("s1-fw").Single().TitleName);

            // An unknown group ID gives success false rather than an exception.
            Assert.False(S.AddFormTemplate(new Dictionary<string, string> { { "FormTemplateID", "s1-ft" }, { "FormItemGroupIDs", "s1-none" } }).success);
        }

        [Fact]
        public void ObjectAccountingSettingsAreSavedPerBranch()
        {
            AddObject("s1-v", "s1t_voucher");
            Assert.True(S.ObjectAttrVchDataItemUpdate(new[] {
                new ObjectAttrVchDataItem { AttrID = "s1-v-a3", VchDataItemID = "3", VchDataItemname = "借方金额" } }, "s1-org", "s1-v"));
            // The read joins in the attribute's name for each data item saved for the branch and
            // object.
            ObjectAttrVchDataItem item = S.ObjectAttrVchDataItemGet("s1-org", "s1-v").Single();
            Assert.Equal("借方金额", item.VchDataItemname);
            Assert.Equal("Amount", item.AttrName);
            // The items are kept per branch, so another branch reads none.
            Assert.Empty(S.ObjectAttrVchDataItemGet("s1-other", "s1-v"));

            Assert.True(S.ObjectIncomePaySetUpdate(new S1ObjectIncomePaySet { SysBranch = "s1-org", ObjectID = "s1-v", IsCreateVch = true, IncomePayMode = "支出" }));
            // The read adds the object's title to each setting of the branch.
            S1ObjectIncomePaySet set = S.ObjectIncomePayGet("s1-org").Single(s => s.ObjectID == "s1-v");
            Assert.True(set.IsCreateVch);
            Assert.Equal("订单s1-v", set.TitleName);
        }
    }
}
