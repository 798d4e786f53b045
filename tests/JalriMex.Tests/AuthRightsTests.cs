/*
 * Checks the authorization manager end to end against the test database: rights (claims) given to
 * duties and to task-template nodes, paged identities, the function tree and the per-user menu. A
 * static constructor seeds a resource type whose rows live in WFTaskTemplate, along with three
 * templates that the rights and identity tests use as resources or identities. Most tests first
 * delete the rights or functions they are about to create, so a rerun on the same database starts
 * from a known state. Func and Mine build function wrappers and narrow the results to this class's
 * rows. Each test uses its own identity IDs so the tests do not disturb one another.
 */
using System.Collections.Generic;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.DraviTec;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>Rights, identities, functions and the menu: 015's AuthorizationWrapperManager → AuthorizationService → 004 → db/120_auth_rights.sql.</summary>
    public class AuthRightsTests : IClassFixture<ServerHostFixture>
    {
        /// <summary>
        /// One static Manager instance, shared by every test in the class.
        /// </summary>
        static readonly IAuthorizationWrapperManager m = AuthorizationWrapperManager.Manager;

        /// <summary>A resource type whose resources are task templates (the rows of WFTaskTemplate), and three of them.</summary>
        static AuthRightsTests()
        {
            // REPLACE INTO overwrites a row with the same key instead of failing, so the
            // constructor can run again on a used database. The listings look this type up by its
            // ID 'h2r-rt' and report its code H2RTask and EnumValue 7 from this row.
            TestDatabase.Execute("REPLACE INTO ResourceType (ResourceTypeID, ResourceTypeCode, ResourceTypeName, EnumValue, TableName, PKeyField, CodeField, NameField) " +
                "VALUES ('h2r-rt', 'H2RTask', '任务模板', 7, 'WFTaskTemplate', 'WFTaskTemplateID', 'WFTaskTemplateCode', 'WFTaskTemplateName')");
            // All three templates belong to workflow h2r-w. Their codes share the prefix h2r-c,
            // which the paged identity test filters on. Their names are what the claim listing
            // returns as ResourceName.
            TestDatabase.Execute("REPLACE INTO WFTaskTemplate (WFTaskTemplateID, WFTemplateID, WFTaskTemplateCode, WFTaskTemplateName) " +
                "VALUES ('h2r-t1', 'h2r-w', 'h2r-c1', '审批一'), ('h2r-t2', 'h2r-w', 'h2r-c2', '审批二'), ('h2r-t3', 'h2r-w', 'h2r-c3', '审批三')");
        }

        [Fact]
        public void RightsAreGrantedListedWithResourceNamesAndRevoked()
        {
            // Removes rights left by an earlier run. The result is ignored because there may be
            // nothing to delete.
            m.DeleteAllRight("h2r-d1", IdentityType.Duty);
            // The resources are a comma-separated list, and the trailing comma adds no empty
            // resource: the listing below holds exactly two rows.
            Assert.True(m.AddRight(IdentityType.Duty, "h2r-d1", ResourceType.TaskTemplate, "h2r-t1,h2r-t2,", RightType.读写));
            // Granting h2r-t1 again is expected to return false once the identity already holds
            // it.
            Assert.False(m.AddRight(IdentityType.Duty, "h2r-d1", ResourceType.TaskTemplate, "h2r-t1", RightType.读写));

            // The identity type is passed as text and the resource type by its ID. Each wrapper
            // exposes its raw row through OriginalCYClaimList.
            var list = m.GetClaimListByIdentityAndResourceType("1", "h2r-d1", "h2r-rt").Select(c => c.OriginalCYClaimList).ToList();
            Assert.Equal(new[] { "h2r-t1", "h2r-t2" }, list.Select(c => c.ResourceID));
            Assert.Equal(new[] { "审批一", "审批二" }, list.Select(c => c.ResourceName));
            // RowID numbers the rows from 1 in resource order: h2r-t1 is 1 and h2r-t2 is 2.
            Assert.Equal(new[] { 1, 2 }, list.Select(c => c.RowID));
            // Every row carries the claim's right and identity type, plus the code and EnumValue
            // from the seeded ResourceType row.
            Assert.All(list, c =>
            {
                Assert.Equal(RightType.读写, c.ClaimRight);
                Assert.Equal(IdentityType.Duty, c.IdentityType);
                Assert.Equal("H2RTask", c.ResourceTypeCode);
                Assert.Equal(7, c.EnumValue);
            });
            // The same two rows come back when the lookup uses the IdentityType enum and the
            // resource type code instead of IDs.
            Assert.Equal(2, m.GetClaimListByResourceType("h2r-d1", IdentityType.Duty, "H2RTask").Count());

            // The second revoke of the same resource returns false because the claim no longer
            // holds it.
            Assert.True(m.DeleteRight("h2r-d1", IdentityType.Duty, ResourceType.TaskTemplate, "h2r-t1"));
            Assert.False(m.DeleteRight("h2r-d1", IdentityType.Duty, ResourceType.TaskTemplate, "h2r-t1"));
            // After the revoke, the claim's Resources is exactly "h2r-t2", with no leftover
            // separator.
            Assert.Equal("h2r-t2", m.GetClaim(1, "h2r-d1").Resources);
        }

        [Fact]
        public void ClaimIsUpdatedAndReadBySetAndByTheUserHoldingTheDuty()
        {
            m.DeleteAllRight("h2r-d2", IdentityType.Duty);
            // A duty with no rights gives null, not an empty claim.
            Assert.Null(m.GetClaim(1, "h2r-d2"));
            m.AddRight(IdentityType.Duty, "h2r-d2", ResourceType.TaskTemplate, "h2r-t1", RightType.只读);
            // The claim is read back from the store so it keeps its ClaimID and ClaimSetID, which
            // UpdateClaim needs in order to find the row.
            CYClaim claim = m.GetClaim(1, "h2r-d2");
            claim.Resources = "h2r-t1,h2r-t3";
            claim.ClaimRight = RightType.拥有;
            Assert.True(m.UpdateClaim(claim));

            // The set holds a single claim. Its ResourceTypeID resolves to the seeded 'h2r-rt'
            // even though AddRight was given the enum member.
            CYClaim read = m.GetClaimsBySetId(claim.ClaimSetID).Single();
            Assert.Equal("h2r-t1,h2r-t3", read.Resources);
            Assert.Equal(RightType.拥有, read.ClaimRight);
            Assert.Equal("h2r-rt", read.ResourceTypeID);

            // Linking user h2r-u2 to duty h2r-d2 through CYUserDuty makes the duty's claim
            // reachable by user ID.
            TestDatabase.Execute("REPLACE INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID) VALUES ('h2r-ud2', 'h2r-u2', 'h2r-o2', 'h2r-d2')");
            Assert.Equal(claim.ClaimID, m.GetClaimsByUserId("h2r-u2").Single().ClaimID);
        }

        [Fact]
        public void ApproveNodesBatchCopyAndDeleteByResourceType()
        {
            // Clears the source node and both copy targets so the copy below starts empty.
            foreach (string id in new[] { "h2r-t1", "h2r-n1", "h2r-n2" })
            {
                m.DeleteAllRight(id, IdentityType.TaskTemplate);
            }
            // Each entity carries its own ActionType, and the entries apply in order: h2r-t3 is
            // added and then removed, so only h2r-t2 stays as an ApproveIdea resource.
            Assert.True(m.OperationRightByBatch(new[]
            {
                new RightEntity { IdentityType = IdentityType.TaskTemplate, IdentityID = "h2r-t1", ResourceType = ResourceType.ApproveIdea, ResourceID = "h2r-t2,h2r-t3", ClaimRight = RightType.拥有, ActionType = RightActionType.AddRight },
                new RightEntity { IdentityType = IdentityType.TaskTemplate, IdentityID = "h2r-t1", ResourceType = ResourceType.ApproveIdea, ResourceID = "h2r-t3", ActionType = RightActionType.DeleteRight },
                new RightEntity { IdentityType = IdentityType.TaskTemplate, IdentityID = "h2r-t1", ResourceType = ResourceType.Duty, ResourceID = "h2r-d1", ClaimRight = RightType.读写, ActionType = RightActionType.AddRight }
            }));

            // The other nodes of the template, checked where the node may see their opinions.
            var nodes = m.GetApproveIdeaPermissions("h2r-t1").Select(p => p.OriginalApproveIdeaPermission).ToList();
            // The node itself is not listed, only the other nodes of its template.
            Assert.Equal(new[] { "h2r-t2", "h2r-t3" }, nodes.Select(p => p.WFTaskTemplateID));
            // h2r-t3 is unchecked because the batch removed it after adding it.
            Assert.Equal(new[] { true, false }, nodes.Select(p => p.IsChecked));

            // A copied template's nodes take the rights; a node among the resources becomes its copy.
            Assert.True(m.CopyTaskTemplateRights("h2r-n1,h2r-n2", "h2r-t1,h2r-t2"));
            // The two lists pair up by position: h2r-n1 copies h2r-t1 and h2r-n2 copies h2r-t2. So
            // h2r-t1's ApproveIdea resource h2r-t2 becomes h2r-n2, while the Duty resource h2r-d1
            // is copied unchanged because it is not in the source list.
            var copied = m.GetClaimListByIdentityAndResourceType("4", "h2r-n1").Select(c => c.OriginalCYClaimList).ToList();
            Assert.Equal("h2r-n2", copied.Single(c => c.EnumValue == (int)ResourceType.ApproveIdea).ResourceID);
            Assert.Equal("h2r-d1", copied.Single(c => c.EnumValue == (int)ResourceType.Duty).ResourceID);
            // A source with no rights to copy returns false.
            Assert.False(m.CopyTaskTemplateRights("h2r-n3", "h2r-none"));

            // Only the ApproveIdea claims go; the Duty claim stays, as the next line shows.
            Assert.True(m.DeleteAllRightByResource("h2r-n1", IdentityType.TaskTemplate, ResourceType.ApproveIdea));
            Assert.Equal(new[] { "h2r-d1" }, m.GetClaimListByIdentityAndResourceType("4", "h2r-n1").Select(c => c.OriginalCYClaimList.ResourceID));
            Assert.True(m.DeleteAllRight("h2r-n1", IdentityType.TaskTemplate));
            Assert.Empty(m.GetClaimListByIdentityAndResourceType("4", "h2r-n1"));
        }

        [Fact]
        public void IdentityTypeAndPagedIdentitiesOfItsResourceType()
        {
            TestDatabase.Execute("REPLACE INTO IdentityType (IdentityType, IdentityTypeCode, IdentityTypeName, ResourceTypeID) VALUES (4, 'TaskTemplate', '任务模板', 'h2r-rt')");
            IdentityTypeEntity type = m.GetIdentityTypeByIdentityTypeCode("TaskTemplate").Single().OriginalIdentityTypeEntity;
            Assert.Equal(4, type.IdentityType);
            Assert.Equal("h2r-rt", type.ResourceTypeID);
            Assert.Equal(7, type.EnumValue);

            var pc = new PagingClassWrapper(new PagingClass { PageSize = 2, PageIndex = 1 });
            // PageIndex counts from 0, so index 1 with size 2 holds the third of the three
            // templates whose code contains h2r-c. RecordCount comes back through the ref wrapper.
            var page = m.GetIdentityListByIdentityType(type.ResourceTypeID, ref pc, "h2r-c").Select(i => i.OriginalIdentityList).ToList();
            Assert.Equal(3, pc.OriginalPagingClass.RecordCount);
            IdentityList last = page.Single();
            // rowid is the row's position among all matches, not within the page.
            Assert.Equal(3, last.rowid);
            Assert.Equal("h2r-t3", last.ID);
            Assert.Equal("h2r-c3", last.Code);
            Assert.Equal("审批三", last.Name);

            // The same paging object is reused, and an unknown resource type resets its
            // RecordCount to 0.
            Assert.Empty(m.GetIdentityListByIdentityType("h2r-nothing", ref pc, ""));
            Assert.Equal(0, pc.OriginalPagingClass.RecordCount);
        }

        /// <summary>
        /// The name is "功能" followed by the ID from its fifth character onward, so "h2r-f2" becomes
        /// "功能f2". The URL is the ID plus ".xaml".
        /// </summary>
        static CYFuncWrapper Func(string id, string parentId, int sort)
        {
            return new CYFuncWrapper(new CYFunc { FuncID = id, FuncCode = id, FuncName = "功能" + id.Substring(4), PFuncID = parentId, FuncSort = sort, Url = id + ".xaml" });
        }

        /// <summary>
        /// GetGetAllFuncs returns the whole table, so only this class's h2r-f functions are kept,
        /// in the order they were returned.
        /// </summary>
        static List<CYFunc> Mine(IEnumerable<CYFuncWrapper> funcs)
        {
            return funcs.Select(f => f.OriginalFunc).Where(f => f.FuncID.StartsWith("h2r-f")).ToList();
        }

        [Fact]
        public void FunctionsAreSavedAsATreeMovedAndDeletedWithTheirChildren()
        {
            // Deleting the root also removes its children (as the end of the test shows), which
            // clears a previous run's tree.
            m.DeleteFunc("h2r-f1");
            // Children come before their parents here, so UpdateFunc does not depend on input
            // order to build the tree.
            Assert.True(m.UpdateFunc(new[] { Func("h2r-f3", "h2r-f2", 1), Func("h2r-f1", null, 1), Func("h2r-f2", "h2r-f1", 2), Func("h2r-f4", "h2r-f1", 1) }));

            List<CYFunc> all = Mine(m.GetGetAllFuncs());
            // The list is depth-first, with siblings ordered by FuncSort: f1, then f4 (sort 1),
            // then f2 (sort 2) and its child f3.
            Assert.Equal(new[] { "h2r-f1", "h2r-f4", "h2r-f2", "h2r-f3" }, all.Select(f => f.FuncID));
            Assert.Equal(new short[] { 1, 2, 2, 3 }, all.Select(f => f.Level));
            Assert.Equal(new[] { false, true, false, true }, all.Select(f => f.IsLowest));
            CYFunc f2 = all[2], f3 = all[3];
            Assert.Equal("功能f2", f3.PFuncName);
            Assert.Equal("h2r-f3.xaml", f3.Url);
            // A child's LevelCode begins with its parent's LevelCode.
            Assert.StartsWith(f2.LevelCode, f3.LevelCode);
            // Only direct children are returned, in FuncSort order; f3 sits under f2 and is not
            // included.
            Assert.Equal(new[] { "h2r-f4", "h2r-f2" }, Mine(m.GetFuncByPID("h2r-f1")).Select(f => f.FuncID));
            Assert.Empty(m.GetFuncByPID("h2r-none"));

            // Moved under f4: f2 has no child left, f4 has one.
            f3.PFuncID = "h2r-f4";
            // Saving only f3 still updates the flags of both its old parent and its new parent.
            Assert.True(m.UpdateFunc(new[] { new CYFuncWrapper(f3) }));
            all = Mine(m.GetGetAllFuncs());
            // The order is now f1, f4, f3, f2. f4 gained a child and is no longer lowest, while f2
            // lost its only child and became a leaf.
            Assert.Equal(new[] { false, false, true, true }, all.Select(f => f.IsLowest));
            Assert.Equal("h2r-f3", Mine(m.GetFuncByPID("h2r-f4")).Single().FuncID);

            // f4's child f3 is deleted with it.
            Assert.True(m.DeleteFunc("h2r-f4"));
            Assert.Equal(new[] { "h2r-f1", "h2r-f2" }, Mine(m.GetGetAllFuncs()).Select(f => f.FuncID));
        }

        [Fact]
        public void MenuHoldsTheFunctionsOfTheUserAndOfHisDutyWithTheirParents()
        {
            m.DeleteFunc("h2r-m5");
            m.UpdateFunc(new[] { Func("h2r-m5", null, 1), Func("h2r-m6", "h2r-m5", 1), Func("h2r-m7", "h2r-m5", 2), Func("h2r-m8", "h2r-m5", 3) });
            // User h2r-u6 holds duty h2r-d6 in org h2r-o6 through the user-duty row h2r-ud6.
            TestDatabase.Execute("REPLACE INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID) VALUES ('h2r-ud6', 'h2r-u6', 'h2r-o6', 'h2r-d6')");
            m.DeleteAllRight("h2r-d6", IdentityType.Duty);
            // Grants made to the user directly are stored under the UserDuty identity, so they are
            // cleared here as well.
            m.DeleteAllRight("h2r-ud6", IdentityType.UserDuty);
            Assert.True(m.AddRight(IdentityType.Duty, "h2r-d6", ResourceType.Function, "h2r-m6", RightType.拥有));

            // The editing list holds every function of the tree, marks the duty's own grants, and
            // gives each row the UserDutyID that a save uses.
            List<UserFunc> edit = m.GetFuncRightByUserIDAndOrgIDAndDutyID("h2r-u6", "h2r-d6", "h2r-o6").Select(f => f.OriginalUserFunc).Where(f => f.FuncID.StartsWith("h2r-m")).ToList();
            Assert.Equal(new[] { "h2r-m5", "h2r-m6", "h2r-m7", "h2r-m8" }, edit.Select(f => f.FuncID));
            Assert.Equal(new[] { false, true, false, false }, edit.Select(f => f.IsDutyFunc));
            Assert.All(edit, f => Assert.Equal("h2r-ud6", f.UserDutyID));
            UserFunc f7 = edit[2];
            f7.NewChecked = true;
            // Setting NewChecked and saving grants m7 to the user.
            Assert.True(m.UpdateUserFuncAuthorize(new List<UserFunc> { f7 }));

            List<UserFunc> menu = m.GetFuncWestMenuByUserIDAndOrgID("h2r-u6", "h2r-o6").Select(f => f.OriginalUserFunc).Where(f => f.FuncID.StartsWith("h2r-m")).ToList();
            // The menu holds only granted functions plus their parent m5; m8 is left out.
            Assert.Equal(new[] { "h2r-m5", "h2r-m6", "h2r-m7" }, menu.Select(f => f.FuncID));
            Assert.Equal(new[] { false, true, false }, menu.Select(f => f.IsDutyFunc));
            Assert.Equal(new[] { false, false, true }, menu.Select(f => f.IsUserFunc));
            // The parent m5 is shown only to hold its children; it is neither granted nor checked.
            Assert.Equal(new[] { false, true, true }, menu.Select(f => f.Checked));
            // The user holds no duty in org h2r-o7, so nothing from this tree appears.
            Assert.Empty(m.GetFuncWestMenuByUserIDAndOrgID("h2r-u6", "h2r-o7").Where(f => f.OriginalUserFunc.FuncID.StartsWith("h2r-m")));

            CYFunc f6 = m.GetFuncRightByIdentityIDAndType("h2r-d6", IdentityType.Duty).Select(f => f.OriginalFunc).Single(f => f.Checked);
            Assert.Equal("h2r-m6", f6.FuncID);
            Assert.True(f6.IsDutyFunc);

            f7.NewChecked = false;
            m.UpdateUserFuncAuthorize(new List<UserFunc> { f7 });
            // After m7 is unchecked, the overload that also takes the duty returns m5 and m6, two
            // rows.
            Assert.Equal(2, m.GetFuncWestMenuByUserIDAndOrgID("h2r-u6", "h2r-o6", "h2r-d6").Count(f => f.OriginalUserFunc.FuncID.StartsWith("h2r-m")));
        }
    }
}
