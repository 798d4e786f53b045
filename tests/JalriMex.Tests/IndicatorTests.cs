/*
 * Exercises the indicator API of the form object manager end to end against a shared database.
 * Each test writes rows through the Add calls, or through raw SQL via TestDatabase for tables the
 * manager does not write, then reads them back through the Get methods, updates and deletes them.
 * After every change it checks the fields derived from the tree: Level, IsLowest and ParentID. Ids
 * carry a prefix per test ("it-", "in-", "iv-", "ip-") so that reads by creator or parent can be
 * narrowed to the rows of one test. Duplicate codes and dangling references are expected to throw.
 */
using System;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.ObjectManager;
using JalriMex.BPMObjectWrapper;
using JalriMex.DraviTec;
using JalriMex.FormObject;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>Indicator types, indicators and indicator values (db/360): 009's FormObjectManager, and BPMService where it has them.</summary>
    public class IndicatorTests : IClassFixture<ServerHostFixture>
    {
        /// <summary>
        /// Resolved again on each access, so every call goes to whatever ManagerInstance returns;
        /// the test class caches nothing.
        /// </summary>
        static FormObjectManager Forms { get { return FormObjectManager.ManagerInstance(); } }

        /// <summary>
        /// Derives the code by upper-casing the id and the name by prefixing the id, so "in-1"
        /// gives code "IN-1", which the duplicate-code check later reuses. The creator "in-u" is
        /// what GetIndicator("in-u") filters on. A null parent makes a root and a null type leaves
        /// it untyped. The amount flag, digits and effective date are fixed so that one read can
        /// check they survive the round trip.
        /// </summary>
        static Indicator Indicator(string id, string parent, string type = null)
        {
            return new Indicator { IndicatorID = id, IndicatorCode = id.ToUpper(), IndicatorName = "指标" + id, PIndicatorID = parent, IndicatorTypeID = type,
                CreateUserID = "in-u", IsAmount = true, Digits = 2, ListOrder = 1, IsValid = true, EffDate = new DateTime(2026, 1, 1) };
        }

        [Fact]
        public void IndicatorTypesFormATreeAndACodeUsedAlreadyIsRefused()
        {
            // Three types in a chain: it-1 is the root, it-2 its child and it-4 the grandchild.
            // All three share creator "it-u" so they can be read back together.
            var added = Forms.AddIndicatorType(new[] {
                new IndicatorType { IndicatorTypeID = "it-1", IndicatorTypeCode = "IT-1", IndicatorTypeName = "财务", CreateUserID = "it-u", IsValid = true },
                new IndicatorType { IndicatorTypeID = "it-2", IndicatorTypeCode = "IT-2", IndicatorTypeName = "费用", PIndicatorTypeID = "it-1", CreateUserID = "it-u" },
                new IndicatorType { IndicatorTypeID = "it-4", IndicatorTypeCode = "IT-4", IndicatorTypeName = "住宿", PIndicatorTypeID = "it-2", CreateUserID = "it-u" } }).ToList();
            Assert.Equal(3, added.Count);
            // Read by creator id; the assertions expect the order it-1, it-2, it-4.
            var read = Forms.GetIndicatorType("it-u").ToList();
            Assert.Equal(new[] { "it-1", "it-2", "it-4" }, read.Select(t => t.IndicatorTypeID));
            // Level counts depth with the root at 1. Only the deepest type, which has no children,
            // is reported as lowest.
            Assert.Equal(new[] { 1, 2, 3 }, read.Select(t => t.Level));
            Assert.Equal(new[] { false, false, true }, read.Select(t => t.IsLowest));
            // ParentID on the read object carries the PIndicatorTypeID that was written.
            Assert.Equal("it-1", read[1].ParentID);
            Assert.Empty(Forms.GetIndicatorType("it-nobody"));

            read[1].IndicatorTypeName = "差旅";
            Assert.True(Forms.UpdateIndicatorType(new[] { read[1] }));
            Assert.Equal("差旅", Forms.GetIndicatorType("it-u").ElementAt(1).Name);
            Assert.True(Forms.DeleteIndicatorType(new[] { read[1] }));
            // Single() passes only if deleting it-2 also removed its child it-4, and it-1, now
            // without children, must then be reported as lowest.
            Assert.True(Forms.GetIndicatorType("it-u").Single().IsLowest);

            // "IT-1" is already it-1's code, so adding a new id with it must throw even though no
            // creator or name is set.
            Assert.ThrowsAny<Exception>(() => Forms.AddIndicatorType(new[] { new IndicatorType { IndicatorTypeID = "it-3", IndicatorTypeCode = "IT-1" } }));
        }

        [Fact]
        public void IndicatorsFormATreeWhoseLeavesAreReadUnderAnIndicator()
        {
            // The type that in-1 and in-2 point to. Because they still use it at the end of the
            // test, deleting it is expected to fail.
            Forms.AddIndicatorType(new[] { new IndicatorType { IndicatorTypeID = "in-t", IndicatorTypeCode = "IN-T", IndicatorTypeName = "统计" } });
            Indicator root = Forms.AddIndicator(new[] { Indicator("in-1", null, "in-t") }).Single();
            Assert.Equal("指标in-1", root.Name);
            // Completes the tree: in-2 and in-3 under in-1, and in-4 under in-2. in-3 and in-4
            // carry no type.
            Forms.AddIndicator(new[] { Indicator("in-2", "in-1", "in-t"), Indicator("in-3", "in-1"), Indicator("in-4", "in-2") });

            // Ids are joined with ';' here and with ',' in later reads, and the assertions expect
            // both separators to work.
            var read = Forms.GetIndicatorByIds("in-1;in-2;in-4").ToList();
            Assert.Equal(new[] { "in-1", "in-2", "in-4" }, read.Select(n => n.IndicatorID));
            // Among the three indicators read, only in-4 has no children.
            Assert.Equal(new[] { false, false, true }, read.Select(n => n.IsLowest));
            Assert.True(read[0].IsAmount);
            Assert.Equal(new DateTime(2026, 1, 1), read[0].EffDate);
            // Only direct children are returned, so the grandchild in-4 is absent.
            Assert.Equal(new[] { "in-2", "in-3" }, Forms.GetIndicatorByParentId("in-1").Select(n => n.IndicatorID));
            Assert.Contains(Forms.GetAllIndicator(), n => n.IndicatorID == "in-4");
            // Filtering by type and creator keeps only in-1 and in-2, the two indicators given
            // type "in-t".
            Assert.Equal(new[] { "in-1", "in-2" }, Forms.GetIndicatorByType("in-t", "in-u").Select(n => n.IndicatorID));
            // The helper gives the other tests' indicators the same creator "in-u", so the prefix
            // filter isolates the four rows of this test.
            Assert.Equal(4, Forms.GetIndicator("in-u").Count(n => n.IndicatorID.StartsWith("in-")));
            Assert.Empty(Forms.GetIndicator("in-nobody"));

            // GetLeafIndicators reads the budget indicators through the resource type that db/360 seeds.
            TestDatabase.Execute("REPLACE INTO BudgeIndicator (BudgeIndicatorID, BudgeIndicatorCode, BudgeIndicatorName, PBudgeIndicatorID) VALUES " +
                "('in-b1', 'INB1', '费用', NULL), ('in-b2', 'INB2', '差旅费', 'in-b1'), ('in-b3', 'INB3', '住宿费', 'in-b2'), ('in-b4', 'INB4', '办公费', 'in-b1')");
            // Leaves are collected at any depth under in-b1: in-b3 sits under in-b2 and in-b4
            // directly under in-b1, while in-b2 has a child and is excluded. The ids are sorted
            // because the test does not rely on the order of the result.
            Assert.Equal(new[] { "in-b3", "in-b4" }, BPMManager.Manager.GetLeafIndicators("in-b1").Select(b => b.OriginalBudgeIndicator.BaseID).OrderBy(i => i));

            // Moving in-4 from in-2 to in-3 should flip IsLowest both ways: in-2 loses its only
            // child and in-3 gains one, giving true, false, true.
            Indicator moved = Forms.GetIndicatorByIds("in-4").Single();
            moved.PIndicatorID = "in-3";
            moved.IndicatorName = "移动";
            Assert.True(Forms.UpdateIndicator(new[] { moved }));
            Assert.Equal(new[] { true, false, true }, Forms.GetIndicatorByIds("in-2,in-3,in-4").Select(n => n.IsLowest));
            Assert.Equal("in-3", Forms.GetIndicatorByIds("in-4").Single().ParentID);
            // Deleting in-3 is expected to take its child in-4 with it, as the empty read
            // afterwards checks.
            Assert.True(Forms.DeleteIndicator(new[] { Forms.GetIndicatorByIds("in-3").Single() }));
            Assert.Equal(new[] { "in-2" }, Forms.GetIndicatorByParentId("in-1").Select(n => n.IndicatorID));
            Assert.Empty(Forms.GetIndicatorByIds("in-4"));

            // A fresh id with a code that clashes with in-1's.
            Indicator dup = Indicator("in-9", null);
            dup.IndicatorCode = "IN-1";
            Assert.ThrowsAny<Exception>(() => Forms.AddIndicator(new[] { dup }));
            // Refused because in-1 and in-2 still reference type in-t.
            Assert.ThrowsAny<Exception>(() => Forms.DeleteIndicatorType("in-t"));
        }

        [Fact]
        public void IndicatorValuesBelongToFormInstancesAndAreReadThroughTheirWorkflow()
        {
            // Both indicators are roots without a type; only iv-1 is later linked to the template.
            Forms.AddIndicator(new[] { Indicator("iv-1", null), Indicator("iv-2", null) });
            // The template lists only iv-1, with IsInWF = 1. Form instance iv-f belongs to
            // workflow iv-w, and task iv-k runs in that same workflow, which is how the task reads
            // below find the values.
            TestDatabase.Execute("REPLACE INTO FormTemplate (FormTemplateID) VALUES ('iv-t');" +
                "REPLACE INTO FormTemplateIndicator (FormTemplateIndicatorID, FormTemplateID, IndicatorID, IsInWF) VALUES ('iv-ti', 'iv-t', 'iv-1', 1);" +
                "REPLACE INTO FormInstance (FormInstanceID, WFInstanceID, FormTemplateID, CreateUserID) VALUES ('iv-f', 'iv-w', 'iv-t', 'iv-u');" +
                "REPLACE INTO WFTaskInstance (WFTaskInstanceID, WFInstanceID) VALUES ('iv-k', 'iv-w')");
            Forms.AddIndicatorValue(new[] {
                new IndicatorValues { IndicatorValueID = "iv-v1", IndicatorID = "iv-1", FormInstanceID = "iv-f", IndicatorValue = "100" },
                new IndicatorValues { IndicatorValueID = "iv-v2", IndicatorID = "iv-2", FormInstanceID = "iv-f", IndicatorValue = "7" } });

            // The expected order is iv-v1 then iv-v2. IndicatorName is not stored on the value
            // rows; it is filled from the indicator.
            var read = Forms.GetIndicatorValueByFormInstance("iv-f").ToList();
            Assert.Equal(new[] { "100", "7" }, read.Select(v => v.IndicatorValue));
            Assert.Equal("指标iv-1", read[0].IndicatorName);
            Assert.Equal("iv-v2", Forms.GetIndicatorValueByIndicator("iv-2").Single().IndicatorValueID);
            // Counted by iv-u, the creator of the form instance, since the value rows carry no
            // user.
            Assert.Equal(2, Forms.GetIndicatorValue("iv-u").Count());
            // Task and workflow ids must belong together; the same task with another workflow id
            // returns nothing.
            Assert.Equal(2, Forms.GetIndicatorByTaskInstance("iv-k", "iv-w").Count());
            Assert.Empty(Forms.GetIndicatorByTaskInstance("iv-k", "iv-other"));
            // Only values whose indicator the form template marks IsInWF come back. iv-2 is not on
            // the template at all, so only iv-v1 remains, even with a null workflow id.
            Assert.Equal("iv-v1", Forms.GetInWFIndicatorByTaskInstance("iv-k", null).Single().IndicatorValueID);
            // The BPM object manager reaches the same two values by workflow id alone.
            Assert.Equal(2, BPMObjectManager.ManagerInstance().GetIndicatorValueList("iv-w").Count());

            read[0].IndicatorValue = "120";
            Assert.True(Forms.UpdateIndicatorValue(new[] { read[0] }));
            Assert.Equal("120", Forms.GetIndicatorValueByFormInstance("iv-f").First().IndicatorValue);
            // Several ids separated by ';' are deleted in one call.
            Assert.True(Forms.DeleteIndicatorValue("iv-v1;iv-v2"));
            Assert.Empty(Forms.GetIndicatorValueByFormInstance("iv-f"));

            // Refused because no form instance "iv-none" exists.
            Assert.ThrowsAny<Exception>(() => Forms.AddIndicatorValue(new[] { new IndicatorValues { IndicatorValueID = "iv-v3", IndicatorID = "iv-1", FormInstanceID = "iv-none" } }));
        }

        [Fact]
        public void AnIdentitysRightsOnAFormsItemsAreReadThroughBPMService()
        {
            Forms.AddIndicator(new[] { Indicator("ip-1", null) });
            // Adds the template and its item through wrappers. The item ties the form to indicator
            // ip-1, and its NodeType BisDept is what IsDept reports below.
            BPMManager.Manager.AddFormTemplate(new[] { new FormTemplateWrapper(new FormTemplate { FormTemplateID = "ip-t", FormTemplateName = "指标表" }) });
            BPMManager.Manager.AddFormTemplateItem(new[] { new FormTemplateItemWrapper(new FormTemplateItem { FormTemplateItemID = "ip-i", FormTemplateID = "ip-t",
                DisplayName = "部门", IndicatorID = "ip-1", NodeType = NodeType.BisDept }) });
            // Stores a right on item ip-i for template "ip-tt" under form template ip-t.
            BPMManager.Manager.AddFormIndicatorPermission("ip-t", "ip-tt", new[] {
                new IndicatorPermissionWrapper(new IndicatorPermission { FormTemplateItemID = "ip-i", ClaimRight = RightType.读写 }) });

            // The permission that comes back also carries the indicator's and the form template's
            // names, read through the item.
            IndicatorPermission p = BPMManager.Manager.GetIndicatorPermission("ip-t", "ip-tt", "WFTaskTemplate").Single().OriginalIndicatorPermission;
            Assert.Equal(RightType.读写, p.ClaimRight);
            Assert.Equal("指标ip-1", p.IndicatorName);
            Assert.Equal("指标表", p.FormTemplateName);
            Assert.True(p.IsDept);
            // When nothing is stored for the identity, the item still comes back, with
            // RightType.只读 as its right.
            Assert.Equal(RightType.只读, BPMManager.Manager.GetIndicatorPermission("ip-t", "ip-other", "4").Single().OriginalIndicatorPermission.ClaimRight);
        }
    }
}
