/*
 * Drives the workflow engine end to end on the approval template and checks the instance and task
 * rows it writes. The static constructor keeps the configuration system across HttpRuntime's
 * static initialisation and loads EngineTests.sql; BPMInstanceTests forces it to run before using
 * the same data. Start launches an instance addressed to d1/p1/u1 and attaches the form amount
 * that the route rule reads. Pending and Wait poll because the engine persists tasks
 * asynchronously, and Submit answers a waiting task under that task's own addressing.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web;
using JalriMex.BPM.Engine;
using JalriMex.BPM.ObjectManager;
using JalriMex.BPMObject;
using JalriMex.CustomExpression.Kernels;
using JalriMex.FormObject;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// 008's engine with 006's activities on MariaDB, running Data/ApprovalWorkflow.xaml (部门审批, then
    /// 同意 goes to the branch node, whose route rule sends 10000 or more to 领导审批; 驳回 goes back),
    /// with the rows of EngineTests.sql.
    /// </summary>
    public class EngineTests
    {
        /// <summary>
        /// Task template ids of the first approval and the leader approval in the template.
        /// </summary>
        const string First = "6b0d8c3e-5a51-4f7a-9a43-2f4d3c1e7a01", Leader = "6b0d8c3e-5a51-4f7a-9a43-2f4d3c1e7a03";
        static readonly string xaml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ApprovalWorkflow.xaml"));

        static EngineTests()
        {
            // The activities' OA messages start System.Web, which under Mono outside the default
            // AppDomain drops the application config: it is put back (as in MessageTests).
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            // The saved object is written back after HttpRuntime's static constructor, so later
            // ConfigurationManager reads still see the application config.
            object client = system.GetValue(null);
            RuntimeHelpers.RunClassConstructor(typeof(HttpRuntime).TypeHandle);
            system.SetValue(null, client);
            TestDatabase.ExecuteFile("EngineTests.sql");
        }


        /// <summary>
        /// Same polling as in BPMInstanceTests: 200 tries at 100 ms, about 20 seconds, then
        /// TimeoutException.
        /// </summary>
        static T Wait<T>(Func<T> get) where T : class
        {
            for (int i = 0; i < 200; i++)
            {
                T value = get();
                if (value != null) return value;
                Thread.Sleep(100);
            }
            throw new TimeoutException();
        }

        /// <summary>
        /// Single throws if the instance is missing or duplicated, unlike SingleOrDefault in
        /// BPMInstanceTests.
        /// </summary>
        static WFInstance Instance(Guid id) { return BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(id.ToString()).Single(); }

        static List<WFTaskInstance> Tasks(Guid id) { return BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(id.ToString()).ToList(); }

        /// <summary>The pending task of the step, once there are count of them.</summary>
        static WFTaskInstance Pending(Guid id, string taskTemplateId, int count = 1)
        {
            return Wait(() =>
            {
                var tasks = Tasks(id).Where(t => t.WFTaskTemplateID == taskTemplateId).ToList();
                // Stays null until at least count tasks of the step exist, so after a rejection
                // Pending(id, First, 2) waits for the new first-approval task instead of returning
                // the old one.
                return tasks.Count < count ? null : tasks.FirstOrDefault(t => t.WFTaskInstanceStatus == EnumWFStatus.等待);
            });
        }

        /// <summary>Starts an instance by d0/p0/u0 whose first approver is d1/p1/u1, with a form amount.</summary>
        static Guid Start(string amount)
        {
            var instance = new WFInstance { WFTemplateID = "e-wf1", WFInstanceName = "报销", StartDeptID = "d0", StartDutyID = "p0", StartUserID = "u0" };
            // Fully addressed to d1/p1/u1, so the first bookmark is d1p1u1 followed by the task
            // template id.
            Guid id = WorkflowEngineManager.StartWorkflowServer(xaml, instance, new WFStatus { OrgID = "d0", DutyID = "p0", UserID = "u0" },
                new WFStatus { OrgID = "d1", DutyID = "p1", UserID = "u1" }, new List<WFStatus>(), new List<FormTemplateItem>());
            // amount becomes the FormData value that the branch node's route rule compares with
            // 10000.
            TestDatabase.Execute("INSERT INTO FormInstance (FormInstanceID, WFInstanceID, FormTemplateID) VALUES (@p0, @p0, 'e-ft1');" +
                "INSERT INTO FormData (FormDataID, FormInstanceID, FormTemplateItemID, DataValue) VALUES (@p0, @p0, 'e-fti1', @p1);", id.ToString(), amount);
            return id;
        }

        static bool Submit(Guid id, WFTaskInstance task, string option)
        {
            var data = new SubmitData { SubmitOption = new WFTaskOption { WFTaskOptionValue = option } };
            // Submits under the task's own addressing; 张三 is the name later recorded as Operator.
            data.SubmitStatus = new WFStatus { TaskInstanceID = task.WFTaskInstanceID, OrgID = task.OrgID, DutyID = task.DutyID, UserID = task.UserID, EmployeeName = "张三" };
            return WorkflowEngineManager.submitWorkflow(xaml, id, task.BookMark, data);
        }

        [Fact]
        public void StartWritesTheInstanceAndItsStartTaskAndWaitsAtTheFirstApproval()
        {
            Guid id = Start("100");

            WFTaskInstance task = Pending(id, First);
            Assert.Equal("d1p1u1" + First, task.BookMark);
            Assert.Equal(new[] { "d1", "p1", "u1", "部门审批" }, new[] { task.OrgID, task.DutyID, task.UserID, task.WFTaskInstanceName });
            WFTaskInstance start = Tasks(id).Single(t => t.BookMark == "start");
            Assert.Equal(EnumWFStatus.完成, start.WFTaskInstanceStatus);
            Assert.Equal("e-wf1", start.WFTemplateID);
            Assert.Equal(EnumWFStatus.等待, Instance(id).WFInstanceStatus);
        }

        [Fact]
        public void ApprovalsAlongTheRouteRuleEndTheInstanceApproved()
        {
            Guid id = Start("12000");

            WFTaskInstance first = Pending(id, First);
            Assert.True(Submit(id, first, "同意"));
            WFTaskInstance leader = Pending(id, Leader);
            // The leader step is addressed back to the start department d0, so its bookmark is d0
            // followed by the Leader id.
            Assert.Equal("d0" + Leader, leader.BookMark);
            Assert.True(Submit(id, leader, "同意"));

            Wait(() => Instance(id).WFInstanceStatus == EnumWFStatus.完成 ? "" : null);
            List<WFTaskInstance> tasks = Tasks(id);
            Assert.Equal(new[] { "同意", "张三" }, new[] { tasks.Single(t => t.WFTaskInstanceID == first.WFTaskInstanceID).SuccessMsg, tasks.Single(t => t.WFTaskInstanceID == leader.WFTaskInstanceID).Operator });
            // For 12000 the branch node records 大额 as its description.
            Assert.Equal("大额", tasks.Single(t => t.WFTaskInstanceName == "分支判断").Description);
            Assert.Equal(EnumWFStatus.完成, tasks.Single(t => t.BookMark == "end").WFTaskInstanceStatus);
            Assert.DoesNotContain(tasks, t => t.WFTaskInstanceStatus == EnumWFStatus.等待);
        }

        [Fact]
        public void SmallAmountSkipsTheLeaderAndRejectionGoesBackToTheFirstApproval()
        {
            Guid id = Start("100");

            WFTaskInstance first = Pending(id, First);
            Assert.True(Submit(id, first, "驳回"));
            // The new first-approval task reuses the rejected task's bookmark.
            WFTaskInstance again = Pending(id, First, 2);
            Assert.Equal(first.BookMark, again.BookMark);
            Assert.Equal("驳回", Tasks(id).Single(t => t.WFTaskInstanceID == first.WFTaskInstanceID).SuccessMsg);
            Assert.Equal(EnumWFStatus.等待, Instance(id).WFInstanceStatus);

            Assert.True(Submit(id, again, "同意"));
            Wait(() => Instance(id).WFInstanceStatus == EnumWFStatus.完成 ? "" : null);
            // 100 is below 10000, so after the second 同意 no leader task was ever created.
            Assert.DoesNotContain(Tasks(id), t => t.WFTaskTemplateID == Leader);
        }

        [Fact]
        public void RouteIsThatOfTheFirstRuleHoldingForTheFormValues()
        {
            var form = new[] { new FormTemplateItem { DisplayName = "金额", DataValue = "12000" }, new FormTemplateItem { DisplayName = "部门", DataValue = "财务部" } };
            var rules = new Dictionary<string, string>
            {
                { " #部门# NotIn 财务部,人事部 ", "A" },
                { " #金额# ÷ 4 - 1 < 2999 Or 1 + 2 × 3 = 9 ", "B" },
                { " ( #金额# + 500 ) × 2 ≥ 25000 And #部门# In 人事部,财务部 ", "C" },
                { " #金额# > 0 ", "D" },
            };

            // Rules are tried in order. A fails because 财务部 is in the list. B fails: 12000 ÷ 4 − 1
            // = 2999 is not below 2999, and 1 + 2 × 3 = 7, not 9. C holds: (12000 + 500) × 2 =
            // 25000 ≥ 25000 and 财务部 is listed, so C wins before D is reached.
            Assert.Equal("C", rules.GetExpressionValue(form));
            // When no rule holds, the result is null.
            Assert.Null(new Dictionary<string, string> { { " #部门# = 人事部 ", "A" } }.GetExpressionValue(form));
        }

        [Fact]
        public void CancelMarksTheInstanceCancelled()
        {
            Guid id = Start("100");
            Pending(id, First);

            Assert.Equal("实例已取消:" + id, WorkflowEngineManager.WorkflowCancelServer(xaml, id));

            Assert.Equal(EnumWFStatus.取消, Instance(id).WFInstanceStatus);
            // Once the instance is cancelled, its persisted file under WorkflowInstances goes
            // away; Wait returns when the file no longer exists.
            string stored = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WorkflowInstances", id + ".xml");
            Wait(() => File.Exists(stored) ? null : "");

            // With the engine flag off the waiting approval still ends cancelled.
            id = Start("100");
            Pending(id, First);
            // isRun is static and shared, so finally restores it for the other tests even if the
            // wait times out.
            WorkflowEngineManager.isRun = false;
            try
            {
                WorkflowEngineManager.WorkflowCancelServer(xaml, id);
                stored = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WorkflowInstances", id + ".xml");
                Wait(() => File.Exists(stored) ? null : "");
            }
            finally
            {
                WorkflowEngineManager.isRun = true;
            }
        }
    }
}
