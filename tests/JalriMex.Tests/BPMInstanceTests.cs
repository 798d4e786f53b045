/*
 * Exercises BPMManager and BPMObjectManager queries over workflow instances that the engine really
 * starts from the shared approval template, so each test first drives the engine and then reads
 * what it wrote. The static constructor runs EngineTests' static constructor, which restores the
 * configuration and loads EngineTests.sql, and then registers template e-wf1 and the duty holder
 * t27-u1; all of this must be in place before any Start call. Start launches an instance, attaches
 * a form amount of 100 and blocks until the first approval is pending. Wait polls because the
 * engine writes tasks asynchronously. Data builds the submission that t27-u1 makes on a given
 * task.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.Engine;
using JalriMex.BPM.ObjectManager;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.DraviTec;
using JalriMex.FormObject;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// Instance lists, to-do and done lists, history, countersign outcome, child flows, the work
    /// calendar and time-outs (db/330_bpm_instances.sql), on instances that 008's engine starts from
    /// EngineTests' template (Data/ApprovalWorkflow.xaml), through 015's BPMManager. Ids t27-*.
    /// </summary>
    public class BPMInstanceTests : IClassFixture<ServerHostFixture>
    {
        /// <summary>
        /// Task template id of the first approval step in ApprovalWorkflow.xaml; Pending matches on
        /// it to find the step.
        /// </summary>
        const string First = "6b0d8c3e-5a51-4f7a-9a43-2f4d3c1e7a01";
        /// <summary>
        /// Read once from the output directory; the same text goes to the engine and is stored as
        /// the template's WFLoadXaml, so started instances and the stored template agree.
        /// </summary>
        static readonly string xaml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ApprovalWorkflow.xaml"));

        static BPMManager Bpm { get { return BPMManager.Manager; } }

        static BPMInstanceTests()
        {
            // Forces EngineTests' static constructor to run first, so its restored configuration
            // and EngineTests.sql rows exist before any engine call here.
            RuntimeHelpers.RunClassConstructor(typeof(EngineTests).TypeHandle);
            // REPLACE lets the constructor run again against a database that already holds these
            // rows.
            TestDatabase.Execute("REPLACE INTO WFTemplate (WFTemplateID, WFTemplateName, WFLoadXaml) VALUES ('e-wf1', '报销', @p0)", xaml);
            // t27-u1 holds duty t27-p1 in t27-d1, to which the first approval is addressed.
            TestDatabase.Execute("REPLACE INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID) VALUES ('t27-ud1', 't27-u1', 't27-d1', 't27-p1')");
        }

        /// <summary>
        /// Polls up to 200 times at 100 ms, about 20 seconds, and returns the first non-null value,
        /// otherwise throwing TimeoutException. Callers that wait only for a condition return ""
        /// for true and null for false.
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
        /// Copies an instance's tasks into a List so that one read can be queried several times.
        /// </summary>
        static List<WFTaskInstance> Tasks(string id) { return BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(id).ToList(); }

        /// <summary>
        /// SingleOrDefault gives null once an instance is deleted, which the delete and restart
        /// tests assert on.
        /// </summary>
        static WFInstance Instance(string id) { return BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(id).SingleOrDefault(); }

        /// <summary>An instance started by t27-u0 whose first approval waits for a duty in an organisation (t27-p1 in t27-d1), with an amount of 100.</summary>
        static string Start(string name, string nextOrg = "t27-d1", string nextDuty = "t27-p1")
        {
            // The start identity t27-d0/t27-p0/t27-u0 is what GetWFInstances and
            // WFInstanceInitiatedGet later filter on.
            var instance = new WFInstance { WFTemplateID = "e-wf1", WFInstanceName = name, StartDeptID = "t27-d0", StartDutyID = "t27-p0", StartUserID = "t27-u0" };
            // The second WFStatus addresses the first approval to a duty in an organisation with
            // an empty user, so whoever holds that duty sees the task (t27-u1, through
            // CYUserDuty). Empty org and duty leave the task addressed to no one.
            string id = WorkflowEngineManager.StartWorkflowServer(xaml, instance, new WFStatus { OrgID = "t27-d0", DutyID = "t27-p0", UserID = "t27-u0" },
                new WFStatus { OrgID = nextOrg, DutyID = nextDuty, UserID = "" }, new List<WFStatus>(), new List<FormTemplateItem>()).ToString();
            // @p0 binds the instance id for both inserts, where it also serves as FormInstanceID
            // and FormDataID, giving the form a single value of 100 on item e-fti1.
            TestDatabase.Execute("INSERT INTO FormInstance (FormInstanceID, WFInstanceID, FormTemplateID) VALUES (@p0, @p0, 'e-ft1');" +
                "INSERT INTO FormData (FormDataID, FormInstanceID, FormTemplateItemID, DataValue) VALUES (@p0, @p0, 'e-fti1', '100');", id);
            // Returns only after the engine has persisted the waiting first approval, so callers
            // never act on a half-started instance.
            Pending(id);
            return id;
        }

        static WFTaskInstance Pending(string id)
        {
            // Matching on both the step's template and the 等待 status skips first-approval tasks
            // that are already handled or closed.
            return Wait(() => Tasks(id).FirstOrDefault(t => t.WFTaskTemplateID == First && t.WFTaskInstanceStatus == EnumWFStatus.等待));
        }

        static SubmitData Data(WFTaskInstance task, string option)
        {
            var data = new SubmitData { SubmitOption = new WFTaskOption { WFTaskOptionValue = option } };
            // The submitter is always t27-u1 under the task's own organisation and duty, which is
            // the holder registered in the static constructor.
            data.SubmitStatus = new WFStatus { TaskInstanceID = task.WFTaskInstanceID, OrgID = task.OrgID, DutyID = task.DutyID, UserID = "t27-u1", EmployeeName = "李四" };
            return data;
        }

        [Fact]
        public void InstancesAreListedPagedMaintainedAndDeleted()
        {
            // Counted before starting, because other tests also start instances of e-wf1; only the
            // rise of two is asserted.
            int waiting = Bpm.GetWFInstanceWaitingCounts("e-wf1");
            string a = Start("t27 报销A"), b = Start("t27 报销B");
            Assert.Equal(waiting + 2, Bpm.GetWFInstanceWaitingCounts("e-wf1"));
            // Only a and b are compared, because other tests' instances started by t27-u0 are
            // listed too.
            Assert.Equal(new[] { a, b }.OrderBy(x => x), Bpm.GetWFInstances("t27-u0").Select(w => w.OrginalWFInstance.WFInstanceID).Where(x => x == a || x == b).OrderBy(x => x));

            // The instances the user started: filtered, ordered by a column and paged, with the total.
            int total;
            // Both names match the keyword. Ordered by name with one row per page, page 2 holds
            // 报销B, and total still counts both rows.
            var page = Bpm.WFInstanceInitiatedGet("t27-u0", "t27-d0", null, out total, keyWords: "t27 报销", pageIndex: 2, pageSize: 1, orderField: "WFInstanceName", orderType: true);
            Assert.Equal(2, total);
            Assert.Equal("t27 报销B", page.Single().WFInstanceName);
            // The narrower keyword leaves only b, and the out total drops to 1.
            Assert.Equal(b, Bpm.WFInstanceInitiatedGet("t27-u0", null, null, out total, keyWords: "报销B").Single().WFInstanceID);
            Assert.Equal(1, total);
            // An order field that is no column is not put into the query: the default order holds.
            Assert.Equal(2, Bpm.WFInstanceInitiatedGet("t27-u0", null, null, out total, keyWords: "t27 报销", orderField: "WFInstanceName`; DROP TABLE WFInstance; --").Count);
            // Sorted descending by name with one row per page, page 1 holds 报销B. RecordCount comes
            // back through the ref parameter as 2.
            var pc = new PagingClass(1, 1, "WFInstanceName", false) { Descending = true, Filter = "t27 报销" };
            Assert.Equal("t27 报销B", Bpm.GetWFInstancesWithPaging("t27-u0", ref pc).Single().OrginalWFInstance.WFInstanceName);
            Assert.Equal(2, pc.RecordCount);

            // The administrator's list, status and removal of open tasks.
            var manager = BPMObjectManager.ManagerInstance();
            // Only a and b are counted, since the keyword may also match instances left by other
            // runs.
            Assert.Equal(2, manager.GetWFInstancesByMaintain("t27 报销", true).Count(i => i.WFInstanceID == a || i.WFInstanceID == b));
            // Once b is closed with a reason, the maintenance query with the flag false returns it
            // for its own keyword.
            manager.RemainWFInstanceStatus(b, EnumWFStatus.关闭, "停用");
            Assert.Equal(EnumWFStatus.关闭, Instance(b).WFInstanceStatus);
            Assert.Equal(b, manager.GetWFInstancesByMaintain("报销B", false).Single().WFInstanceID);
            // After this call no task of b is 等待, but its start task is still there.
            manager.RemainWFTaskInstanceByWFInstanceIDs(b);
            Assert.DoesNotContain(Tasks(b), t => t.WFTaskInstanceStatus == EnumWFStatus.等待);
            Assert.Contains(Tasks(b), t => t.BookMark == "start");

            // Setting IsTestData is what puts a into GetTestWFInstanceList; the t27 prefix narrows
            // that list to this class's instance.
            TestDatabase.Execute("UPDATE WFInstance SET IsTestData = 1 WHERE WFInstanceID = @p0", a);
            Assert.Equal(a, Bpm.GetTestWFInstanceList().Single(w => w.OrginalWFInstance.WFInstanceName.StartsWith("t27")).OrginalWFInstance.WFInstanceID);
            // Ids are comma-joined, trailing comma included. After deletion a no longer resolves
            // and b has no tasks left.
            Assert.True(Bpm.DeleteWFInstances(a + "," + b + ","));
            Assert.Null(Instance(a));
            Assert.Empty(Tasks(b));
        }

        [Fact]
        public void ToDoAndDoneListsAndTheHistoryFollowTheEngine()
        {
            string id = Start("t27 差旅");
            WFTaskInstance task = Pending(id);

            // The task waits for whoever holds the duty in the organisation.
            int total;
            // t27-u1 is not named on the task; it appears on the to-do list only because it holds
            // t27-p1 in t27-d1.
            var todo = Bpm.WFTaskInstanceTodoGet("t27-u1", "t27-d1", null, out total, keyWords: "t27 差旅");
            Assert.Equal(1, total);
            Assert.Equal(new[] { task.WFTaskInstanceID, "t27 差旅", "部门审批" }, new[] { todo.Single().WFTaskInstanceID, todo.Single().WFInstanceName, todo.Single().WFTaskInstanceName });
            // The same user under another organisation, t27-d9, gets nothing and a total of 0.
            // t27-u2, which holds no duty in t27-d1, gets nothing either.
            Assert.Empty(Bpm.WFTaskInstanceTodoGet("t27-u1", "t27-d9", null, out total, keyWords: "t27 差旅"));
            Assert.Equal(0, total);
            Assert.Empty(Bpm.WFTaskInstanceTodoGet("t27-u2", null, null, out total, keyWords: "t27 差旅"));
            Assert.Contains(Bpm.GetWFTasks("t27-u1"), t => t.OriginalWFTaskInstance.WFTaskInstanceID == task.WFTaskInstanceID);
            Assert.Contains(Bpm.GetWFTasksExt("t27-u1"), t => t.OriginalWFTaskInstanceExt.WFTaskInstanceID == task.WFTaskInstanceID);
            // Paged by StartDT with a keyword only. The overload that also takes a task name
            // filters further: 领导审批 finds nothing, while 部门审批 finds this task.
            Assert.Equal(task.WFTaskInstanceID, Bpm.GetWFTasksExtByPage("t27-u1", 1, 10, "StartDT", true, "t27 差旅", out total).Single().OriginalWFTaskInstanceExt.WFTaskInstanceID);
            Assert.Equal(1, total);
            Assert.Empty(Bpm.GetWFTasksExtByPage("t27-u1", 1, 10, "StartDT", true, "t27 差旅", "领导审批", out total));
            Assert.Equal(task.WFTaskInstanceID, Bpm.GetWFTasksExtByPage("t27-u1", 1, 10, "StartDT", true, "t27", "部门审批", out total).Single(t => t.WFInstanceName == "t27 差旅").WFTaskInstanceID);
            // The instance-and-template view carries the id of the instance's current task.
            Assert.Equal(task.WFTaskInstanceID, Bpm.GetWFInstanceAndWFtemplateData(id).Single().OrginalWFInstance.WFTaskInstanceID);
            Assert.Equal("t27 差旅", Bpm.GetDoTaskInfo(task.WFTaskInstanceID).Rows[0]["WFInstanceName"]);

            // Approved: off the to-do list, on the done list, in the history.
            Assert.True(WorkflowEngineManager.submitWorkflow(xaml, Guid.Parse(id), task.BookMark, Data(task, "同意")));
            // The amount of 100 sends the approval past the branch node without the leader step,
            // so the instance ends 完成. The lists are read only after that, because the engine
            // finishes asynchronously.
            Wait(() => Instance(id).WFInstanceStatus == EnumWFStatus.完成 ? "" : null);
            Assert.Empty(Bpm.WFTaskInstanceTodoGet("t27-u1", null, null, out total, keyWords: "t27 差旅"));
            // The done list keeps the chosen option. The history's 部门审批 entry keeps the option as
            // SuccessMsg and the submitter's EmployeeName as Operator.
            var done = Bpm.WFTaskInstanceHandledGet("t27-u1", "t27-d1", null, out total, keyWords: "t27 差旅");
            Assert.Equal(1, total);
            Assert.Equal("同意", done.Single().WFTaskOptionValue);
            var history = Bpm.GetApproveHistoryByTaskInstanceId(task.WFTaskInstanceID).Select(h => h.OriginalApproveHistory).ToList();
            Assert.Equal(new[] { "同意", "李四" }, new[] { history.Single(h => h.WFTaskInstanceName == "部门审批").SuccessMsg, history.Single(h => h.WFTaskInstanceName == "部门审批").Operator });
        }

        [Fact]
        public void TasksArePausedAndSentBack()
        {
            string id = Start("t27 退回");
            WFTaskInstance task = Pending(id);
            // A task set to 暂停 drops off the to-do list. It is set back to 等待 before BackWFTask,
            // so the send-back starts from a waiting task.
            Assert.True(Bpm.UpdateTaskInstanceStatus(task.WFTaskInstanceID, EnumWFStatus.暂停));
            Assert.Equal(EnumWFStatus.暂停, Tasks(id).Single(t => t.WFTaskInstanceID == task.WFTaskInstanceID).WFTaskInstanceStatus);
            int total;
            Assert.Empty(Bpm.WFTaskInstanceTodoGet("t27-u1", null, null, out total, keyWords: "t27 退回"));
            Assert.True(Bpm.UpdateTaskInstanceStatus(task.WFTaskInstanceID, EnumWFStatus.等待));

            // Sent back: the approval closes and the task before it (here the start) waits again.
            Assert.True(Bpm.BackWFTask(task.WFTaskInstanceID));
            var tasks = Tasks(id);
            Assert.Equal(EnumWFStatus.关闭, tasks.Single(t => t.WFTaskInstanceID == task.WFTaskInstanceID).WFTaskInstanceStatus);
            Assert.Equal(EnumWFStatus.等待, tasks.Single(t => t.BookMark == "start").WFTaskInstanceStatus);
        }

        [Fact]
        public void CancelledInstanceLeavesNoWaitingTask()
        {
            string id = Start("t27 取消");
            WFTaskInstance task = Pending(id);
            // The returned message ends with the instance id. The waiting approval ends 取消 and so
            // leaves the to-do list.
            Assert.Equal("实例已取消:" + id, WorkflowEngineManager.WorkflowCancelServer(xaml, Guid.Parse(id)));
            Assert.Equal(EnumWFStatus.取消, Tasks(id).Single(t => t.WFTaskInstanceID == task.WFTaskInstanceID).WFTaskInstanceStatus);
            int total;
            Assert.Empty(Bpm.WFTaskInstanceTodoGet("t27-u1", null, null, out total, keyWords: "t27 取消"));
        }

        [Fact]
        public void RestartedInstanceTakesOverTheOldOneAndGoesOn()
        {
            // RestartWF blanks the start arguments, so the first approval here is addressed by none.
            string id = Start("t27 重启", "", "");
            WFTaskInstance task = Pending(id);
            // RestartWF replaces the instance: the old id no longer resolves, and the new instance
            // runs on to 完成 with a new first-approval task that carries the submitted 同意.
            Assert.True(WorkflowEngineManager.RestartWF(id, Data(task, "同意")));
            Assert.Null(Instance(id));
            // Single by name holds only because the old instance is gone; otherwise two instances
            // would share the name.
            WFInstance restarted = Bpm.GetWFInstances("t27-u0").Select(w => w.OrginalWFInstance).Single(i => i.WFInstanceName == "t27 重启");
            Wait(() => Instance(restarted.WFInstanceID).WFInstanceStatus == EnumWFStatus.完成 ? "" : null);
            var tasks = Tasks(restarted.WFInstanceID);
            Assert.Contains(tasks, t => t.BookMark == "start");
            Assert.Equal("同意", tasks.Single(t => t.WFTaskTemplateID == First).SuccessMsg);
            Assert.DoesNotContain(tasks, t => t.WFTaskInstanceID == task.WFTaskInstanceID);
        }

        [Fact]
        public void RestartWithoutTheSubmittersTaskFails()
        {
            // The restarted approval is addressed to none, not to the submitter's t27-d1/t27-p1.
            string id = Start("t27 重启无任务");
            Assert.False(WorkflowEngineManager.RestartWF(id, Data(Pending(id), "同意")));

            // A restarted run that faults (here on its blank department) is aborted, not unloaded.
            TestDatabase.Execute("REPLACE INTO WFTemplate (WFTemplateID, WFTemplateName, WFLoadXaml) VALUES ('t27-wfx', '报销', @p0)",
                xaml.Replace("Department=\"[NextDepartment]\"", "Department=\"[NextDepartment.Substring(1)]\""));
            // The instance is started from the e-wf1 text and then repointed to t27-wfx. That
            // template's stored xaml calls Substring(1) on NextDepartment, which throws on the
            // blank department during the restart.
            id = Start("t27 重启中断");
            TestDatabase.Execute("UPDATE WFInstance SET WFTemplateID = 't27-wfx' WHERE WFInstanceID = @p0", id);
            // Runs on a task with a 60-second bound, so a restart that hangs fails the test
            // instead of blocking it; the result must be false.
            var restart = System.Threading.Tasks.Task.Run(() => WorkflowEngineManager.RestartWF(id, Data(Pending(id), "同意")));
            Assert.True(restart.Wait(TimeSpan.FromSeconds(60)));
            Assert.False(restart.Result);
        }

        [Fact]
        public void ChildFlowIsRecordedAndCreatedOnce()
        {
            string parent = Start("t27 主流程"), child = Start("t27 子流程");
            // Links the child to the parent with callback tag ReturnMainProcess. The child row
            // then reports itself as a callback sub-instance with PWFInstanceID set to the parent.
            Bpm.AddSubWFInstance(new[] { new SubWFInstanceWrapper(new SubWFInstance { SubWFInstanceID = child, WFInstanceID = parent, IsCallBack = true, CallBackTag = "ReturnMainProcess" }) });
            WFInstance c = Instance(child);
            Assert.True(c.IsSubWFInstance && c.IsCallBack);
            Assert.Equal(new[] { parent, "ReturnMainProcess" }, new[] { c.PWFInstanceID, c.CallBackTag });

            // Once the step waits for its child, no second child is to be created.
            IBPMObjectManager manager = BPMObjectManager.ManagerInstance();
            // True while the parent has no task of template t27-kc; the row inserted next for
            // t27-kc turns it false.
            Assert.True(manager.IsCreateChildWF(parent, "t27-kc"));
            TestDatabase.Execute("INSERT INTO WFTaskInstance (WFTaskInstanceID, WFInstanceID, WFTaskTemplateID, WFTaskInstanceName, BookMark, WFTaskInstanceType, WFTaskInstanceStatus) " +
                "VALUES ('t27-wait', @p0, 't27-kc', '等待子流程', 'ReturnMainProcess', 8, 0)", parent);
            Assert.False(manager.IsCreateChildWF(parent, "t27-kc"));

            // Around the parent's task: the tasks waiting beside it and under it.
            TestDatabase.Execute("INSERT INTO WFTaskInstance (WFTaskInstanceID, WFInstanceID, PWFTaskInstanceID, WFTaskInstanceStatus) VALUES ('t27-sub1', @p0, 't27-wait', 0), ('t27-sub2', @p0, 't27-wait', 1)", parent);
            // t27-sub1 and t27-sub2 both have t27-wait as parent. The counts return through the
            // ref arguments as 2 and 1, current first.
            int current = 0, children = 0;
            Bpm.GetCurrentAndChildWFTaskCount("t27-wait", null, ref current, ref children);
            Assert.Equal(new[] { 2, 1 }, new[] { current, children });
            // Removes both instances so that they do not stay in t27-u0's lists.
            Bpm.DeleteWFInstances(parent + "," + child);
        }

        [Fact]
        public void ChildFlowCallsItsParentBackWhenItEnds()
        {
            // Data/ChildFlowParent.xaml calls the child template (Data/ChildFlowChild.xaml) and waits for it.
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            string parentXaml = File.ReadAllText(Path.Combine(dir, "ChildFlowParent.xaml")), childXaml = File.ReadAllText(Path.Combine(dir, "ChildFlowChild.xaml"));
            // Registers the parent and child templates, a calling step in the parent addressed to
            // t27-d2/t27-p2/t27-u2, and a child approval step with no addressing. It also gives
            // t27-u2 that duty.
            TestDatabase.Execute("REPLACE INTO WFTemplate (WFTemplateID, WFTemplateName, WFLoadXaml) VALUES ('7c1e9d4f-6b62-4a8b-8b54-3e5e4d2f8b11', '主流程', @p0), ('7c1e9d4f-6b62-4a8b-8b54-3e5e4d2f8b10', '子流程', @p1);" +
                "REPLACE INTO WFTaskTemplate (WFTaskTemplateID, WFTemplateID, WFTaskTemplateName, OrgID, DutyID, UserID, WFTaskTemplateType) VALUES" +
                " ('7c1e9d4f-6b62-4a8b-8b54-3e5e4d2f8b01', '7c1e9d4f-6b62-4a8b-8b54-3e5e4d2f8b11', '调用子流程', 't27-d2', 't27-p2', 't27-u2', 8)," +
                " ('7c1e9d4f-6b62-4a8b-8b54-3e5e4d2f8b02', '7c1e9d4f-6b62-4a8b-8b54-3e5e4d2f8b10', '子流程审批', NULL, NULL, NULL, 0);" +
                "REPLACE INTO CYUserDuty (UserDutyID, UserID, OrgID, DutyID) VALUES ('t27-ud2', 't27-u2', 't27-d2', 't27-p2')", parentXaml, childXaml);
            var instance = new WFInstance { WFTemplateID = "7c1e9d4f-6b62-4a8b-8b54-3e5e4d2f8b11", WFInstanceName = "t27 采购", StartDeptID = "t27-d0", StartDutyID = "t27-p0", StartUserID = "t27-u0" };
            string parent = WorkflowEngineManager.StartWorkflowServer(parentXaml, instance, new WFStatus { OrgID = "t27-d0", DutyID = "t27-p0", UserID = "t27-u0" },
                new WFStatus(), new List<WFStatus>(), new List<FormTemplateItem>()).ToString();

            // The child is started by the step's approver; the parent waits on its 等待子流程 task.
            WFInstance child = Wait(() => Bpm.GetWFInstances("t27-u2").Select(w => w.OrginalWFInstance).FirstOrDefault(i => i.PWFInstanceID == parent));
            Assert.True(child.IsSubWFInstance && child.IsCallBack);
            Assert.Equal(new[] { "子流程", "t27-d2" }, new[] { child.WFInstanceName, child.StartDeptID });
            WFTaskInstance wait = Wait(() => Tasks(parent).FirstOrDefault(t => t.WFTaskInstanceName == "等待子流程" && t.WFTaskInstanceStatus == EnumWFStatus.等待));
            // While the 等待子流程 task waits, IsCreateChildWF reports that no second child is to be
            // made for the calling step's template.
            Assert.False(((IBPMObjectManager)BPMObjectManager.ManagerInstance()).IsCreateChildWF(parent, "7c1e9d4f-6b62-4a8b-8b54-3e5e4d2f8b01"));

            // The child's approval ends it, and its end calls the parent back, which ends too.
            WFTaskInstance task = Wait(() => Tasks(child.WFInstanceID).FirstOrDefault(t => t.WFTaskInstanceName == "子流程审批" && t.WFTaskInstanceStatus == EnumWFStatus.等待));
            // Its first step is addressed to the start identity, the calling step's task template.
            Assert.Equal(new[] { "t27-d2", "t27-p2" }, new[] { task.OrgID, task.DutyID });
            int total;
            // The task is found on t27-u2's to-do list under t27-d2 without any keyword filter.
            Assert.Contains(Bpm.WFTaskInstanceTodoGet("t27-u2", "t27-d2", null, out total), t => t.WFTaskInstanceID == task.WFTaskInstanceID);
            // The child is driven with its own xaml text and its own id.
            Assert.True(WorkflowEngineManager.submitWorkflow(childXaml, Guid.Parse(child.WFInstanceID), task.BookMark, Data(task, "同意")));
            Wait(() => Instance(child.WFInstanceID).WFInstanceStatus == EnumWFStatus.完成 ? "" : null);
            // The parent completes only after the child, so it is awaited second; its waiting task
            // is then 完成.
            Wait(() => Instance(parent).WFInstanceStatus == EnumWFStatus.完成 ? "" : null);
            Assert.Equal(EnumWFStatus.完成, Tasks(parent).Single(t => t.WFTaskInstanceID == wait.WFTaskInstanceID).WFTaskInstanceStatus);
        }

        [Fact]
        public void CountersignOutcomeFollowsTheRuleOfTheStep()
        {
            // Clears earlier rows under t27-cs so every run starts from the same four children:
            // three 会签 answers (two 同意, one 驳回) and one summary task of template t27-sum.
            TestDatabase.Execute("DELETE FROM WFTaskInstance WHERE PWFTaskInstanceID = 't27-cs';" +
                "REPLACE INTO WFTaskTemplate (WFTaskTemplateID, WFTaskTemplateName, SignCheck, PassPercentage) VALUES ('t27-ks', '会签', 1, 0), ('t27-sum', '汇总结果', 0, 0);" +
                "INSERT INTO WFTaskInstance (WFTaskInstanceID, PWFTaskInstanceID, WFTaskTemplateID, WFTaskInstanceType, WFTaskInstanceStatus, SuccessMsg) VALUES" +
                " ('t27-cs1', 't27-cs', 't27-ks', 3, 1, '同意'), ('t27-cs2', 't27-cs', 't27-ks', 3, 1, '同意'), ('t27-cs3', 't27-cs', 't27-ks', 3, 1, '驳回'), ('t27-cs4', 't27-cs', 't27-sum', 21, 1, '同意')");
            // Rewrites the countersign step's rule and pass percentage, then reads the outcome for
            // parent t27-cs and summary template t27-sum.
            Func<int, int, string> outcome = (rule, percent) =>
            {
                TestDatabase.Execute("UPDATE WFTaskTemplate SET SignCheck = @p0, PassPercentage = @p1 WHERE WFTaskTemplateID = 't27-ks'", rule, percent);
                return Bpm.GetSignSummaryResult("t27-cs", "t27-sum");
            };
            // With two 同意 against one 驳回, simple majority and one-vote pass both give 同意, while
            // one-vote veto gives 驳回 on the single rejection.
            Assert.Equal("同意", outcome((int)EnumSignCheck.简单多数, 0));
            Assert.Equal("同意", outcome((int)EnumSignCheck.一票通过, 0));
            Assert.Equal("驳回", outcome((int)EnumSignCheck.一票否决, 0));
            // Two of three 同意 is about 67 percent, so a pass percentage of 60 gives 同意 and 70
            // gives 驳回.
            Assert.Equal("同意", outcome((int)EnumSignCheck.条件表决, 60));
            Assert.Equal("驳回", outcome((int)EnumSignCheck.条件表决, 70));
            Assert.Equal("继续", outcome((int)EnumSignCheck.无, 0));
            // The summary's own rule comes first.
            TestDatabase.Execute("UPDATE WFTaskTemplate SET SignCheck = 3 WHERE WFTaskTemplateID = 't27-sum'");
            // With the summary template's SignCheck set to 3, its rule replaces the step's simple
            // majority, and the result becomes 驳回.
            Assert.Equal("驳回", outcome((int)EnumSignCheck.简单多数, 0));
        }

        [Fact]
        public void TimeOutsCountTheWorkingDaysOfTheCalendar()
        {
            DateTime today = DateTime.Today;
            // Every day around now a working day for t27-o, the weekends too.
            Assert.Equal(12, Bpm.UpdateHolidays("t27-o", today.AddDays(-10), today.AddDays(1), true));
            // The 12 returned is the day count from ten days back to tomorrow inclusive; none of
            // those days is a holiday now.
            Assert.Empty(Bpm.GetHolidays("t27-o", today.AddDays(-10), today.AddDays(1)));
            // t27-kt allows 2 days (unit D). t27-t1 has waited 3 days and t27-t2 1 day, both
            // without an end time; t27-t3 took 4 days and has ended.
            TestDatabase.Execute("REPLACE INTO WFTaskTemplate (WFTaskTemplateID, WFTaskTemplateName, TimeLimit, TimeLimitUnit) VALUES ('t27-kt', '限时审批', 2, 'D');" +
                "REPLACE INTO WFInstance (WFInstanceID, WFInstanceName) VALUES ('t27-it', 't27 限时');" +
                "REPLACE INTO WFTaskInstance (WFTaskInstanceID, WFInstanceID, WFTaskTemplateID, OrgID, WFTaskInstanceStatus, StartDT, EndDT) VALUES" +
                " ('t27-t1', 't27-it', 't27-kt', 't27-o', 0, NOW() - INTERVAL 3 DAY, NULL), ('t27-t2', 't27-it', 't27-kt', 't27-o', 0, NOW() - INTERVAL 1 DAY, NULL)," +
                " ('t27-t3', 't27-it', 't27-kt', 't27-o', 1, NOW() - INTERVAL 8 DAY, NOW() - INTERVAL 4 DAY)");
            Func<DataTable, string[]> ids = t => t.Rows.Cast<DataRow>().Select(r => (string)r["WFTaskInstanceID"]).ToArray();
            // With every day a working day, only t27-t1 is open past its 2-day limit. t27-t2 is
            // within the limit, and t27-t3 has an end time.
            Assert.Equal(new[] { "t27-t1" }, ids(Bpm.GetTimeOutTask("t27-o", false)));
            // The range query also lists tasks that have ended after running over, so t27-t3 (4
            // days against 2) is listed along with t27-t1.
            Assert.Equal(new[] { "t27-t3", "t27-t1" }, ids(Bpm.GetTimeOutTaskQuery("t27-o", today.AddDays(-10), today.AddDays(1))));
            // Two of the three days that t27-t1 has waited become holidays: it is no longer late.
            Bpm.UpdateHolidays("t27-o", today.AddDays(-2), today.AddDays(-1), false);
            // With the last two days made holidays, t27-t1 has waited one working day, which is
            // under its limit of 2, so nothing is late.
            Assert.Equal(new List<DateTime> { today.AddDays(-2), today.AddDays(-1) }, Bpm.GetHolidays("t27-o", today.AddDays(-10), today.AddDays(1)));
            Assert.Empty(ids(Bpm.GetTimeOutTask("t27-o", false)));
        }
    }
}
