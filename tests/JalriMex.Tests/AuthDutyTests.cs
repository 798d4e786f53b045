/*
 * Tests employees, duties and the links between users and duties against the fixture's database
 * through the shared wrapper manager. It also cross-checks that another service and the workflow's
 * approver lookup read the same rows. Rows are seeded by manager add calls or by REPLACE INTO,
 * each under a test's own id prefix (ae-, ad-, aud-), so a rerun overwrites rather than collides.
 * Root is the id of the top organisation, which the seeded data names 总部. Check methods return
 * "True" or "False" by comparing a code against the rows that other ids hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.BPM.ObjectManager;
using JalriMex.DraviTec;
using JalriMex.Shared;
using LORROVAN.Manager;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// Employees, duties and the duties users hold (db/110_auth_duties.sql) through 015's
    /// AuthorizationWrapperManager and the services that ServerHostFixture opens.
    /// </summary>
    public class AuthDutyTests : IClassFixture<ServerHostFixture>
    {
        /// <summary>
        /// Id of the top organisation in a new database, used as the parent and legal organisation
        /// throughout.
        /// </summary>
        const string Root = "00000000-0000-0000-0000-000000000000";

        /// <summary>
        /// A property, so each access goes back to AuthorizationWrapperManager.Manager.
        /// </summary>
        static IAuthorizationWrapperManager Manager
        {
            get { return AuthorizationWrapperManager.Manager; }
        }

        [Fact]
        public void AdministratorPassesTheLoginsOwnReads()
        {
            // LoginViewModel.ProcessLogin: the user, its password hash, its dates, then its duties by employee.
            CYUser user = Manager.GetUser("admin").OriginalUser;
            // The stored password is a hash, and the plain-text password must verify against it.
            Assert.True(EncryptUtils.VerifyPlainTextWithHash("admin", user.Password));
            // The test expects an effective date no later than today and no expiry date.
            Assert.True(user.EffDate.HasValue && user.EffDate.Value <= DateTime.Now.Date && !user.ExpDate.HasValue);
            List<CYUserDuty> duties = Manager.GetUserDutyByEmployeeId(user.EmployeeID).Select(u => u.OriginalItem).ToList();
            Assert.True(duties.Exists(p => p.DutyName.Contains("系统管理员")));
            // Single: admin holds exactly one duty, and it is in the root organisation.
            Assert.Equal(Root, duties.Single().OrgID);
            Assert.Equal("总部", duties.Single().OrgName);
        }

        [Fact]
        public void EmployeesAreAddedWithTheirUserReadUpdatedAndDeleted()
        {
            // Passwords go to AddEmployees already hashed, and the same hash must come back
            // unchanged after the update below.
            string hash = EncryptUtils.GetHash("pw");
            // Two employees are added in one call. Only the first carries UserName and Password,
            // from which the user row read below is made. Returned employees come back with
            // OrgName filled in.
            CYEmployee added = Manager.AddEmployees(new[] { new CYEmployeeWrapper(new CYEmployee
            {
                EmployeeID = "ae-1", OrgID = Root, EmployeeCode = "ae-001", EmployeeName = "王五", Sex = SexType.Female,
                BirthDay = new DateTime(1990, 5, 6), ListOrder = 3, IsValid = true, EffDate = new DateTime(2020, 1, 1),
                UserName = "ae-wang", Password = hash
            }), new CYEmployeeWrapper(new CYEmployee { EmployeeID = "ae-2", OrgID = Root, EmployeeCode = "ae-002", EmployeeName = "赵六" }) })
                .Single(e => e.OriginalEmployee.EmployeeID == "ae-1").OriginalEmployee;
            Assert.Equal("总部", added.OrgName);
            Assert.Equal("ae-wang", added.UserName);

            CYEmployee read = Manager.GetEmployeesByOrg(Root).Single(e => e.OriginalEmployee.EmployeeID == "ae-1").OriginalEmployee;
            Assert.Equal(SexType.Female, read.Sex);
            Assert.Equal(new DateTime(1990, 5, 6), read.BirthDay);
            Assert.Equal(3, read.ListOrder);
            // Takes a comma-separated id list; OrderBy makes the check independent of the order of
            // return.
            Assert.Equal(new[] { "ae-1", "ae-2" }, Manager.GetEmployeesByID("ae-1,ae-2").Select(e => e.OriginalEmployee.EmployeeID).OrderBy(i => i));
            CYUser user = Manager.GetUser("ae-wang").OriginalUser;
            Assert.Equal("ae-1", user.EmployeeID);
            Assert.Equal("王五", user.EmployeeName);
            Assert.True(EncryptUtils.VerifyPlainTextWithHash("pw", user.Password));
            Assert.Equal(new DateTime(2020, 1, 1), user.EffDate);

            read.EmployeeName = "王小五";
            // Renaming the login through the employee renames the user row, and its stored hash
            // stays the same.
            read.UserName = "ae-wang2";
            Assert.True(Manager.UpdateEmployees(new[] { new CYEmployeeWrapper(read) }));
            Assert.Equal("王小五", Manager.GetEmployeesByID("ae-1").Single().OriginalEmployee.EmployeeName);
            Assert.Equal(hash, Manager.GetUser("ae-wang2").OriginalUser.Password);

            // A code that another employee of the legal organisation holds is refused; the employee keeps its own.
            Assert.Equal("False", Manager.CheckEmployeeCodeIsRight("ae-2", "ae-001", Root, DateTime.Today));
            Assert.Equal("True", Manager.CheckEmployeeCodeIsRight("ae-1", "ae-001", Root, DateTime.Today));

            // Deleting the employees also removes ae-1's user, so GetUser returns a wrapper whose
            // OriginalUser is null.
            Assert.True(Manager.DeleteEmployees(Manager.GetEmployeesByID("ae-1,ae-2")));
            Assert.Empty(Manager.GetEmployeesByID("ae-1,ae-2"));
            Assert.Null(Manager.GetUser("ae-wang2").OriginalUser);
        }

        [Fact]
        public void DutiesAreAddedReadUpdatedAndDeleted()
        {
            // Parent organisation for the duties, inserted directly under Root.
            TestDatabase.Execute("REPLACE INTO CYOrg (OrgID, OrgName, POrgID) VALUES ('ad-o', '审计部', @p0)", Root);
            // Returned duties carry OrgName joined from the organisation.
            CYDuty added = Manager.AddDuties(new[]
            {
                new CYDutyWrapper(new CYDuty { DutyID = "ad-1", DutyCode = "ad-01", DutyName = "部门经理", OrgID = "ad-o", ListOrder = 1, IsManager = true }),
                new CYDutyWrapper(new CYDuty { DutyID = "ad-2", DutyCode = "ad-02", DutyName = "审计员", OrgID = "ad-o", ListOrder = 2 })
            }).First().OriginalDuty;
            Assert.Equal("审计部", added.OrgName);
            Assert.True(added.IsManager);

            Assert.Equal(new[] { "ad-1", "ad-2" }, Manager.GetDutyByOrg("ad-o").Select(d => d.OriginalDuty.DutyID).Where(i => i.StartsWith("ad-")));
            // The first argument matches part of the duty name: 审计 matches 审计员 but not 部门经理.
            CYDuty duty = Manager.GetAllDuty("审计", "ad-o").Single().OriginalDuty;
            Assert.Equal("ad-2", duty.DutyID);
            duty.DutyName = "高级审计员";
            // A null ListOrder leaves the stored value unchanged; the read below still finds 2.
            duty.ListOrder = null;
            Assert.True(Manager.UpdateDuties(new[] { new CYDutyWrapper(duty) }));
            duty = Manager.GetAllDuty("高级", "ad-o").Single().OriginalDuty;
            Assert.Equal("高级审计员", duty.DutyName);
            Assert.Equal(2, duty.ListOrder);

            // A code that another duty holds is refused; the duty being edited keeps its own.
            Assert.Equal("False", Manager.CheckDutyCodeIsRight("ad-2", "ad-01"));
            Assert.Equal("True", Manager.CheckDutyCodeIsRight("ad-2", "ad-02"));

            // Duties can be deleted by wrapper or by a comma-terminated id list.
            Assert.True(Manager.DeleteDuties(new[] { new CYDutyWrapper(duty) }));
            Assert.True(Manager.DeleteDutiesByIds("ad-1,"));
            Assert.Empty(Manager.GetAllDuty("", "ad-o").Where(d => d.OriginalDuty.DutyID.StartsWith("ad-")));
        }

        [Fact]
        public void UserDutiesAreHeldAddedOnceReadByUserAndEmployeeAndRemoved()
        {
            // Employee, user and two duties are inserted directly; only the first duty has
            // IsManager set.
            TestDatabase.Execute("REPLACE INTO CYEmployee (EmployeeID, EmployeeName, OrgID) VALUES ('aud-e', '孙七', @p0)", Root);
            TestDatabase.Execute("REPLACE INTO CYUser (UserID, UserName, EmployeeID) VALUES ('aud-u', 'aud-u', 'aud-e')");
            TestDatabase.Execute("REPLACE INTO CYDuty (DutyID, DutyCode, DutyName, OrgID, ListOrder, IsManager) VALUES ('aud-p1', 'aud-1', '主任', @p0, 1, 1), ('aud-p2', 'aud-2', '秘书', @p0, 2, 0)", Root);
            var held = new List<CYUserDuty>
            {
                new CYUserDuty { UserID = "aud-u", OrgID = Root, DutyID = "aud-p1" },
                new CYUserDuty { UserID = "aud-u", OrgID = Root, DutyID = "aud-p2" }
            };
            // Adding a link that already exists still returns true without duplicating it: the
            // reads below find two duties, not three.
            Assert.True(Manager.AddUserDuties(held));
            Assert.True(Manager.AddUserDuties(held.Take(1).ToList()));

            // Reads the user's duties within Root, in order, each carrying its IsManager flag and
            // organisation name.
            List<CYUserDuty> duties = Manager.GetUserDuty("aud-u", Root).Select(d => d.OriginalItem).ToList();
            Assert.Equal(new[] { "主任", "秘书" }, duties.Select(d => d.DutyName));
            Assert.Equal(new[] { true, false }, duties.Select(d => d.IsManager));
            Assert.Equal("总部", duties[0].OrgName);
            Assert.Equal(new[] { "aud-p1", "aud-p2" }, Manager.GetDutyByUser("aud-u").Select(d => d.OriginalDuty.DutyID));
            // The same two links are reached from the employee through the user's EmployeeID.
            Assert.Equal(2, Manager.GetUserDutyByEmployeeId("aud-e").Count());
            // 001's GetEmployeeDuties reads the same procedure as duties.
            Assert.Equal(new[] { "aud-1", "aud-2" }, RENREVANService.Instance.GetEmployeeDuties("aud-e").Select(d => d.DutyCode));
            // The workflow's approver lookup finds the user by the duty held.
            Assert.Equal("aud-u", BPMObjectManager.ManagerInstance().GetApprover(Root, "aud-p2", "").Single().UserID);

            // Duty ids go in as a quoted, comma-separated list. An id with no link ('nothing') is
            // skipped and the call still returns true.
            Assert.True(Manager.DelUserDuties(Root, "aud-u", "'aud-p1','nothing'"));
            // With an empty organisation id, the one remaining link is still found.
            Assert.Equal(new[] { "aud-p2" }, Manager.GetUserDuty("aud-u", "").Select(d => d.OriginalItem.DutyID));
        }
    }
}
