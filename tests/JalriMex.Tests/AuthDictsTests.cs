/*
 * Exercises dictionary sorts, dictionary items, resource types, an organisation's common item sets
 * and system parameters through the one manager held in a static field, against the database that
 * the class fixture supplies. Each test begins by deleting its sort or parameter by a fixed id.
 * The Sort and Item helpers then build a small tree before the assertions run. Check methods
 * answer with the strings "True" and "False", so the tests compare them as text. Tree shape is
 * checked through the Level, IsLowest and LevelCode values that the server derives from each
 * item's PID.
 */
using System.Data;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.DraviTec;
using LORROVAN.Manager;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>Dictionaries, resource types and system parameters: 015's AuthorizationWrapperManager → AuthorizationService → 004 → db/130_auth_dicts.sql.</summary>
    public class AuthDictsTests : IClassFixture<ServerHostFixture>
    {
        /// <summary>
        /// Static, so every test in the class calls the same manager instance that
        /// AuthorizationWrapperManager.Manager returns.
        /// </summary>
        static readonly IAuthorizationWrapperManager m = AuthorizationWrapperManager.Manager;

        /// <summary>
        /// Deletes the sort before asserting that the add succeeds, because adding an existing sort
        /// id returns false (see the first test). The delete takes a ';'-terminated id list.
        /// </summary>
        static void Sort(string id, string code)
        {
            m.DelDictSort(id + ";");
            Assert.True(m.AddDictSort(new CYDictSortWrapper(new CYDictSort { DictSortID = id, DictSortCode = code, DictSortName = "地区" })));
        }

        /// <summary>
        /// Adds an enabled item: a null pid makes it a top item, and a parent item id hangs it
        /// below that item.
        /// </summary>
        static void Item(string sortId, string id, string code, string name, string pid, int order)
        {
            Assert.True(m.AddDictItem(new CYDictItemWrapper(new CYDictItem { DictItemID = id, DictItemCode = code, DictSortID = sortId, DictItemName = name, PID = pid, ListOrder = order, IsEnable = true })));
        }

        [Fact]
        public void DictSortIsAddedCheckedUpdatedAndDeleted()
        {
            // Clears a sort left by an earlier run so that the first add below can succeed.
            m.DelDictSort("h2d-s0;");
            var sort = new CYDictSort { DictSortID = "h2d-s0", DictSortCode = "H2DS0", DictSortName = "币种", StdSort = StdSortEnum.国家标准, IsModify = true };
            Assert.True(m.AddDictSort(new CYDictSortWrapper(sort)));
            // Adding the same id a second time returns false rather than throwing.
            Assert.False(m.AddDictSort(new CYDictSortWrapper(sort)));
            // Code H2DS0 now belongs to h2d-s0, so it is refused for any other id but accepted for
            // its owner.
            Assert.Equal("False", m.CheckDictSortCodeIsRight("h2d-other", "H2DS0"));
            Assert.Equal("True", m.CheckDictSortCodeIsRight("h2d-s0", "H2DS0"));
            // The test expects FYBX to be taken in a new database, so it is refused; an unused
            // code passes.
            Assert.Equal("False", m.CheckbusinessCodeIsRight("h2d-bis", "FYBX"));
            Assert.Equal("True", m.CheckbusinessCodeIsRight("h2d-bis", "H2DNEW"));

            sort.DictSortName = "货币";
            Assert.True(m.UpdateDictSort(new CYDictSortWrapper(sort)));
            // Reads the sort back from the full list to prove that StdSort and IsModify survive
            // the update along with the new name.
            CYDictSort read = m.GetDictSort().Select(s => s.OriginalCYDictSort).Single(s => s.DictSortID == "h2d-s0");
            Assert.Equal("货币", read.DictSortName);
            Assert.Equal(StdSortEnum.国家标准, read.StdSort);
            Assert.True(read.IsModify);

            Assert.True(m.DelDictSort("h2d-s0;"));
            Assert.DoesNotContain(m.GetDictSort(), s => s.OriginalCYDictSort.DictSortID == "h2d-s0");
        }

        [Fact]
        public void DictItemsFormATreeKeptWhenItemsAreAddedMovedAndRemoved()
        {
            // Builds a two-level tree: one top item with no PID and two children that point to it.
            Sort("h2d-s1", "H2DS1");
            Item("h2d-s1", "h2d-i1", "01", "华北", null, 1);
            Item("h2d-s1", "h2d-i2", "0101", "北京", "h2d-i1", 1);
            Item("h2d-s1", "h2d-i3", "0102", "天津", "h2d-i1", 2);
            // Item codes are unique within the sort: 0101 is held by h2d-i2, so another id is
            // refused.
            Assert.Equal("False", m.CheckDictItemCodeIsRight("h2d-s1", "h2d-i9", "0101"));
            Assert.Equal("True", m.CheckDictItemCodeIsRight("h2d-s1", "h2d-i2", "0101"));

            // An empty PID with false lists the whole sort, disabled items included. The same call
            // later still finds the disabled item.
            var items = m.GetDictItemsBySortIdOrPId("h2d-s1", "", false).Select(i => i.OriginalDictItem).ToList();
            Assert.Equal(new[] { "h2d-i1", "h2d-i2", "h2d-i3" }, items.Select(i => i.DictItemID));
            // Level is 1 at the top, IsLowest is false only for the item with children, and a
            // child's LevelCode starts with its parent's LevelCode.
            Assert.Equal(new[] { 1, 2, 2 }, items.Select(i => i.Level));
            Assert.Equal(new[] { false, true, true }, items.Select(i => i.IsLowest));
            Assert.StartsWith(items[0].LevelCode, items[2].LevelCode);
            // The test expects this call to return exactly the two children, in the order i2, i3.
            Assert.Equal(new[] { "h2d-i2", "h2d-i3" }, m.GetDictItem("h2d-s1", "1").Select(i => i.OriginalDictItem.DictItemID));
            // With empty arguments the result also holds the sort itself, which appears here under
            // the item id h2d-s1.
            Assert.Contains(m.GetDictItem("", ""), i => i.OriginalDictItem.DictItemID == "h2d-s1");

            // 天津 disabled and moved to the top.
            CYDictItem tianjin = items[2];
            tianjin.IsEnable = false;
            // An empty PID moves the item to the top, where the update recomputes its level.
            tianjin.PID = "";
            Assert.True(m.UpdateDictItem(new CYDictItemWrapper(tianjin)));
            // With the enabled-only flag true, the old parent now lists just its remaining child.
            Assert.Equal(new[] { "h2d-i2" }, m.GetDictItemsBySortIdOrPId("h2d-s1", "h2d-i1", true).Select(i => i.OriginalDictItem.DictItemID));
            CYDictItem top = m.GetDictItemsBySortIdOrPId("h2d-s1", "", false).Select(i => i.OriginalDictItem).Single(i => i.DictItemID == "h2d-i3");
            // After the move the level is 1 and the disabled flag is kept, so only the unfiltered
            // list (false) still shows the item.
            Assert.Equal(1, top.Level);
            Assert.False(top.IsEnable);
            Assert.Empty(m.GetDictItemsBySortIdOrPId("h2d-s1", "", true).Where(i => i.OriginalDictItem.DictItemID == "h2d-i3"));

            // 001 reads the same procedure.
            DataTable t = RENREVANService.Instance.GetP1GetDictItem("h2d-s1", "h2d-i1");
            // Single works only because the move above left i1 with one child.
            Assert.Equal("北京", t.Rows.Cast<DataRow>().Single()["DictItemName"]);

            // Removing the last child turns its parent back into a lowest item.
            Assert.True(m.DelDictItem("h2d-i2;"));
            Assert.True(m.GetDictItemsBySortIdOrPId("h2d-s1", "", false).Single(i => i.OriginalDictItem.DictItemID == "h2d-i1").OriginalDictItem.IsLowest);
        }

        [Fact]
        public void CommonItemsOfAnOrganisationAmongTheResourcesOfTheirType()
        {
            Sort("h2d-s2", "H2DREG");
            Item("h2d-s2", "h2d-i21", "01", "华东", null, 1);
            Item("h2d-s2", "h2d-i22", "0101", "上海", "h2d-i21", 1);
            Item("h2d-s2", "h2d-i23", "02", "华南", null, 2);
            // REPLACE INTO keeps the row stable across reruns. It points the type at CYDictItem
            // with its key, code, name and PID columns, self-joined, and stores Region4 as its
            // enum value.
            TestDatabase.Execute("REPLACE INTO ResourceType (ResourceTypeID, ResourceTypeCode, ResourceTypeName, EnumValue, TableName, PKeyField, CodeField, NameField, IsSelfJoin, ParentIDField, IsDict) " +
                "VALUES ('h2d-rt', 'H2DREG', '地区', @p0, 'CYDictItem', 'DictItemID', 'DictItemCode', 'DictItemName', 1, 'PID', 1)", (int)ResourceType.Region4);
            Assert.Contains(m.GetAllResourceType(), r => r.ResourceTypeID == "h2d-rt" && r.ResourceTypeName == "地区");

            // The second call replaces the set rather than extending it, so only i22 and i23
            // remain. The trailing comma in the first list is tolerated.
            Assert.True(m.AddCommDictItemSet("h2d-o", "h2d-rt", "h2d-i21,h2d-i22,"));
            Assert.True(m.AddCommDictItemSet("h2d-o", "h2d-rt", "h2d-i22,h2d-i23"));
            Assert.Equal(new[] { "h2d-i22", "h2d-i23" }, m.GetCommDictItemSetByOrgID("h2d-o", "h2d-rt").Select(i => i.DictItemID));
            // Sets are kept per organisation, so another org sees none.
            Assert.Empty(m.GetCommDictItemSetByOrgID("h2d-other", "h2d-rt"));

            // An empty parent id lists every item behind the resource type. Each item is flagged
            // by membership in the org's set, and i21 dropped out in the second call.
            var all = m.GetAllDicItemByOrgID("h2d-o", "h2d-rt", "").ToList();
            Assert.Equal(new[] { "h2d-i21", "h2d-i22", "h2d-i23" }, all.Select(i => i.DictItemID));
            Assert.Equal(new[] { false, true, true }, all.Select(i => i.IsInCommDictItemSet));
            Assert.Equal(new[] { false, true, true }, all.Select(i => i.IsLowest));
            // A parent id narrows the list to that item's children.
            Assert.Equal("上海", m.GetAllDicItemByOrgID("h2d-o", "h2d-rt", "h2d-i21").Single().DictItemName);

            // Resolves comma-separated ids through the Region4 resource type row: two ids exist,
            // and an unknown id gives an empty result.
            Assert.Equal(2, m.GetResourceObject<object>(ResourceType.Region4, "h2d-i21,h2d-i23").Count());
            Assert.Empty(m.GetResourceObject<object>(ResourceType.Region4, "h2d-none"));
        }

        [Fact]
        public void SystemParametersAreAddedChangedAndDeleted()
        {
            // Clears the parameter by code so that the first add inserts it.
            m.DelSystemConfig("H2D_P");
            Assert.True(m.AddSystemConfig(new[] { new SysParameter { SysParameterCode = "H2D_P", SysParameterName = "测试", SysParameterValue = "1", DataType = 1 } }));
            // Adding the same code again succeeds and overwrites the value, so this call acts as
            // insert-or-update.
            Assert.True(m.AddSystemConfig(new[] { new SysParameter { SysParameterCode = "H2D_P", SysParameterName = "测试", SysParameterValue = "2", DataType = 1 } }));
            SysParameter p = m.GetSystemConfig().Single(s => s.SysParameterCode == "H2D_P");
            Assert.Equal("2", p.SysParameterValue);
            Assert.Equal(1, p.DataType);
            // Delete takes a comma-terminated code list.
            Assert.True(m.DelSystemConfig("H2D_P,"));
            Assert.DoesNotContain(m.GetSystemConfig(), s => s.SysParameterCode == "H2D_P");

            // The workflow's switches, off in a new database.
            Assert.False(BPMManager.Manager.IsOAIntegrated());
            Assert.False(BPMManager.Manager.IsIMIntegrated());
        }
    }
}
