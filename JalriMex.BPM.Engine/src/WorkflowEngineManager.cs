/*
 * Hosts Windows Workflow Foundation runs for approval processes by their Guid. Each public
 * operation builds a WorkflowApplication from a XAML string and attaches its own SQL instance
 * store, then starts, loads, resumes or cancels a persisted instance. Start methods pass org,
 * duty, person, form and permission values as named input arguments, then record the instance and
 * a finished "start" task through BPMObjectManager. Submission runs through submitWorkflow, which
 * either closes only the current task, resumes a matching bookmark through ResumeBookmark, or
 * falls back to RestartWF. RestartWF runs a fresh instance, moves task records onto it and submits
 * again. Lifecycle callbacks append to a shared static runInfo log and, when isListening is set,
 * echo to the console.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Activities;
using System.Activities.DurableInstancing;
using System.Configuration;
using System.Runtime.DurableInstancing;
using System.Threading;
using System.Activities.Hosting;
using System.Activities.Tracking;
using JalriMex.BPMObject;
using JalriMex.FormObject;
using JalriMex.BPM.ObjectManager;

namespace JalriMex.BPM.Engine
{
	/// <summary>
	/// 工作流管理器
	/// 用于工作流的创建，操作等
	/// </summary>
    public static class WorkflowEngineManager
    {
        /// <summary>
        /// Read once, when the class is first used. If the "EngineConnectionString" entry is
        /// missing, the indexer returns null and reading ConnectionString throws inside the static
        /// initializer, so every member of the class fails with a TypeInitializationException.
        /// </summary>
        static string connectionString = ConfigurationManager.ConnectionStrings["EngineConnectionString"].ConnectionString;
        /// <summary>
        /// Process-wide event log shared by every workflow instance. WriteRunInfo is the only code
        /// here that adds to it, and nothing here removes entries.
        /// </summary>
        static ObservableCollection<WorkflowRunInfo> runInfo = new ObservableCollection<WorkflowRunInfo>();
        /// <summary>
        /// When true, WriteRunInfo also prints each logged event to the console.
        /// </summary>
        public static bool isListening = false;
        /// <summary>
        /// Checked by StartWorkflow and StartWorkflowServer. When false the workflow still runs,
        /// but no WFInstance record and no start task are stored for it.
        /// </summary>
        public static bool isRun = true;
        private static AutoResetEvent instanceUnloaded = new AutoResetEvent(false);
        /// <summary>
        /// Sequence used as WorkflowRunInfo.id. WriteRunInfo raises it by one before each entry, so
        /// ids start at 1 while the process lives.
        /// </summary>
        public static int number = 0;
        /// <summary>
        /// 得到跟踪器
        /// </summary>
        /// <returns></returns>
        public static TrackingParticipant GetTrackingParticpant()
        {
            // Builds a new participant on every call, so callers that test it and then add it
            // create two separate objects. The profile keeps instance records in the
            // UnhandledException or Aborted state, Faulted activity states with all variables and
            // arguments ("*"), and fault propagation from any source to any handler.
            var p = new SqlTrackingParticipant()
            {
                TrackingProfile = new TrackingProfile()
                {
                    Queries =
                    {
                        new WorkflowInstanceQuery()
                        {
                            States = { "UnhandledException" ,"Aborted"},
                        },
                        new ActivityStateQuery()
                        {
                            States = { "Faulted" },
                            Variables = { "*" },
                            Arguments = { "*" }
                        },
                        new FaultPropagationQuery()
                        {
                            FaultHandlerActivityName = "*",
                            FaultSourceActivityName = "*",
                        },
                    }
                }
            };
            return p;
        }

        #region 工作流事件定义

        /// <summary>
        /// Turns one lifecycle event into one log entry stamped with local time. Example: if number
        /// is 2, this call raises it to 3, and the entry gets id 3 with the given state and
        /// message.
        /// </summary>
        private static void WriteRunInfo(Guid instanceId, string state, string message)
        {
            number++;
            WorkflowRunInfo info = new WorkflowRunInfo
            {
                id = number,
                time = DateTime.Now,
                instanceId = instanceId,
                type = state,
                message = message
            };
            runInfo.Add(info);
            if (isListening)
            {
                // The colour is set back to White afterwards, not to whatever colour the console
                // had before.
                Console.ForegroundColor = ConsoleColor.Blue;
                Console.WriteLine("事件:{0},{1},{2}", instanceId, state, message);
                Console.ForegroundColor = ConsoleColor.White;
            }

        }

        private static void WorkflowAborted(WorkflowApplicationAbortedEventArgs e)
        {
            // Reason is the exception that caused the abort. ToString gives its type, message and
            // stack trace as the entry's message.
            WriteRunInfo(e.InstanceId, "aborted", e.Reason.ToString());
        }
        private static void WorkflowCompeted(WorkflowApplicationCompletedEventArgs e)
        {
            // CompletionState is the root activity's final state (Closed, Canceled or Faulted),
            // logged as text.
            WriteRunInfo(e.InstanceId, "completed", e.CompletionState.ToString());
        }

        private static void WorkflowUnload(WorkflowApplicationEventArgs e)
        {
            // Unload events carry no detail, so the message is empty.
            WriteRunInfo(e.InstanceId, "unloaded", "");
        }

        private static void WorkflowIdel(WorkflowApplicationIdleEventArgs e)
        {
            // Writes one "idel" entry, then one entry for each bookmark the instance waits on.
            // Example: two pending bookmarks produce three entries with consecutive ids.
            WriteRunInfo(e.InstanceId, "idel", "");
            foreach (BookmarkInfo bookmark in e.Bookmarks)
            {
                WriteRunInfo(e.InstanceId, "idel-BookmarkName", bookmark.BookmarkName);
            }
        }

        private static UnhandledExceptionAction WorkflowUnhandleException(WorkflowApplicationUnhandledExceptionEventArgs e)
        {
            // Any exception the workflow does not handle aborts the instance instead of
            // terminating or cancelling it. The Aborted handler then fires, and the stored state
            // stays at the last persistence point.
            return UnhandledExceptionAction.Abort;
        }
        private static PersistableIdleAction WorkflowPersistableIdle(WorkflowApplicationIdleEventArgs e)
        {
            // Unloading at every persistable idle point writes the instance to the SQL store and
            // removes it from memory. RestartWF waits for the Unloaded event this produces, and
            // other calls must Load the instance again later.
            return PersistableIdleAction.Unload;
        }
        #endregion
		
        /// <summary>
        /// 安装数据库持久化存储器
        /// </summary>
        /// <returns></returns>
        public static SqlWorkflowInstanceStore SetupSqlpersistenceStore()
        {
            var instanceStore = new SqlWorkflowInstanceStore(connectionString);
            // DeleteAll removes an instance's persisted data once it completes, so a finished
            // instance can no longer be loaded by its Guid.
            instanceStore.InstanceCompletionAction = InstanceCompletionAction.DeleteAll;
            InstanceHandle handle = instanceStore.CreateInstanceHandle();
            // Registers a new workflow owner in the store database, waiting up to 30 seconds. Each
            // call creates its own owner, so every WorkflowApplication built here has a separate
            // owner.
            var view = instanceStore.Execute(handle, new CreateWorkflowOwnerCommand(), TimeSpan.FromSeconds(30));
            // The handle was needed only to run the owner command, so it is freed at once. The
            // owner stays registered as the store's default.
            handle.Free();
            // With this default owner set, later Load, persist and Unload calls on an application
            // using this store run under that owner without a handle of their own.
            instanceStore.DefaultInstanceOwner = view.InstanceOwner;
            return instanceStore;
        }
        /// <summary>
        /// 得到工作流应用程序
        /// </summary>
        /// <param name="xamlString">转化的XAML字符串</param>
        /// <param name="startParameters"></param>
        /// <returns></returns>
        public static WorkflowApplication GetWorkflowApplication(string xamlString, Dictionary<string, object> startParameters)
        {
            // Builds an application but does not run it. startParameters become input arguments by
            // key, and null gives an instance with no inputs. The handlers wired below are the
            // defaults; RestartWF later replaces Unloaded and Aborted on the object it gets back.
            WorkflowApplication instance = null;

            var dynamicActivity = ActivityTools.GetDynamicActivityFromXaml(xamlString);

            if (startParameters != null)
            {
                instance = new WorkflowApplication(dynamicActivity, startParameters);
            }
            else
            {
                instance = new WorkflowApplication(dynamicActivity);
            }

            if (GetTrackingParticpant() != null)
            {
                instance.Extensions.Add(GetTrackingParticpant());
            }

            // A fresh store and owner for every application, created by SetupSqlpersistenceStore.
            instance.InstanceStore = SetupSqlpersistenceStore();

            instance.Aborted = WorkflowAborted;
            instance.Completed = WorkflowCompeted;
            instance.OnUnhandledException = WorkflowUnhandleException;
            instance.PersistableIdle = WorkflowPersistableIdle;
            instance.Unloaded = WorkflowUnload;
            instance.Idle = WorkflowIdel;

            return instance;
        }
        /// <summary>
        /// 得到实例的书签状态
        /// </summary>
        /// <param name="xamlString"></param>
        /// <param name="instanceGuid"></param>
        /// <returns></returns>
        public static List<BookmarkInfo> GetInstanceBookmark(string xamlString, Guid instanceGuid)
        {
            // Loads a stored instance only to read its pending bookmarks, then unloads it. No
            // handlers or tracking are attached, so this load and unload write nothing to runInfo.
            List<BookmarkInfo> result = new List<BookmarkInfo>();

            WorkflowApplication instance = null;

            var dynamicActivity = ActivityTools.GetDynamicActivityFromXaml(xamlString);

            instance = new WorkflowApplication(dynamicActivity);

            instance.InstanceStore = SetupSqlpersistenceStore();
            // Load reads the persisted state under this store's owner and throws if the store
            // cannot supply the instance. submitWorkflow counts on that exception reaching its
            // catch.
            instance.Load(instanceGuid);

            if (instance != null)
            {
                foreach (var item in instance.GetBookmarks())
                    result.Add(item);
            }

            // Unload releases the instance, so the next Load elsewhere, such as in ResumeBookmark,
            // can take it.
            instance.Unload();

            return result;
        }

        /// <summary>
        /// 工作流取消
        /// </summary>
        /// <param name="xamlString"></param>
        /// <param name="instanceGuid"></param>
        /// <returns></returns>
        public static string WorkflowCancel(string xamlString, Guid instanceGuid)
        {
            // Loads a stored instance with the default handlers and cancels it. The BPM instance
            // record changes only after Cancel returns without throwing.
            WorkflowApplication instance = null;

            var dynamicActivity = ActivityTools.GetDynamicActivityFromXaml(xamlString);

            instance = new WorkflowApplication(dynamicActivity);

            if (GetTrackingParticpant() != null)
            {
                instance.Extensions.Add(GetTrackingParticpant());
            }

            instance.InstanceStore = SetupSqlpersistenceStore();

            instance.PersistableIdle = WorkflowPersistableIdle;
            instance.Completed = WorkflowCompeted;
            instance.Unloaded = WorkflowUnload;
            instance.Idle = WorkflowIdel;
            instance.Aborted = WorkflowAborted;

            instance.Load(instanceGuid);

            #region 取消

            if (instance != null)
            {
                // Cancel runs the workflow's cancellation. When it ends, the Completed handler
                // logs a Canceled state, and with DeleteAll the persisted data is then removed.
                instance.Cancel();
                // The BPM record for this Guid is updated with 等待 and 取消. Only the instance record
                // is touched here, not its task records.
                BPMObjectManager.ManagerInstance().UpdateWFInstanceStatus(instanceGuid.ToString(), EnumWFStatus.等待, EnumWFStatus.取消);

                return string.Format("实例已取消:{0}", instanceGuid.ToString());
            }
            else
            {
                return string.Format("不存在实例:{0}", instanceGuid.ToString());
            }
            #endregion
        }

        /// <summary>
        /// 发起工作流
        /// </summary>
        /// <param name="xamlString"></param>
        /// <param name="instance"></param>
        /// <param name="startStatus"></param>
        /// <param name="nextStatus"></param>
        /// <param name="otherStatusList"></param>
        /// <param name="form"></param>
        /// <returns></returns>
        public static Guid StartWorkflow(string xamlString, WFInstance instance, WFStatus startStatus, WFStatus nextStatus, List<WFStatus> otherStatusList, List<FormTemplateItem> form)
        {
            // Each non-null group adds its own keys. Example: with only startStatus and form
            // given, the inputs are StartDepartment, StartDuty, StartPerson and Form.
            // OtherPermission is added only for a non-null list.
            Guid result;
            try
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                if (startStatus != null)
                {
                    parameters.Add("StartDepartment", startStatus.OrgID);
                    parameters.Add("StartDuty", startStatus.DutyID);
                    parameters.Add("StartPerson", startStatus.UserID);
                }
                if (nextStatus != null)
                {
                    parameters.Add("NextDepartment", nextStatus.OrgID);
                    parameters.Add("NextDuty", nextStatus.DutyID);
                    parameters.Add("NextPerson", nextStatus.UserID);
                }
                if (form != null)
                {
                    parameters.Add("Form", form);
                }

                if (otherStatusList != null)
                {
                    parameters.Add("OtherPermission", otherStatusList);
                }

                WorkflowApplication app = GetWorkflowApplication(xamlString, parameters);
                // Run only schedules execution and returns, so the records below may be written
                // while the workflow is already running on another thread. The app's Id is fixed
                // when it is constructed, so it is valid here.
                app.Run();
                if (isRun == true)
                {

                    // The stored WFInstanceID is the workflow Guid as a string. Later submit and
                    // restart calls look the instance up by this string.
                    instance.WFInstanceID = app.Id.ToString();
                    instance.StartDT = DateTime.Now;
                    instance.WFInstanceStatus = EnumWFStatus.等待;
                    BPMObjectManager.ManagerInstance().AddWFInstance(instance);
                    // A synthetic "start" task is stored already at 完成 of type Apply, with blank
                    // user, duty, org and previous-task ids. It gives the instance's task history
                    // a finished first step.
                    WFTaskInstance pass = new WFTaskInstance();
                    pass.WFTaskInstanceID = Guid.NewGuid().ToString();
                    pass.BookMark = "start";
                    pass.StartDT = DateTime.Now;
                    pass.WFTaskInstanceStatus = EnumWFStatus.完成;
                    pass.WFInstanceID = instance.WFInstanceID;
                    pass.WFTemplateID = instance.WFTemplateID;
                    pass.WFTaskInstanceName = "start";
                    pass.Description = "";
                    pass.PreWFTaskInstanceID = "";
                    pass.SuccessMsg = "susscess";
                    pass.WFTaskInstanceCode = "start";
                    pass.WFTaskInstanceType = EnumWFTaskInstanceType.Apply;
                    pass.ApprovalOpinion = "system";
                    pass.UserID = "";
                    pass.DutyID = "";
                    pass.OrgID = "";
                    List<WFTaskInstance> L_Tasks = new List<WFTaskInstance>();
                    L_Tasks.Add(pass);
                    // The task list holds only the start task; true is passed as AddTasks' second
                    // argument.
                    BPMObjectManager.ManagerInstance().AddTasks(L_Tasks, true);
                }
                result = app.Id;
            }
            catch (Exception)
            {
                // The bare rethrow keeps the original exception and stack trace.
                throw;
            }
            return result;
        }

        /// <summary>
        /// 流程驳回 
        /// 目前只列出关于主部门会签的重启。以后如需其他重启在这边添加
        /// </summary>
        /// <param name="oldWFInstanceID"></param>
        /// <param name="submitData"></param>
        /// <returns></returns>
        public static bool RestartWF(string oldWFInstanceID, SubmitData submitData)
        {
            try
            {
                // Submits by running a new instance instead of resuming the old one. Only the
                // submitted task's lookup must match exactly (First throws otherwise). The result
                // is true if the instance or that task is already 完成, or whatever the submission
                // on the new instance returns.
                var wfinstance = BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(oldWFInstanceID).FirstOrDefault<WFInstance>();
                //  completedTask 为已完成task
                WFTaskInstance completedTask = new WFTaskInstance();
                completedTask = BPMObjectManager.ManagerInstance().GetWFTasksById(submitData.SubmitStatus.TaskInstanceID).First();
                // Org, duty and template are copied from the stored task because the search for
                // the new pending task further down matches on exactly these three values.
                submitData.SubmitStatus.OrgID = completedTask.OrgID;
                submitData.SubmitStatus.DutyID = completedTask.DutyID;
                submitData.SubmitStatus.TaskTemplateID = completedTask.WFTaskTemplateID;
                //实例与当前任务均未完成
                if (wfinstance.WFInstanceStatus != EnumWFStatus.完成 && completedTask.WFTaskInstanceStatus != EnumWFStatus.完成)
                {
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    // The Start and Next keys are present but empty, so the new run gets the same
                    // argument names as a normal start, plus MainDepartmentPermission.
                    dictionary.Add("StartDepartment", string.Empty);
                    dictionary.Add("StartDuty", string.Empty);
                    dictionary.Add("StartPerson", string.Empty);
                    dictionary.Add("NextDepartment", string.Empty);
                    dictionary.Add("NextDuty", string.Empty);
                    dictionary.Add("NextPerson", string.Empty);
                    dictionary.Add("Form", submitData.BussinesForm);
                    dictionary.Add("MainDepartmentPermission", submitData.MainDepartmentApprovers);
                    dictionary.Add("OtherPermission", submitData.OtherStatusList);
                    // The XAML comes from the template linked to the old instance; First throws if
                    // no template is linked.
                    var tempStatus = BPMObjectManager.ManagerInstance().GetWFTemplatesByWFInstanceID(oldWFInstanceID).First();
                    WorkflowApplication instance = GetWorkflowApplication(tempStatus.WFLoadXaml, dictionary);
                    AutoResetEvent waitHandler = new AutoResetEvent(false);
                    // This replaces the Unloaded handler that GetWorkflowApplication attached, so
                    // this run writes no "unloaded" entry to runInfo. The handler only signals the
                    // wait below; an aborted run, which never unloads, signals it too.
                    instance.Unloaded = (WorkflowApplicationEventArgs) => { waitHandler.Set(); };
                    instance.Aborted = (e) => { WorkflowAborted(e); waitHandler.Set(); };
                    //流程重启的实例Guid
                    string wFInstanceID = instance.Id.ToString();
                    //得到完成后的工作任务中是否有Step节点任务
                    List<WFTaskInstance> allTask = BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(oldWFInstanceID).ToList();
                    // Pending (等待) and paused (暂停) tasks of the old instance are collected before
                    // any change. They are deleted after ReStartWF, and the new run creates their
                    // replacements.
                    List<WFTaskInstance> wfStatus = allTask.FindAll(s => (s.WFTaskInstanceStatus == EnumWFStatus.暂停 || s.WFTaskInstanceStatus == EnumWFStatus.等待));

                    // Receives the old and new instance ids before the new instance has executed
                    // anything.
                    BPMObjectManager.ManagerInstance().ReStartWF(oldWFInstanceID, wFInstanceID);
                    BPMObjectManager.ManagerInstance().DeleteWFTasks(wfStatus);
                    //同一上级任务下的任务改挂到重启后的实例
                    if(!string.IsNullOrEmpty(completedTask.PWFTaskInstanceID))
                    {
                        List<WFTaskInstance> ListOfpreTask = new List<WFTaskInstance>();
                        // Every task of the old instance that shares the submitted task's parent
                        // gets PWFTaskInstanceID set to the new instance's Guid string. Example:
                        // three tasks under parent "P" all point at the new id afterwards.
                        ListOfpreTask = allTask.FindAll(s => s.PWFTaskInstanceID == completedTask.PWFTaskInstanceID);
                        if(ListOfpreTask.Count()>0)
                        {
                            foreach (var iTask in ListOfpreTask)
                            {
                                iTask.PWFTaskInstanceID = wFInstanceID;
                            }
                            // Only the re-parented tasks are written back; the list is never empty
                            // here.
                            BPMObjectManager.ManagerInstance().UpdateWFTasks(ListOfpreTask);                            
                        }
                    }                  

                    instance.Run();
                    // This blocks the calling thread until the Unloaded (or Aborted) handler set
                    // above fires. The workflow unloads when it goes persistable-idle, because
                    // WorkflowPersistableIdle returns Unload. The tasks created by that first run
                    // are only read after that point.
                    waitHandler.WaitOne();
                    //拉取此实例的挂起状态
                    //检测如果本次会签没有创建树木 则sleep 3*2秒
                    List<WFTaskInstance> taskInstList = BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(wFInstanceID.ToString()).ToList()
                        .FindAll(s => s.WFTaskInstanceStatus == EnumWFStatus.等待);
                    // Polls up to three more times, 2 seconds apart, so the extra wait is at most
                    // 6 seconds. Example: if the pending task shows up on the second check, the
                    // loop sleeps once, for 2 seconds.
                    for (int i = 3; taskInstList.Count == 0 && i > 0 ; i--)
		            {
                        Thread.Sleep(2000);
                        taskInstList = BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(wFInstanceID.ToString()).ToList()
                        .FindAll(s => s.WFTaskInstanceStatus == EnumWFStatus.等待);
		            }
                    // The new pending task must match the submitter's org, duty and task template.
                    // Its id and instance id then replace the old ones in submitData, so the
                    // resubmission below targets the restarted instance. Without such a task
                    // there is nothing to resubmit, and the submission fails.
                    WFTaskInstance DutyPassInstance = taskInstList.Find(s => s.OrgID == submitData.SubmitStatus.OrgID && s.DutyID == submitData.SubmitStatus.DutyID && s.WFTaskTemplateID == submitData.SubmitStatus.TaskTemplateID);
                    if (DutyPassInstance != null)
                    {
                        submitData.SubmitStatus.TaskInstanceID = DutyPassInstance.WFTaskInstanceID;
                        submitData.SubmitStatus.WFInstanceID =DutyPassInstance.WFInstanceID;
                    }
                    else
                    {
                        return false;
                    }

                    // The bookmark to resume is the one stored on the matched task. If that
                    // bookmark cannot be resumed, submitWorkflow can call RestartWF again, so
                    // restarts may chain.
                    bool b = submitWorkflow(tempStatus.WFLoadXaml, Guid.Parse(wFInstanceID), DutyPassInstance.BookMark, submitData);
                    return b;
                }
                else
                {
                    // The instance or the submitted task is already 完成, so nothing is restarted
                    // and success is reported.
                    return true;
                }
            }
            catch (Exception)
            {

                // A failure here goes back to the caller. When submitWorkflow's catch invoked this
                // method, that exception leaves submitWorkflow as well.
                throw;
            }

        }

        /// <summary>
        /// 工作流提交
        /// </summary>
        /// <param name="xamlString"></param>
        /// <param name="instanceGuid"></param>
        /// <param name="bookmarkName"></param>
        /// <param name="submitData"></param>
        /// <returns></returns>
        public static bool submitWorkflow(string xamlString, Guid instanceGuid, string bookmarkName, SubmitData submitData)
        {
            try
            {
                // Decides how to apply a submission, in this order. First, if the instance or the
                // task is already 完成, it only records completion. Second, if the instance has
                // bookmarks but none named bookmarkName, and more than one task is pending or
                // paused, it closes only this task. Third, if exactly one bookmark has that name,
                // it resumes it. In every other case, including no bookmarks or a failed load, it
                // restarts the workflow.
                var wfinstance = BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(instanceGuid.ToString()).FirstOrDefault<WFInstance>();
                //  completedTask 为已完成task
                WFTaskInstance completedTask = new WFTaskInstance();
                completedTask = BPMObjectManager.ManagerInstance().GetWFTasksById(submitData.SubmitStatus.TaskInstanceID).First();
                //实例或当前任务已完成
                if (wfinstance.WFInstanceStatus == EnumWFStatus.完成 || completedTask.WFTaskInstanceStatus == EnumWFStatus.完成)
                {
                    // The stored task is marked 完成 with the submitter's id and name, the chosen
                    // option value and the opinion. Any earlier end time and operator are
                    // overwritten.
                    completedTask.WFTaskInstanceID = submitData.SubmitStatus.TaskInstanceID;
                    completedTask.EndDT = DateTime.Now;
                    completedTask.OperatorID = submitData.SubmitStatus.UserID;
                    completedTask.Operator = submitData.SubmitStatus.EmployeeName;
                    completedTask.WFTaskInstanceStatus = EnumWFStatus.完成;
                    completedTask.SuccessMsg = submitData.SubmitOption.WFTaskOptionValue;
                    completedTask.ApprovalOpinion = submitData.ApprovalOpinion;
                    List<WFTaskInstance> L_Tasks = new List<WFTaskInstance>();
                    L_Tasks.Add(completedTask);
                    BPMObjectManager.ManagerInstance().UpdateWFTasks(L_Tasks);                
                    return true;
                }

                // Loads and unloads the instance just to list its bookmarks. ResumeBookmark loads
                // it again later, so the two steps work on separate loads.
                List<BookmarkInfo> bookmarkInfo = GetInstanceBookmark(xamlString, instanceGuid);
                //根据实例ID获取待完成任务列表
                List<WFTaskInstance> l_wfTask =  
                    BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(instanceGuid.ToString()).ToList()
                    .FindAll(s => (s.WFTaskInstanceStatus == EnumWFStatus.等待 || s.WFTaskInstanceStatus == EnumWFStatus.暂停));
                // Example: bookmarks "A" and "B", bookmarkName "C", two pending tasks → only this
                // task closes. With one pending task instead, the check fails, and since "C" is
                // missing, control reaches RestartWF.
                if(bookmarkInfo.Count>0 && (bookmarkInfo.FindAll(m => (m.BookmarkName == bookmarkName)).Count == 0 && l_wfTask.Count>1))
                {
                    //书签不存在且仍有其他待完成任务时，只完成当前任务。
                    completedTask.WFTaskInstanceID = submitData.SubmitStatus.TaskInstanceID;
                    completedTask.EndDT = DateTime.Now;
                    completedTask.OperatorID = submitData.SubmitStatus.UserID;
                    completedTask.Operator = submitData.SubmitStatus.EmployeeName;
                    completedTask.WFTaskInstanceStatus = EnumWFStatus.完成;
                    completedTask.SuccessMsg = submitData.SubmitOption.WFTaskOptionValue;
                    completedTask.ApprovalOpinion = submitData.ApprovalOpinion;
                    List<WFTaskInstance> L_Tasks = new List<WFTaskInstance>();
                    L_Tasks.Add(completedTask);
                    BPMObjectManager.ManagerInstance().UpdateWFTasks(L_Tasks);
                    return true;
                }
                if(bookmarkInfo.Count>0 &&bookmarkInfo.FindAll(m => (m.BookmarkName == bookmarkName)).Count==1)
                {               
                    // Only the exact text "Success" counts as done. Any other returned code, such
                    // as "NotReady", makes the submission report false without a restart.
                    string result = ResumeBookmark(xamlString, instanceGuid, bookmarkName, submitData);
                    if (result == "Success")
                    {
                        return true;
                    }
                    else
                    {                    
                        return false;
                    }
                }
                else
                {
                    // Reached when the instance has no bookmarks, or when no bookmark has this
                    // name and at most one task is pending or paused.
                    return RestartWF(instanceGuid.ToString(), submitData);
                }
            }
            catch (Exception)
            {
                // Any exception, including a failed Load in GetInstanceBookmark, falls back to a
                // restart. Exceptions that RestartWF itself throws propagate.
                return RestartWF(instanceGuid.ToString(), submitData);
            }
        }


        /// <summary>
        /// 工作流交互(后续可能平台使用)
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <param name="bookmarkName"></param>
        /// <param name="taskInstanceID"></param>
        /// <returns></returns>
        public static bool submitWorkflowBySystem(string wfInstanceID, string bookmarkName, string taskInstanceID)
        {
            // Builds an automatic approval with option "同意" from employee "system" with an empty
            // user id. Form items, main department approvers and leader approvers are reloaded
            // from stored data for this instance, then submitWorkflow applies the submission.
            bool b = false;
            try
            {
                WFTemplate status = new WFTemplate();
                var iterator = BPMObjectManager.ManagerInstance().GetWFTemplatesByWFInstanceID(wfInstanceID);
                if (iterator.Count() > 0)
                {
                    // Only the first template linked to the instance is used.
                    status = iterator.FirstOrDefault<WFTemplate>();
                }
                SubmitData submitData = new SubmitData();
                submitData.SubmitOption = new WFTaskOption();
                submitData.SubmitOption.WFTaskOptionValue = "同意";
                submitData.SubmitStatus = new WFStatus();
                submitData.SubmitStatus.EmployeeName = "system";
                submitData.SubmitStatus.UserID = "";
                submitData.SubmitStatus.TaskInstanceID = taskInstanceID;
                submitData.BussinesForm = new List<FormTemplateItem>();
                submitData.BussinesForm = FormObjectManager.ManagerInstance().GetFormTemplateItemInWFByWFInstanceID(wfInstanceID).ToList();
                submitData.MainDepartmentApprovers = BPMObjectManager.ManagerInstance().GetMainDepartmentDuty(wfInstanceID, true).ToList();
                submitData.MainLeaderApprovers = BPMObjectManager.ManagerInstance().GetAdvanceholderDept(wfInstanceID).ToList();
                // 基础数据， 增加是否包干
                if (BPMObjectManager.ManagerInstance().GetIsLump(wfInstanceID))
                {
                    submitData.IsLump = "包干科目";
                }
                else
                {
                    submitData.IsLump = "非包干科目";
                }
                   
                if (status != null)
                {
                    b = submitWorkflow(status.WFLoadXaml, Guid.Parse(wfInstanceID), bookmarkName, submitData);
                }
            }
            catch (Exception er)
            {
                b = false;
                // The original exception is replaced by a plain Exception whose message joins the
                // message and stack trace, so callers lose the original type.
                throw new Exception(er.Message + er.StackTrace);
            }
            return b;
        }

        /// <summary>
        /// 提交工作流实例
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <param name="submitData"></param>
        /// <returns></returns>
        public static bool submitWorkflowByWFInstanceID(string wfInstanceID, SubmitData submitData)
        {
            // Unlike submitWorkflow, this resumes directly without checking bookmarks first, and
            // any result other than "Success" triggers RestartWF. Exceptions, including those from
            // RestartWF, are rethrown as a plain Exception.
            string xamlString = string.Empty;
            string bookMarkName = string.Empty;
            try
            {
                var iterator = BPMObjectManager.ManagerInstance().GetWFInstanceAndWFtemplateData(wfInstanceID);
                if (iterator.Count()>0)
                {
                    xamlString = iterator.FirstOrDefault<WFInstance>().WFLoadXaml;
                    bookMarkName = iterator.FirstOrDefault<WFInstance>().BookMark;
                    // The caller's TaskInstanceID is replaced with the current task stored for the
                    // instance, so a restart acts on that task.
                    submitData.SubmitStatus.TaskInstanceID =iterator.FirstOrDefault<WFInstance>().WFTaskInstanceID;
                }
                string result = ResumeBookmark(xamlString, Guid.Parse(wfInstanceID), bookMarkName, submitData);
                if (result == "Success")
                {
                    return true;
                }
                else
                {
                    return RestartWF(wfInstanceID, submitData);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ex.StackTrace);
            }

        }

		/// <summary>
        /// 工作流激活继续执行
        /// </summary>
        /// <param name="xamlString">流程执行模板</param>
        /// <param name="instanceGuid">实例ID</param>
        /// <param name="bookMarkName">书签名称</param>
        /// <param name="submitData">潜入参数</param>
        /// <returns></returns>
		public static string ResumeBookmark(string xamlString, Guid instanceGuid, string bookMarkName, SubmitData submitData)
        {

            // Clears IgnoreWFTaskTemplateID on the instance record before resuming, writing it
            // back only when it was not empty. The returned text codes are compared with "Success"
            // by every caller here.
            WFInstance tempWfInstance = BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(instanceGuid.ToString()).FirstOrDefault();

            if (!string.IsNullOrEmpty(tempWfInstance.IgnoreWFTaskTemplateID))
            {
                tempWfInstance.IgnoreWFTaskTemplateID = "";
                List<WFInstance> wfInstances = new List<WFInstance>();
                wfInstances.Add(tempWfInstance);
                BPMObjectManager.ManagerInstance().UpdateWFInstances(wfInstances);
            }


            WorkflowApplication instance = null;

            var dynamicActivity = ActivityTools.GetDynamicActivityFromXaml(xamlString);

            instance = new WorkflowApplication(dynamicActivity);


            if (GetTrackingParticpant() != null)
            {
                instance.Extensions.Add(GetTrackingParticpant());
            }

            // All default handlers, OnUnhandledException included, are wired before Load, so
            // events from this resumed run are logged.
            instance.InstanceStore = SetupSqlpersistenceStore();

            instance.PersistableIdle = WorkflowPersistableIdle;
            instance.Completed = WorkflowCompeted;
            instance.Unloaded = WorkflowUnload;
            instance.Aborted = WorkflowAborted;
            instance.OnUnhandledException = WorkflowUnhandleException;
            instance.Idle = WorkflowIdel;

            instance.Load(instanceGuid);

            if (instance != null)
            {
                // Resumes only when exactly one bookmark has this name; zero matches go to the
                // else branch.
                if (instance.GetBookmarks().Count(s => s.BookmarkName == bookMarkName) == 1)
                {
                    // submitData becomes the value the waiting activity receives. On Success the
                    // instance keeps running on the host's threads and unloads itself at its next
                    // persistable idle point.
                    switch (instance.ResumeBookmark(bookMarkName, submitData))
                    {
                        case BookmarkResumptionResult.Success:
                            return "Success";
                        case BookmarkResumptionResult.NotFound:
                            return "NotFound";//"不存在bookmarkName";
                        case BookmarkResumptionResult.NotReady:
                            return "NotReady";//"实例正在使用或不可访问";
                        default:
                            return "ResumeBookmark:未知状态";
                    }
                }
                else
                {
                    // Unloads at once so the store releases the instance for the next load.
                    instance.Unload();
                    return string.Format("不存在BookmarkName:{0}", bookMarkName);
                }
            }
            else
            {
                return string.Format("不存在实例:{0}", instanceGuid.ToString());
            }
        }



        /// <summary>
        /// 工作流取消（供服务端调用）
        /// </summary>
        /// <param name="xamlString"></param>
        /// <param name="instanceGuid"></param>
        /// <returns></returns>
        public static string WorkflowCancelServer(string xamlString, Guid instanceGuid)
        {
            // Follows the same steps as WorkflowCancel: load with default handlers, Cancel, then
            // mark the BPM record with 等待 and 取消.
            WorkflowApplication instance = null;

            var dynamicActivity = ActivityTools.GetDynamicActivityFromXaml(xamlString);

            instance = new WorkflowApplication(dynamicActivity);

            if (GetTrackingParticpant() != null)
            {
                instance.Extensions.Add(GetTrackingParticpant());
            }

            instance.InstanceStore = SetupSqlpersistenceStore();

            instance.PersistableIdle = WorkflowPersistableIdle;
            instance.Completed = WorkflowCompeted;
            instance.Unloaded = WorkflowUnload;
            instance.Idle = WorkflowIdel;
            instance.Aborted = WorkflowAborted;

            instance.Load(instanceGuid);

            #region 取消

            if (instance != null)
            {
                instance.Cancel();
                BPMObjectManager.ManagerInstance().UpdateWFInstanceStatus(instanceGuid.ToString(), EnumWFStatus.等待, EnumWFStatus.取消);

                return string.Format("实例已取消:{0}", instanceGuid.ToString());
            }
            else
            {
                return string.Format("不存在实例:{0}", instanceGuid.ToString());
            }
            #endregion

        }
        /// <summary>
        /// 工作流启动（供服务端调用）
        /// </summary>
        /// <param name="xamlString"></param>
        /// <param name="instance"></param>
        /// <param name="startStatus"></param>
        /// <param name="nextStatus"></param>
        /// <param name="otherStatusList"></param>
        /// <param name="form"></param>
        /// <returns></returns>
        public static Guid StartWorkflowServer(string xamlString, WFInstance instance, WFStatus startStatus, WFStatus nextStatus, List<WFStatus> otherStatusList, List<FormTemplateItem> form)
        {
            // Builds the same input arguments as StartWorkflow but writes the instance record and
            // the 完成 "start" task before Run. The records therefore exist before the workflow
            // executes any activity. app.Id is fixed when the object is constructed, so the stored
            // WFInstanceID is already correct.
            Guid result;
            try
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                if (startStatus != null)
                {
                    parameters.Add("StartDepartment", startStatus.OrgID);
                    parameters.Add("StartDuty", startStatus.DutyID);
                    parameters.Add("StartPerson", startStatus.UserID);
                }
                if (nextStatus != null)
                {
                    parameters.Add("NextDepartment", nextStatus.OrgID);
                    parameters.Add("NextDuty", nextStatus.DutyID);
                    parameters.Add("NextPerson", nextStatus.UserID);
                }
                if (form != null)
                {
                    parameters.Add("Form", form);
                }

                if (otherStatusList != null)
                {
                    parameters.Add("OtherPermission", otherStatusList);
                }

                WorkflowApplication app = GetWorkflowApplication(xamlString, parameters);
                if (isRun == true)
                {

                    instance.WFInstanceID = app.Id.ToString();
                    instance.StartDT = DateTime.Now;
                    instance.WFInstanceStatus = EnumWFStatus.等待;
                    BPMObjectManager.ManagerInstance().AddWFInstance(instance);
                    WFTaskInstance pass = new WFTaskInstance();
                    pass.WFTaskInstanceID = Guid.NewGuid().ToString();
                    pass.BookMark = "start";
                    pass.StartDT = DateTime.Now;
                    pass.WFTaskInstanceStatus = EnumWFStatus.完成;
                    pass.WFInstanceID = instance.WFInstanceID;
                    pass.WFTemplateID = instance.WFTemplateID;
                    pass.WFTaskInstanceName = "start";
                    pass.Description = "";
                    pass.PreWFTaskInstanceID = "";
                    pass.SuccessMsg = "susscess";
                    pass.WFTaskInstanceCode = "start";
                    pass.WFTaskInstanceType = EnumWFTaskInstanceType.Apply;
                    pass.ApprovalOpinion = "system";
                    pass.UserID = "";
                    pass.DutyID = "";
                    pass.OrgID = "";
                    List<WFTaskInstance> L_Tasks = new List<WFTaskInstance>();
                    L_Tasks.Add(pass);
                    BPMObjectManager.ManagerInstance().AddTasks(L_Tasks, true);
                }
                // Run happens whether or not isRun allowed the records to be written.
                app.Run();
                result = app.Id;
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }
        /// <summary>
        /// 工作流交互（供服务端调用）
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <param name="bookmarkName"></param>
        /// <param name="taskInstanceID"></param>
        /// <returns></returns>
        public static bool submitWorkflowBySystemServer(string wfInstanceID, string bookmarkName, string taskInstanceID)
        {
            // Builds the same "system" approval with option "同意" as submitWorkflowBySystem and
            // sends it through submitWorkflow, so the bookmark or restart decision there still
            // applies.
            bool b = false;
            try
            {
                WFTemplate status = new WFTemplate();
                var iterator = BPMObjectManager.ManagerInstance().GetWFTemplatesByWFInstanceID(wfInstanceID);
                if (iterator.Count() > 0)
                {
                    status = iterator.FirstOrDefault<WFTemplate>();
                }
                SubmitData submitData = new SubmitData();
                submitData.SubmitOption = new WFTaskOption();
                submitData.SubmitOption.WFTaskOptionValue = "同意";
                submitData.SubmitStatus = new WFStatus();
                submitData.SubmitStatus.EmployeeName = "system";
                submitData.SubmitStatus.UserID = "";
                submitData.SubmitStatus.TaskInstanceID = taskInstanceID;
                submitData.BussinesForm = new List<FormTemplateItem>();
                submitData.BussinesForm = FormObjectManager.ManagerInstance().GetFormTemplateItemInWFByWFInstanceID(wfInstanceID).ToList();
                submitData.MainDepartmentApprovers = BPMObjectManager.ManagerInstance().GetMainDepartmentDuty(wfInstanceID, true).ToList();
                submitData.MainLeaderApprovers = BPMObjectManager.ManagerInstance().GetAdvanceholderDept(wfInstanceID).ToList();
                // 基础数据， 增加是否包干
                if (BPMObjectManager.ManagerInstance().GetIsLump(wfInstanceID))
                {
                    submitData.IsLump = "包干科目";
                }
                else
                {
                    submitData.IsLump = "非包干科目";
                }
                if (status != null)
                {
                    b = submitWorkflow(status.WFLoadXaml, Guid.Parse(wfInstanceID), bookmarkName, submitData);
                }
            }
            catch (Exception er)
            {
                b = false;
                // Wrapped as a plain Exception carrying the message and stack trace in its text.
                throw new Exception(er.Message + er.StackTrace);
            }
            return b;
        }
        /// <summary>
        /// 提交工作流实例（供服务端调用）
        /// </summary>
        /// <param name="wfInstanceID"></param>
        /// <param name="submitData"></param>
        /// <returns></returns>
        public static bool submitWorkflowByWFInstanceIDServer(string wfInstanceID, SubmitData submitData)
        {
            // Resolves the XAML, bookmark and current task id in the same way as
            // submitWorkflowByWFInstanceID. Any result other than "Success" returns false, with no
            // restart.
            string xamlString = string.Empty;
            string bookMarkName = string.Empty;
            try
            {
                var iterator = BPMObjectManager.ManagerInstance().GetWFInstanceAndWFtemplateData(wfInstanceID);
                if (iterator.Count() > 0)
                {
                    xamlString = iterator.FirstOrDefault<WFInstance>().WFLoadXaml;
                    bookMarkName = iterator.FirstOrDefault<WFInstance>().BookMark;
                    // The caller's TaskInstanceID is replaced by the stored current task id before
                    // resuming.
                    submitData.SubmitStatus.TaskInstanceID = iterator.FirstOrDefault<WFInstance>().WFTaskInstanceID;
                }
                string result = ResumeBookmark(xamlString, Guid.Parse(wfInstanceID), bookMarkName, submitData);
                if (result == "Success")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ex.StackTrace);
            }

        }
    }
}
