/*
 * Opens the service hosts in-process once per test class through ServerHostFixture, then calls
 * them through the client wrappers. The calls reach the database through the managers. The
 * workflow test stores a template's XAML, starts an instance, and polls the task rows until a
 * waiting task appears. It then submits a rejection and cancels the instance. Pending depends on
 * the instance's task rows, which the poll reads back through BPMObjectManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Threading;
using JalriMex.BPM.ObjectManager;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.DraviTec;
using JalriMex.Service.Utility;
using JalriMex.Services;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>JalriMex.Services opened in-process as Program opens it, from this assembly's config (port 48080).</summary>
    public class ServerHostFixture : IDisposable
    {
        /// <summary>
        /// The field initializer opens every host when xUnit builds the fixture, which happens
        /// before the first ServerTests test. Dispose closes them after the class's last test.
        /// </summary>
        readonly IList<ServiceHost> hosts = Program.OpenHosts();

        public void Dispose()
        {
            foreach (ServiceHost host in hosts)
            {
                host.Close();
            }
        }
    }

    /// <summary>015's clients → channel pool → the services → 004/009's managers → MariaDB (db/100_*, db/300_*).</summary>
    public class ServerTests : IClassFixture<ServerHostFixture>
    {
        [Fact]
        public void LoginUserIsReadThroughAuthorizationService()
        {
            // "admin" comes from the seeded rows. The stored password value is returned exactly as
            // the row holds it.
            var user = AuthorizationWrapperManager.Manager.GetUser("admin").OriginalUser;
            Assert.Equal("00000000-0000-0000-0000-000000000000", user.UserID);
            Assert.Equal("0DQyKsYCrwYaT2BKUfe7kIyAsMdQDgAR", user.Password);
            // An unknown name gives a wrapper whose OriginalUser is null, not a null wrapper and
            // not an exception.
            Assert.Null(AuthorizationWrapperManager.Manager.GetUser("nobody").OriginalUser);
        }

        [Fact]
        public void BusinessTypesAreReadThroughBPMService()
        {
            // Single requires that exactly one business type is seeded.
            var type = BPMManager.Manager.GetAllWFBisTypes().Single().OriginalWFBusinessType;
            Assert.Equal("FYBX", type.WFBisTypeCode);
            Assert.True(type.IsValid);
        }

        [Fact]
        public void WorkflowStartedSubmittedAndCancelledThroughBPMServiceFromItsTemplate()
        {
            // EngineTests' rows: the task templates of Data/ApprovalWorkflow.xaml, here template e-wf1's WFLoadXaml.
            RuntimeHelpers.RunClassConstructor(typeof(EngineTests).TypeHandle);
            // RunClassConstructor on the line above makes sure EngineTests' rows exist first. The
            // XAML is bound as @p0 so that its quotes and markup never become part of the SQL
            // text.
            TestDatabase.Execute("REPLACE INTO WFTemplate (WFTemplateID, WFTemplateName, WFLoadXaml) VALUES ('e-wf1', '报销', @p0)",
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ApprovalWorkflow.xaml")));

            // The arguments are the template id, the new instance, the starting user's status, the
            // next handler's status (u1), and empty status and form item arrays.
            Guid id = BPMManager.Manager.StartWorkflow("e-wf1", new WFInstanceWrapper(new WFInstance { WFTemplateID = "e-wf1", WFInstanceName = "报销", StartUserID = "u0" }),
                new WFStatusWrapper(new WFStatus { OrgID = "d0", DutyID = "p0", UserID = "u0" }), new WFStatusWrapper(new WFStatus { OrgID = "d1", DutyID = "p1", UserID = "u1" }),
                new WFStatusWrapper[0], new FormTemplateItemWrapper[0]);
            // Waits for the first task after "start", the one assigned to u1.
            WFTaskInstance first = Pending(id, 1);
            var data = new SubmitData { SubmitOption = new WFTaskOption { WFTaskOptionValue = "驳回" } };
            data.SubmitStatus = new WFStatus { TaskInstanceID = first.WFTaskInstanceID, OrgID = "d1", DutyID = "p1", UserID = "u1" };
            // The submit carries the option "驳回" and is made as u1 against that task's bookmark.
            Assert.True(BPMManager.Manager.SubmitWorkflow(first.WFTaskInstanceID, id, first.BookMark, new SubmitDataWrapper(data)));
            // After the rejection, a second waiting task appears with the first task's bookmark,
            // so the flow has come back to the same step.
            Assert.Equal(first.BookMark, Pending(id, 2).BookMark);

            // WorkflowCancel returns a text containing the instance id. The stored instance status
            // then reads 取消.
            Assert.Equal("实例已取消:" + id, BPMManager.Manager.WorkflowCancel(id.ToString()));
            Assert.Equal(EnumWFStatus.取消, BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(id.ToString()).Single().WFInstanceStatus);
        }

        /// <summary>The waiting task of the instance, once it has count tasks besides "start".</summary>
        static WFTaskInstance Pending(Guid id, int count)
        {
            // && binds tighter than ||, so the loop returns once enough tasks include a waiting
            // one, or at i == 100, roughly ten seconds. On timeout, Single throws when there is no
            // waiting task or more than one.
            for (int i = 0; ; i++)
            {
                var tasks = BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(id.ToString()).Where(t => t.BookMark != "start").ToList();
                if (tasks.Count >= count && tasks.Any(t => t.WFTaskInstanceStatus == EnumWFStatus.等待) || i == 100)
                {
                    return tasks.Single(t => t.WFTaskInstanceStatus == EnumWFStatus.等待);
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// The typed fault from the database layer passes through the channel pool to the caller
        /// unchanged.
        /// </summary>
        [Fact]
        public void DatabaseErrorReachesClientAsSqlFault()
        {
            // P1GetUserByName's parameter is VARCHAR(50): MariaDB refuses a longer name.
            Assert.Throws<FaultException<CYSqlFault>>(() => AuthorizationWrapperManager.Manager.GetUser(new string('x', 60)));
        }
    }
}
