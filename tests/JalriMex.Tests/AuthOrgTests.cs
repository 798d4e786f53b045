/*
 * Tests the organisation tree, users, password change and a user's login organisation through the
 * shared wrapper manager on the fixture's database. Organisations are added under a parent id. The
 * tests then check the derived parent name, IsLowest and Level as children are added, moved, paged
 * and deleted. Other rows come from REPLACE INTO or the AddEmployee helper, each under a test's
 * own id prefix (ao-, au-, al-), so reruns overwrite them. Each org test ends by deleting its top
 * organisation, which is expected to remove the whole subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.DraviTec;
using JalriMex.Shared;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// Organisations, users and the login organisation (db/100_auth_users.sql, db/105_auth_orgs.sql)
    /// through 015's AuthorizationWrapperManager and the services that ServerHostFixture opens.
    /// </summary>
    public class AuthOrgTests : IClassFixture<ServerHostFixture>
    {
        /// <summary>
        /// Id of the top organisation in a new database, named 总部 by the seeded data.
        /// </summary>
        const string Root = "00000000-0000-0000-0000-000000000000";

        static IAuthorizationWrapperManager Manager
        {
            get { return AuthorizationWrapperManager.Manager; }
        }

        [Fact]
        public void OrgsAreAddedUnderTheirParentReadUpdatedAndDeleted()
        {
            // The parent id is passed as the first argument, not set on the org. The result comes
            // back with POrgID and POrgName filled, and IsLowest true for a new leaf.
            CYOrg a = Manager.AddOrgs(Root, new[] { new CYOrg { OrgID = "ao-a", OrgCode = "ao-A", OrgName = "分公司", OrgSort = OrgNature.法人单位 } })
                .Single().OriginalOrg;
            Assert.Equal(Root, a.POrgID);
            Assert.Equal("总部", a.POrgName);
            Assert.True(a.IsLowest);
            // Two departments under ao-a, which stops ao-a from being lowest.
            Manager.AddOrgs("ao-a", new[]
            {
                new CYOrg { OrgID = "ao-b", OrgCode = "01", OrgName = "财务部", OrgSort = OrgNature.职能部门, ListOrder = 2 },
                new CYOrg { OrgID = "ao-c", OrgCode = "02", OrgName = "办公室", OrgSort = OrgNature.职能部门, EffDate = new DateTime(2020, 1, 1) }
            }).ToList();

            List<CYOrg> children = Manager.GetOrgChildren("ao-a").Select(o => o.OriginalOrg).ToList();
            Assert.Equal(new[] { "ao-b", "ao-c" }, children.Select(o => o.OrgID));
            Assert.Equal(2, children[0].ListOrder);
            Assert.Equal(new DateTime(2020, 1, 1), children[1].EffDate);
            // The second argument filters by part of the name. With "1", 办公 finds one child; with
            // "0" and no name filter, nothing is found.
            Assert.Equal("办公室", Manager.GetOrgChildren("ao-a", "办公", "1").Single().OriginalOrg.OrgName);
            Assert.Empty(Manager.GetOrgChildren("ao-a", "", "0"));
            // Finding ao-a among Root's children by its code shows it is no longer lowest.
            Assert.False(Manager.GetOrgChildren(Root, "ao-A").Single().OriginalOrg.IsLowest);
            // Ancestors of ao-c from the root down, without ao-c itself.
            Assert.Equal(new[] { Root, "ao-a" }, Manager.GetParentAllChildOrgs("ao-c").Select(o => o.OriginalOrg.OrgID));

            // Reads one organisation by id; a missing id gives a null OriginalOrg, as the end of
            // the test shows.
            CYOrg b = Manager.GetOrgByUserDutyOrgId("ao-b").OriginalOrg;
            b.OrgName = "计划财务部";
            Assert.True(Manager.UpdateOrgs(new[] { b }));
            Assert.Equal("计划财务部", Manager.GetOrgByUserDutyOrgId("ao-b").OriginalOrg.OrgName);

            // A code that another row holds is refused; the row being edited keeps its own.
            Assert.Equal("False", Manager.CheckOrgCodeIsRight("ao-new", "ao-a", OrgNature.职能部门, "01", DateTime.Today));
            Assert.Equal("True", Manager.CheckOrgCodeIsRight("ao-b", "ao-a", OrgNature.职能部门, "01", DateTime.Today));
            // Codes clash only among rows of the same parent and nature. No child of ao-c has 01,
            // so the code is free there; ao-A is taken among Root's legal units.
            Assert.Equal("True", Manager.CheckOrgCodeIsRight("ao-new", "ao-c", OrgNature.职能部门, "01", DateTime.Today));
            Assert.Equal("False", Manager.CheckOrgCodeIsRight("ao-new", Root, OrgNature.法人单位, "ao-A", DateTime.Today));

            // Deleting both children makes ao-a lowest again.
            Assert.True(Manager.DeleteOrgs(new[] { b, Manager.GetOrgByUserDutyOrgId("ao-c").OriginalOrg }));
            Assert.Empty(Manager.GetOrgChildren("ao-a"));
            Assert.True(Manager.GetOrgByUserDutyOrgId("ao-a").OriginalOrg.IsLowest);
            Assert.True(Manager.DeleteOrgsByIds("ao-a,"));
            Assert.Null(Manager.GetOrgByUserDutyOrgId("ao-a").OriginalOrg);
        }

        [Fact]
        public void OrgTreeKeepsLevelsAndPagesChildrenWithTheirTotal()
        {
            // Builds ao-p under Root, children ao-p1 to ao-p5, and ao-p1x under ao-p1.
            Manager.AddOrgs(Root, new[] { new CYOrg { OrgID = "ao-p", OrgCode = "ao-P", OrgName = "分公司" } }).ToList();
            Manager.AddOrgs("ao-p", Enumerable.Range(1, 5).Select(i => new CYOrg { OrgID = "ao-p" + i, OrgCode = "0" + i, OrgName = "部门" + i })).ToList();
            Manager.AddOrgs("ao-p1", new[] { new CYOrg { OrgID = "ao-p1x", OrgCode = "01", OrgName = "科室" } }).ToList();
            // Level is not a data member: read in-process.
            var orgs = AuthorizationManager.AuthorizationManager.ManagerInstance().GetOrgChildren("ao-p1", "", "").ToList();
            // ao-p1x sits at level 3, below ao-p and ao-p1.
            Assert.Equal(3, orgs.Single().Level);

            var pc = new PagingClassWrapper(new PagingClass(2, 1, "OrgName", false));
            List<CYOrg> page = Manager.GetUserOrgs("ao-p", ref pc).Select(o => o.OriginalOrg).ToList();
            // RecordCount comes back through the ref argument as the total of all five children,
            // not the length of the page.
            Assert.Equal(5, pc.OriginalPagingClass.RecordCount);
            Assert.Equal(new[] { "部门3", "部门2" }, page.Select(o => o.OrgName));
            // An unknown sort column still yields a page rather than failing.
            pc = new PagingClassWrapper(new PagingClass(2, 2, "no such column", true));
            Assert.Equal(new[] { "ao-p5" }, Manager.GetUserOrgs("ao-p", ref pc).Select(o => o.OriginalOrg.OrgID));

            // Moving an org takes its subtree along; the old parent is lowest again, the new one not.
            CYOrg p1 = Manager.GetOrgByUserDutyOrgId("ao-p1").OriginalOrg;
            // Moving ao-p1 under its sibling ao-p2 carries ao-p1x along, so its level rises from 3
            // to 4.
            p1.POrgID = "ao-p2";
            Assert.True(Manager.UpdateOrgs(new[] { p1 }));
            Assert.Equal(4, AuthorizationManager.AuthorizationManager.ManagerInstance().GetOrgChildren("ao-p1", "", "").Single().Level);
            Assert.Equal(new[] { Root, "ao-p", "ao-p2", "ao-p1" }, Manager.GetParentAllChildOrgs("ao-p1x").Select(o => o.OriginalOrg.OrgID));
            Assert.False(Manager.GetOrgByUserDutyOrgId("ao-p2").OriginalOrg.IsLowest);
            p1.POrgID = "ao-p1x";
            // This update would put ao-p1 below its own child ao-p1x, and the test expects it to
            // return false.
            Assert.False(Manager.UpdateOrgs(new[] { p1 }));

            // Deleting ao-p takes the whole subtree, down to ao-p1x.
            Assert.True(Manager.DeleteOrgsByIds("ao-p,"));
            Assert.Null(Manager.GetOrgByUserDutyOrgId("ao-p1x").OriginalOrg);
        }

        [Fact]
        public void UsersAreAddedReadUpdatedAndDeleted()
        {
            // The employee must exist first so that the user comes back with the employee's name.
            AddEmployee("au-e1", "张三", Root);
            string hash = EncryptUtils.GetHash("pw1");
            CYUser added = Manager.AddUsers(new[] { new CYUserWrapper(new CYUser
            {
                UserID = "au-u1", UserCode = "U1", UserName = "au-zhang", Password = hash, EmployeeID = "au-e1",
                IsValid = true, EffDate = new DateTime(2020, 1, 1), LoginFlag = 3
            }) }).Single().OriginalUser;
            Assert.Equal("张三", added.EmployeeName);

            CYUser user = Manager.GetUser("au-zhang").OriginalUser;
            Assert.True(EncryptUtils.VerifyPlainTextWithHash("pw1", user.Password));
            Assert.Equal(new DateTime(2020, 1, 1), user.EffDate);
            Assert.Null(user.ExpDate);
            Assert.Equal(3, user.LoginFlag);
            // OrgID was never set on the user; it reads back as Root, the organisation of the
            // linked employee.
            Assert.Equal(Root, user.OrgID);
            Assert.Equal("au-u1", Manager.GetUserByEmployeeID("au-e1").Single().OriginalUser.UserID);
            Assert.Contains("au-u1", Manager.GetUsersByOrg(Root).Select(u => u.OriginalUser.UserID));
            // Matches part of the employee name within Root. The prefix filter keeps Single from
            // tripping on other matching users.
            Assert.Equal("au-u1", Manager.GetUsersByEmployeeName("张", Root, "").Single(u => u.OriginalUser.UserID.StartsWith("au-")).OriginalUser.UserID);

            user.UserCode = "U1b";
            user.ExpDate = new DateTime(2030, 1, 1);
            Assert.True(Manager.UpdateUsers(new[] { new CYUserWrapper(user) }));
            user = Manager.GetUserByID("au-u1").OriginalUser;
            Assert.Equal("U1b", user.UserCode);
            Assert.Equal(new DateTime(2030, 1, 1), user.ExpDate);
            // The update leaves the stored hash unchanged.
            Assert.Equal(hash, user.Password);

            // A login name that another user holds is refused; the user being edited keeps its own.
            Assert.Equal("False", Manager.CheckUserNameIsRight("au-other", "au-zhang"));
            Assert.Equal("True", Manager.CheckUserNameIsRight("au-u1", "au-zhang"));
            // A name that nobody holds is accepted for any id.
            Assert.Equal("True", Manager.CheckUserNameIsRight("au-other", "au-li"));

            Assert.True(Manager.DeleteUsers(new[] { new CYUserWrapper(user) }));
            // After deletion GetUser returns a wrapper whose OriginalUser is null.
            Assert.Null(Manager.GetUser("au-zhang").OriginalUser);
        }

        [Fact]
        public void PasswordChangesOnlyWithTheRightOldOneAndIsStoredAsTheLoginChecksIt()
        {
            // Seeds a user whose stored password is the hash of "old".
            TestDatabase.Execute("REPLACE INTO CYUser (UserID, UserName, Password) VALUES ('au-pw', 'au-pw', @p0)", EncryptUtils.GetHash("old"));

            // A wrong old password is refused, and the stored hash stays as it was.
            Assert.False(Manager.UpdatePWD("au-pw", "wrong", "new"));
            Assert.True(EncryptUtils.VerifyPlainTextWithHash("old", Manager.GetUser("au-pw").OriginalUser.Password));
            // The new, non-ASCII password is stored as a hash that VerifyPlainTextWithHash
            // accepts.
            Assert.True(Manager.UpdatePWD("au-pw", "old", "新密码"));
            Assert.True(EncryptUtils.VerifyPlainTextWithHash("新密码", Manager.GetUser("au-pw").OriginalUser.Password));
            // An unknown user name gives false.
            Assert.False(Manager.UpdatePWD("au-nobody", "old", "new"));
        }

        [Fact]
        public void UserOrgsFollowTheDutiesTheUserHoldsAndTheLoginOrgIsRemembered()
        {
            // Builds legal unit al-l, department al-d under it and section al-k under al-d; the
            // employee sits in al-d.
            Manager.AddOrgs(Root, new[] { new CYOrg { OrgID = "al-l", OrgCode = "al-L", OrgName = "子公司", OrgSort = OrgNature.法人单位 } }).ToList();
            Manager.AddOrgs("al-l", new[] { new CYOrg { OrgID = "al-d", OrgCode = "01", OrgName = "工程部", OrgSort = OrgNature.职能部门 } }).ToList();
            Manager.AddOrgs("al-d", new[] { new CYOrg { OrgID = "al-k", OrgCode = "01", OrgName = "一科", OrgSort = OrgNature.科室 } }).ToList();
            AddEmployee("al-e", "李四", "al-d");
            TestDatabase.Execute("REPLACE INTO CYUser (UserID, UserName, EmployeeID) VALUES ('al-u', 'al-u', 'al-e')");
            // The user holds two duties: one in the section al-k and one directly in the legal
            // unit al-l.
            TestDatabase.Execute("REPLACE INTO CYDuty (DutyID, DutyCode, DutyName, OrgID) VALUES ('al-p1', 'P1', '科长', 'al-k'), ('al-p2', 'P2', '会计', 'al-l')");
            TestDatabase.Execute("REPLACE INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID) VALUES ('al-ud1', 'al-u', 'al-k', 'al-p1'), ('al-ud2', 'al-u', 'al-l', 'al-p2')");

            // The user's department is al-d, where the employee sits.
            Assert.Equal("al-d", Manager.GetUserDept("al-u").OriginalOrg.OrgID);
            // The user's organisations are those of the duties held, al-l then al-k; al-d is not
            // among them.
            Assert.Equal(new[] { "al-l", "al-k" }, Manager.GetUserOrgs("al-u").Select(o => o.OriginalOrg.OrgID));
            // Before any login choice is stored, the user's Org is the legal unit al-l.
            Assert.Equal("al-l", Manager.GetUserByID("al-u").OriginalUser.Org.OrgID);
            Assert.Equal(new[] { "al-l" }, Manager.GetLegalOrgByUserId("al-u").Select(o => o.OriginalOrg.OrgID));
            // Expected to return only the department al-d under legal unit al-l for this user; an
            // unknown user gives none.
            Assert.Equal(new[] { "al-d" }, Manager.GetDepartByLegalOrgIdAndUserId("al-l", "al-u", (int)OrgNature.职能部门).Select(o => o.OriginalOrg.OrgID));
            Assert.Empty(Manager.GetDepartByLegalOrgIdAndUserId(Root, "al-nobody", (int)OrgNature.职能部门));

            // Stores al-k with duty al-p1 as the login choice, and GetOrg then returns al-k.
            Assert.True(Manager.SetUserLoginOrgDuty("al-u", "al-k", "al-p1"));
            Assert.Equal("al-k", Manager.GetOrg("al-u").OriginalOrg.OrgID);
            // With true, there is one row per duty. IsCurrent marks the stored pair, and BizOrgID
            // is the legal unit al-l for both rows, including the section's duty.
            UserDutyOrg[] rows = Manager.GetUserDutyOrg("al-u", true).Select(w => w.OriginalUserDutyOrg).ToArray();
            Assert.Equal(new[] { "al-p2", "al-p1" }, rows.Select(r => r.DutyID));
            Assert.Equal(new[] { false, true }, rows.Select(r => r.IsCurrent));
            Assert.Equal(new[] { "al-l", "al-l" }, rows.Select(r => r.BizOrgID));
            // With false there is one row per organisation. The section row has no DutyID, yet it
            // is current because al-k is the stored organisation.
            rows = Manager.GetUserDutyOrg("al-u", false).Select(w => w.OriginalUserDutyOrg).ToArray();
            Assert.Equal(new[] { "子公司", "一科" }, rows.Select(r => r.OrgName));
            Assert.Null(rows[1].DutyID);
            Assert.True(rows[1].IsCurrent);

            // Deleting al-l removes its subtree and with it every organisation the user had
            // through duties.
            Assert.True(Manager.DeleteOrgsByIds("al-l,"));
            Assert.Empty(Manager.GetUserOrgs("al-u"));
        }

        /// <summary>
        /// Inserts or overwrites an employee row directly, setting only its id, name and
        /// organisation.
        /// </summary>
        static void AddEmployee(string id, string name, string orgId)
        {
            TestDatabase.Execute("REPLACE INTO CYEmployee (EmployeeID, EmployeeName, OrgID) VALUES (@p0, @p1, @p2)", id, name, orgId);
        }
    }
}
