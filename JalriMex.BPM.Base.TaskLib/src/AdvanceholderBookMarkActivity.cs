/*
 * Implements one approval node as a Windows Workflow Foundation NativeActivity. On Execute it uses
 * the node's task template, the WorkflowEngineManager flags and the jump data from
 * BPMObjectManager to pick one path: pass the node automatically, reuse an earlier result, or
 * create a waiting task and suspend on a bookmark. When the host resumes that bookmark with a
 * SubmitData, OnResumeBookmark copies submitter, next-node and approver data into the
 * OutArguments. It may open extra add-signature or carbon-copy bookmarks, and it marks the
 * submitting task finished through TaskCompleted. Task records are written only while isRun is
 * true, and IOAService messages are sent on background tasks. CacheMetadata binds any unset
 * arguments to workflow variables by name before execution.
 */
using JalriMex.AuthorizationObject;
using JalriMex.BPM.Engine;
using JalriMex.BPM.ObjectManager;
using JalriMex.BPMObject;
using JalriMex.FormObject;
using JalriMex.ApplicationServices;
using System;
using System.Activities;
using System.Activities.Presentation;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.VisualBasic.Activities;

namespace JalriMex.BPM.Base.TaskLib
{
    /// <summary>
    /// The designer surface is the ApproveActivity designer type, and IActivityTemplateFactory lets
    /// the toolbox build new nodes through Create instead of the default constructor.
    /// </summary>
    [Designer(typeof(ApproveActivity))]
    public class AdvanceholderBookMarkActivity : NativeActivity, IActivityTemplateFactory
    {
        /// <summary>
        /// Static counter shared by every instance in the process; Create increments it only to
        /// number default node names.
        /// </summary>
        public static int count = 0;

        #region 属性
        #region 自定义属性

        /// <summary>
        /// Template key: Execute and SetTaskComplete look the template up with it, Execute appends
        /// it to the bookmark name, and every task record written here stores it as
        /// WFTaskTemplateID. Execute also compares it with WorkFolwID to spot the start node.
        /// </summary>
        [Browsable(false)]
        [Description("..")]
        [Category("04 节点信息")]
        public string TaskTmpID { get; set; }
        /// <summary>
        /// Must be true because Execute and OnResumeBookmark create bookmarks; the workflow runtime
        /// refuses bookmark creation from an activity that does not declare it can go idle.
        /// </summary>
        protected override bool CanInduceIdle
        {
            get { return true; }
        }

        [Browsable(false)]
        [Category("04 节点信息")]
        [Description("..")]
        public string WFTmpID { get; set; }

        [Description("..")]
        [Category("04 节点信息")]
        [Browsable(false)]
        public string Description { get; set; }

        [Browsable(false)]
        [DisplayName("任务模板编码")]
        [Category("04 节点信息")]
        [Description("..")]
        public string TaskTmpCode { get; set; }

        [DisplayName("扩展")]
        [Browsable(false)]
        [Category("04 节点信息")]
        [Description("..")]
        public string Expand { get; set; }

        /// <summary>
        /// Backed by the activity's DisplayName, so the name shown in the designer is the one
        /// written as the task code and name in SetTask and SetTaskComplete.
        /// </summary>
        [DisplayName("任务模板名称")]
        [Description("..")]
        [Category("04 节点信息")]
        [Browsable(false)]
        public string TaskTmpName { get { return this.DisplayName; } set { this.DisplayName = value; } }

        [Browsable(false)]
        [Category("04 节点信息")]
        [Description("..")]
        public string Tag { get; set; }

        /// <summary>
        /// Create fills this with "天" and TimeLimit with 0 for a newly dropped node.
        /// </summary>
        [DisplayName("时限单位")]
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string TimeLimitUnit { get; set; }

        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public int TimeLimit { get; set; }

        [Browsable(false)]
        [Description("..")]
        [Category("04 节点信息")]
        public string OverTimeOperate { get; set; }

        [Browsable(false)]
        [Description("..")]
        [Category("04 节点信息")]
        public string IsJumpSelf { get; set; }

        [Description("..")]
        [Category("04 节点信息")]
        [Browsable(false)]
        public string timelimitUnitNode { get; set; }

        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string TaskTmpStatus { get; set; }

        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public bool IsValid { get; set; }
        #endregion
        #region InArgument
        /// <summary>
        /// Department, Person and Duty supply OrgID, UserID and DutyID for the task SetTask
        /// creates, and they are the inputs passed to JumpPersonCHK and IsCreateTask in Execute.
        /// </summary>
        [Category("03 上下文权限")]
        [Browsable(false)]
        [DisplayName("部门")]
        [Description("..")]
        public InArgument<string> Department { get; set; }
        [Category("03 上下文权限")]
        [Browsable(false)]
        [DisplayName("人员")]
        [Description("..")]
        public InArgument<string> Person { get; set; }
        [Category("03 上下文权限")]
        [Browsable(false)]
        [DisplayName("职责")]
        [Description("..")]
        public InArgument<string> Duty { get; set; }
        [Category("03 上下文权限")]
        [Browsable(false)]
        [DisplayName("任务类型")]
        [Description("..")]
        public InArgument<EnumWFTaskInstanceType> TaskType { get; set; }
        /// <summary>
        /// Execute rewrites this value before any bookmark exists, and the rewritten string is both
        /// the bookmark name and the BookMark stored on the waiting task. TaskCancel reads it back
        /// to find that task.
        /// </summary>
        [Category("01 传入绑定")]
        [Browsable(false)]
        [DisplayName("触发标记")]
        [Description("..")]
        public InArgument<string> BookMark { get; set; }
        /// <summary>
        /// Execute treats the node as the one the flow started on when this equals TaskTmpID.
        /// </summary>
        [Category("01 传入绑定")]
        [Browsable(false)]
        [DisplayName("流程编号")]
        [Description("..")]
        public InArgument<string> WorkFolwID { get; set; }
        /// <summary>
        /// When left unbound, CacheMetadata reads it from the ParentWFtaskInstanceID variable.
        /// SetTask uses it as the parent link, Execute uses it to load parent tasks for the
        /// CompAndSelect check, and OnResumeBookmark copies it into PreTaskID.
        /// </summary>
        [Category("01 传入绑定")]
        [Browsable(false)]
        [DisplayName("父级任务编号")]
        [Description("..")]
        public InArgument<string> ParentWFTaskID { get; set; }
        #endregion
        #region OutArgument
        /// <summary>
        /// Filled with the business form items, either from the resume payload when it is non-empty
        /// or from FormObjectManager on the automatic paths.
        /// </summary>
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("表单")]
        [Description("..")]
        public OutArgument<List<FormTemplateItem>> Form { get; set; }
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("主责审批权限")]
        [Description("..")]
        public OutArgument<List<Approver>> MainDepartmentApproverList { get; set; }
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("报销人分管审批权限")]
        [Description("..")]
        public OutArgument<List<Approver>> MainLeaderApproverList { get; set; }
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("是否包干")]
        [Description("..")]
        public OutArgument<string> IsLump { get; set; }
        /// <summary>
        /// Set only when the resume payload has a non-empty OtherStatusList; these entries drive
        /// the add-signature and carbon-copy bookmarks.
        /// </summary>
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("其他权限列表")]
        [Description("..")]
        public OutArgument<List<WFStatus>> OtherPermissionList { get; set; }
        /// <summary>
        /// When left unbound, CacheMetadata makes this write the same ParentWFtaskInstanceID
        /// variable that ParentWFTaskID reads. The id written here then becomes the parent id seen
        /// by a later node sharing that variable.
        /// </summary>
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("任务编号")]
        [Description("..")]
        public OutArgument<string> TaskID { get; set; }
        /// <summary>
        /// SetTask reads this output back as PreWFTaskInstanceID, so it carries whatever its bound
        /// location holds when Execute runs.
        /// </summary>
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("前一任务编号")]
        [Description("..")]
        public OutArgument<string> PreTaskID { get; set; }
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("提交部门")]
        [Description("..")]
        public OutArgument<string> SubmitDepartment { get; set; }
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("提交人员")]
        [Description("..")]
        public OutArgument<string> SubmitPerson { get; set; }
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("提交选项")]
        [Description("..")]
        public OutArgument<string> SubmitOption { get; set; }
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("提交职能")]
        [Description("..")]
        public OutArgument<string> SubmitDuty { get; set; }
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("下一节点部门")]
        [Description("..")]
        public OutArgument<string> NextDepartment { get; set; }
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("下一节点人员")]
        [Description("..")]
        public OutArgument<string> NextPerson { get; set; }
        [Category("02 传出绑定")]
        [Browsable(false)]
        [DisplayName("下一节点职能")]
        [Description("..")]
        public OutArgument<string> NextDuty { get; set; }
        #endregion
        #endregion
        #region Event

        /// <summary>
        /// 任务启用后事件，当前事件为启用的任务完成后才能唤醒
        /// </summary>
        /// <param name="context">对象实例的瞬态上下文信息</param>
        /// <param name="bookmark">用于恢复工作流实例执行的 Bookmark</param>
        /// <param name="obj">包含可传递到工作流实例中的值</param>
        private void OnResumeBookmark(NativeActivityContext context, Bookmark bookmark, object obj)
        {
            // Every bookmark this activity creates, including the extra signer bookmarks, resumes
            // here. Each signer's SubmitData therefore overwrites the outputs again. Any exception
            // is rethrown as a new Exception carrying only the original message.
            try
            {
                // A payload that is not a SubmitData, null included, sets no outputs and completes
                // no task. The activity then closes unless other bookmarks are still pending.
                SubmitData submitData = obj as SubmitData;
                if (submitData != null)
                {
                    // Guarded so a null option leaves SubmitOption at its earlier value;
                    // TaskCompleted still reads SubmitOption without a check.
                    if (submitData.SubmitOption != null)
                        SubmitOption.Set(context, submitData.SubmitOption.WFTaskOptionValue);
                    if (submitData.SubmitStatus != null)
                    {
                        SubmitDepartment.Set(context, submitData.SubmitStatus.OrgID);
                        SubmitPerson.Set(context, submitData.SubmitStatus.UserID);
                        SubmitDuty.Set(context, submitData.SubmitStatus.DutyID);
                        // The parent id that came in becomes PreTaskID, which links the next
                        // node's task back through SetTask.
                        PreTaskID.Set(context, context.GetValue(ParentWFTaskID));
                        TaskID.Set(context, submitData.SubmitStatus.TaskInstanceID);
                    }

                    // These three are set unconditionally, so null values in the payload overwrite
                    // earlier results.
                    MainDepartmentApproverList.Set(context, submitData.MainDepartmentApprovers);
                    MainLeaderApproverList.Set(context, submitData.MainLeaderApprovers);
                    IsLump.Set(context, submitData.IsLump);
                    // An empty or null form list leaves Form untouched instead of clearing it.
                    if (submitData.BussinesForm != null && submitData.BussinesForm.Count > 0)
                    {
                        Form.Set(context, submitData.BussinesForm);
                    }

                    if (submitData.NextStatus != null)
                    {
                        NextDepartment.Set(context, submitData.NextStatus.OrgID);
                        NextPerson.Set(context, submitData.NextStatus.UserID);
                        NextDuty.Set(context, submitData.NextStatus.DutyID);
                    }
                    // With no other statuses, both branches are skipped and only the final
                    // TaskCompleted runs.
                    if (submitData.OtherStatusList != null && submitData.OtherStatusList.Count > 0)
                    {
                        OtherPermissionList.Set(context, submitData.OtherStatusList);

                        // For each listed status that resolves to at least one approver, this adds
                        // a bookmark on this same activity, which stays open until every such
                        // bookmark is resumed. The name is OrgID + DutyID + UserID concatenated:
                        // "O1", "D2", "U3" give "O1D2U3", the same string stored as the task's
                        // BookMark.
                        if (submitData.OptionType == EnumOptionType.AddSignature && submitData.SignerOption == EnumSignerOption.Additional)
                        {
                            foreach (var p in submitData.OtherStatusList)
                            {
                                // Entries with no approver get neither a bookmark nor a task.
                                var userList = BPMObjectManager.ManagerInstance().GetApprover(p.OrgID, p.DutyID, p.UserID);
                                if (userList.Count() > 0)
                                {
                                    context.CreateBookmark(p.OrgID + p.DutyID + p.UserID, OnResumeBookmark);
                                    // The bookmark is created even when the engine is not running;
                                    // only the task record and message depend on isRun.
                                    if(WorkflowEngineManager.isRun)
                                    {
                                        var wFTasks = new List<WFTaskInstance>();
                                        var task = new WFTaskInstance();
                                        // Each extra signer gets a waiting AddSigner task under
                                        // ParentWFTaskID, saved with the true flag in its own
                                        // AddTasks call.
                                        task.StartDT = DateTime.Now;
                                        task.BookMark = p.OrgID + p.DutyID + p.UserID;
                                        task.PWFTaskInstanceID = context.GetValue(ParentWFTaskID);
                                        task.WFTaskInstanceID = Guid.NewGuid().ToString();
                                        task.Description = "";
                                        task.SuccessMsg = "";
                                        task.WFTaskInstanceCode = "加签审批";
                                        task.WFInstanceID = context.WorkflowInstanceId.ToString();
                                        task.WFTaskInstanceName = "加签审批";
                                        task.WFTaskInstanceType = EnumWFTaskInstanceType.AddSigner;
                                        task.ApprovalOpinion = "";
                                        task.WFTaskTemplateID = TaskTmpID;
                                        task.WFTaskInstanceStatus = EnumWFStatus.等待;
                                        task.OrgID = p.OrgID;
                                        task.DutyID = p.DutyID;
                                        task.UserID = p.UserID;

                                        wFTasks.Add(task);
                                        BPMObjectManager.ManagerInstance().AddTasks(wFTasks, true);
                                        // The message send runs on a thread-pool task that is not
                                        // awaited, so the resume continues without waiting for it.
                                        Task.Factory.StartNew<bool>(() => IOAService.SendMsg(task));
                                    }
                                }
                            }

                            // The submitting task is marked Completed here, and the method returns.
                            TaskCompleted(context, submitData);
                            // Returning here keeps the final TaskCompleted from running a second
                            // time for the same submission.
                            return;
                        }

                        // Checked whatever the OptionType is. It is reached only when the
                        // add-signature branch did not already return, and it mirrors that branch
                        // with CarbonCopy tasks.
                        if (submitData.SignerOption == EnumSignerOption.CarbonCopy)
                        {

                            foreach (var p in submitData.OtherStatusList)
                            {
                                var userList = BPMObjectManager.ManagerInstance().GetApprover(p.OrgID, p.DutyID, p.UserID);
                                if (userList.Count() > 0)
                                {
                                    context.CreateBookmark(p.OrgID + p.DutyID + p.UserID, OnResumeBookmark);
                                    if(WorkflowEngineManager.isRun)
                                    {
                                        var wFTasks = new List<WFTaskInstance>();
                                        var task = new WFTaskInstance();
                                        task.StartDT = DateTime.Now;
                                        task.BookMark = p.OrgID + p.DutyID + p.UserID;
                                        task.PWFTaskInstanceID = context.GetValue(ParentWFTaskID);
                                        task.WFTaskInstanceID = Guid.NewGuid().ToString();
                                        task.Description = "";
                                        task.SuccessMsg = "";
                                        task.WFTaskInstanceCode = "抄送审批";
                                        task.WFInstanceID = context.WorkflowInstanceId.ToString();
                                        task.WFTaskInstanceName = "抄送审批";
                                        task.WFTaskInstanceType = EnumWFTaskInstanceType.CarbonCopy;
                                        task.ApprovalOpinion = "";
                                        task.WFTaskTemplateID = TaskTmpID;
                                        task.WFTaskInstanceStatus = EnumWFStatus.等待;
                                        task.OrgID = p.OrgID;
                                        task.DutyID = p.DutyID;
                                        task.UserID = p.UserID;

                                        wFTasks.Add(task);
                                        BPMObjectManager.ManagerInstance().AddTasks(wFTasks, true);
                                        Task.Factory.StartNew<bool>(() => IOAService.SendMsg(task));
                                    }
                                }
                            }

                            // Completes the submitter's task once and returns before the general
                            // TaskCompleted below.
                            TaskCompleted(context, submitData);
                            return;
                        }

                    }
                    // Reached when there are no other statuses, or when there are some but neither
                    // signer option applies.
                    TaskCompleted(context, submitData);
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Loads the submitter's stored task by SubmitStatus.TaskInstanceID and stamps it with end
        /// time, operator, option text, opinion, the notification flags and status 完成. It writes it
        /// back with UpdateWFTasks, then sends a message in the background. It expects
        /// SubmitStatus, SubmitOption and the stored task to exist; otherwise the null dereference
        /// is rethrown as a plain Exception.
        /// </summary>
        private void TaskCompleted(NativeActivityContext context, SubmitData submitData)
        {
            try
            {
                if (WorkflowEngineManager.isRun)
                {
                    WFTaskInstance completedTask = new WFTaskInstance();
                    // The freshly constructed instance is replaced at once by the stored record,
                    // so only the fetched task is updated.
                    completedTask = BPMObjectManager.ManagerInstance().GetWFTasksById(submitData.SubmitStatus.TaskInstanceID).FirstOrDefault();
                    completedTask.WFTaskInstanceID = submitData.SubmitStatus.TaskInstanceID;
                    completedTask.WFInstanceID = context.WorkflowInstanceId.ToString();
                    completedTask.EndDT = DateTime.Now;
                    completedTask.OperatorID = submitData.SubmitStatus.UserID;
                    completedTask.Operator = submitData.SubmitStatus.EmployeeName;
                    completedTask.WFTaskInstanceStatus = EnumWFStatus.完成;
                    completedTask.IsSendOAMsg = submitData.IsSendOAMsg;
                    completedTask.IsSendSMS = submitData.IsSendSMS;
                    completedTask.SuccessMsg = submitData.SubmitOption.WFTaskOptionValue;
                    completedTask.ApprovalOpinion = submitData.ApprovalOpinion;
                    var parm = new List<WFTaskInstance>() { completedTask };
                    BPMObjectManager.ManagerInstance().UpdateWFTasks(parm);

                    Task.Factory.StartNew<bool>(() => IOAService.SendMsg(completedTask));
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// The update carries only the id and the Terminated status. The id is that of the waiting
        /// task stored under this activity's bookmark, else the TaskID output.
        /// </summary>
        private void TaskCancel(NativeActivityContext context)
        {
            try
            {
                if (WorkflowEngineManager.isRun)
                {
                    WFTaskInstance completedTask = new WFTaskInstance();
                    var parm = new List<WFTaskInstance>();
                    // BookMark already carries the TaskTmpID suffix that Execute appended, so it
                    // matches the name stored on the waiting task.
                    WFTaskInstance waitingTask = ActivityCommon.GetWaitingTask(context.WorkflowInstanceId.ToString(), context.GetValue(BookMark));
                    completedTask.WFTaskInstanceID = waitingTask != null ? waitingTask.WFTaskInstanceID : context.GetValue(TaskID);
                    completedTask.WFTaskInstanceStatus = EnumWFStatus.取消;
                    parm.Add(completedTask);
                    BPMObjectManager.ManagerInstance().UpdateWFTasks(parm);
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// The runtime calls this when the parent cancels the node while its bookmarks are still
        /// pending.
        /// </summary>
        protected override void Cancel(NativeActivityContext context)
        {
            // The task is cancelled only while the engine is running. The base cancel, which lets
            // the activity actually finish cancelling, always runs.
            if (WorkflowEngineManager.isRun)
            {
                TaskCancel(context);
            }
            base.Cancel(context);
        }

        /// <summary>
        /// Builds one waiting (等待) task from the template and the context inputs, saves it and
        /// sends a message. Every caller creates the bookmark named by BookMark just before
        /// calling, so the stored task and the bookmark share one name that the host uses to
        /// resume.
        /// </summary>
        private void SetTask(NativeActivityContext context, WFTaskTemplate taskTemplate)
        {
            try
            {
                if (WorkflowEngineManager.isRun)
                {
                    var wFTasks = new List<WFTaskInstance>();
                    var task = new WFTaskInstance();
                    task.StartDT = DateTime.Now;
                    task.BookMark = context.GetValue(BookMark);
                    // Whatever location PreTaskID is bound to supplies the previous task id at the
                    // moment Execute runs.
                    task.PreWFTaskInstanceID = context.GetValue(PreTaskID);
                    task.WFTaskInstanceID = Guid.NewGuid().ToString();
                    task.Description = "";
                    task.SuccessMsg = "";
                    task.WFTaskInstanceCode = TaskTmpName;
                    task.WFInstanceID = context.WorkflowInstanceId.ToString();
                    task.WFTaskInstanceName = TaskTmpName;
                    task.WFTaskInstanceStatus = EnumWFStatus.等待;
                    task.WFTaskTemplateID = TaskTmpID;
                    task.DutyID = context.GetValue(Duty);
                    task.OrgID = context.GetValue(Department);
                    task.UserID = context.GetValue(Person);
                    // Without a parent id, the workflow instance id serves as parent, so a
                    // top-level task hangs directly under its instance.
                    if (!string.IsNullOrEmpty(context.GetValue(ParentWFTaskID)))
                    {
                        task.PWFTaskInstanceID = context.GetValue(ParentWFTaskID);
                    }
                    else
                    {
                        task.PWFTaskInstanceID = context.WorkflowInstanceId.ToString();
                    }
                    // A Circulate (传阅) template gives a Circulate task, which the AddTasks check
                    // below saves with the true flag.
                    if (taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.Circulate)
                    {
                        task.WFTaskInstanceType = EnumWFTaskInstanceType.Circulate;
                    }
                    else
                    {
                        task.WFTaskInstanceType = taskTemplate.WFTaskTemplateType;
                    }

                    task.WFTemplateID = taskTemplate.WFTemplateID;
                    task.ApprovalOpinion = "";
                    wFTasks.Add(task);

                    // These node types are added with the flag true. All other types are added with
                    // false.
                    if (task.WFTaskInstanceType == EnumWFTaskInstanceType.CEODepartment ||
                        task.WFTaskInstanceType == EnumWFTaskInstanceType.EnterpriseHeadquarters ||
                        task.WFTaskInstanceType == EnumWFTaskInstanceType.LoanDept ||
                        task.WFTaskInstanceType == EnumWFTaskInstanceType.Circulate)
                    {
                        BPMObjectManager.ManagerInstance().AddTasks(wFTasks, true);
                    }
                    else
                    {
                        BPMObjectManager.ManagerInstance().AddTasks(wFTasks, false);
                    }
                    //创建任务后调用IOA短信接口
                    Task.Factory.StartNew<bool>(() => IOAService.SendMsg(task));
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Automatic pass. It sets SubmitOption to "同意" and records a task that is already 完成, with
        /// description "系统自动处理通过". It creates no bookmark, so the activity completes as soon as
        /// Execute returns.
        /// </summary>
        private void SetTaskComplete(NativeActivityContext context)
        {
            try
            {
                // Set before the isRun check, so later nodes see the agreed option even when no
                // task record is written.
                SubmitOption.Set(context, "同意");
                if (WorkflowEngineManager.isRun)
                {
                    var wFTasks = new List<WFTaskInstance>();
                    var task = new WFTaskInstance();
                    task.StartDT = DateTime.Now;
                    task.BookMark = context.GetValue(BookMark);
                    task.PreWFTaskInstanceID = context.GetValue(PreTaskID);
                    task.WFTaskInstanceID = Guid.NewGuid().ToString();
                    task.Description = "系统自动处理通过";
                    task.SuccessMsg = "同意";
                    task.WFTaskInstanceCode = TaskTmpName;
                    task.WFInstanceID = context.WorkflowInstanceId.ToString();
                    task.WFTaskInstanceName = TaskTmpName;
                    task.WFTaskInstanceStatus = EnumWFStatus.完成;
                    task.WFTaskTemplateID = TaskTmpID;
                    if (!string.IsNullOrEmpty(context.GetValue(ParentWFTaskID)))
                    {
                        task.PWFTaskInstanceID = context.GetValue(ParentWFTaskID);
                    }
                    else
                    {
                        task.PWFTaskInstanceID = context.WorkflowInstanceId.ToString();
                    }
                    // The template is looked up again here and is expected to exist; a missing
                    // template fails on the next line.
                    var taskTemplate = BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByIDs(TaskTmpID).ToList().FirstOrDefault();
                    if (taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.Circulate)
                    {
                        task.WFTaskInstanceType = EnumWFTaskInstanceType.Circulate;
                    }
                    else
                    {
                        task.WFTaskInstanceType = taskTemplate.WFTaskTemplateType;
                    }

                    // For these four types the assignee comes from the Department, Duty and Person
                    // arguments; every other type takes the org, duty and user stored on the
                    // template.
                    if (taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.EnterpriseHeadquarters ||
                        taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.CEODepartment ||
                    taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.LoanDept ||
                        taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.Circulate)
                    {
                        task.DutyID = context.GetValue(Duty);
                        task.OrgID = context.GetValue(Department);
                        task.UserID = context.GetValue(Person);
                    }
                    else
                    {
                        task.DutyID = taskTemplate.DutyID;
                        task.OrgID = taskTemplate.OrgID;
                        task.UserID = taskTemplate.UserID;
                    }
                    // The end time is a minute after the start time set above, for example start
                    // 10:00:00 and end 10:01:00.
                    task.EndDT = DateTime.Now.AddMinutes(1);
                    task.ApprovalOpinion = "同意";
                    // TaskID gets the id of the auto-completed record, so a later node sharing the
                    // bound variable sees it as its parent.
                    TaskID.Set(context, task.WFTaskInstanceID);
                    wFTasks.Add(task);

                    // Always saved with false, even for the four types that SetTask saves with
                    // true.
                    BPMObjectManager.ManagerInstance().AddTasks(wFTasks, false);
                    // For template-assigned types DutyID was copied from the template, so this
                    // always holds. For the four context-assigned types it holds only when the
                    // Duty argument equals the template's duty. When it holds, form, approver and
                    // lump outputs are loaded from stored workflow data.
                    if (taskTemplate.DutyID == task.DutyID)
                    {

                        var submitData = new SubmitData();
                        submitData.BussinesForm = new List<FormTemplateItem>();
                        submitData.BussinesForm = FormObjectManager.ManagerInstance().GetFormTemplateItemInWFByWFInstanceID(context.WorkflowInstanceId.ToString()).ToList();
                        Form.Set(context, submitData.BussinesForm);
                        submitData.MainDepartmentApprovers = BPMObjectManager.ManagerInstance().GetMainDepartmentDuty(context.WorkflowInstanceId.ToString(), true).ToList();
                        MainDepartmentApproverList.Set(context, submitData.MainDepartmentApprovers);
                        submitData.MainLeaderApprovers = BPMObjectManager.ManagerInstance().GetAdvanceholderDept(context.WorkflowInstanceId.ToString()).ToList();
                        MainLeaderApproverList.Set(context, submitData.MainLeaderApprovers);
                        // IsLump is text, not a flag: "包干科目" when GetIsLump returns true, else
                        // "非包干科目".
                        if (BPMObjectManager.ManagerInstance().GetIsLump(context.WorkflowInstanceId.ToString()))
                        {
                            IsLump.Set(context, "包干科目");
                        }
                        else
                        {
                            IsLump.Set(context, "非包干科目");
                        }



                    }
                }

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Used when the instance has jump entries but none for this template. If an earlier task
        /// of this template exists, its SuccessMsg becomes the SubmitOption and no bookmark is
        /// made. Otherwise a bookmark and a waiting task are created. Either way the form, approver
        /// and lump outputs are then loaded, and a resume may overwrite them later.
        /// </summary>
        private void SetJumpTaskWFTemplate(NativeActivityContext context)
        {
            var submitData = new SubmitData();
            var wFTemplateList = BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(context.WorkflowInstanceId.ToString()).ToList();
            // The newest matching task by StartDT wins. With earlier tasks of this template
            // started at 09:00 and 11:00, the 11:00 task supplies the option.
            var preTaskList = wFTemplateList.OrderByDescending(s => s.StartDT).FirstOrDefault(s => s.WFTaskTemplateID == TaskTmpID);
            if (preTaskList != null)
            {
                SubmitOption.Set(context, preTaskList.SuccessMsg);
            }
            else
            {
                var wFTaskTemplate = BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByIDs(TaskTmpID).ToList().FirstOrDefault();
                context.CreateBookmark(context.GetValue(BookMark), OnResumeBookmark);
                SetTask(context, wFTaskTemplate);
            }

            // TaskID is set to the workflow instance id on both branches, not to a task id.
            TaskID.Set(context, context.WorkflowInstanceId.ToString());
            submitData.BussinesForm = new List<FormTemplateItem>();
            submitData.BussinesForm = FormObjectManager.ManagerInstance().GetFormTemplateItemInWFByWFInstanceID(context.WorkflowInstanceId.ToString()).ToList();
            Form.Set(context, submitData.BussinesForm);

            submitData.MainDepartmentApprovers = BPMObjectManager.ManagerInstance().GetMainDepartmentDuty(context.WorkflowInstanceId.ToString(), true).ToList();
            MainDepartmentApproverList.Set(context, submitData.MainDepartmentApprovers);
            submitData.MainLeaderApprovers = BPMObjectManager.ManagerInstance().GetAdvanceholderDept(context.WorkflowInstanceId.ToString()).ToList();
            MainLeaderApproverList.Set(context, submitData.MainLeaderApprovers);
            if (BPMObjectManager.ManagerInstance().GetIsLump(context.WorkflowInstanceId.ToString()))
            {
                IsLump.Set(context, "包干科目");
            }
            else
            {
                IsLump.Set(context, "非包干科目");
            }

        }
        #endregion
        #region Function
        /// <summary>
        /// Assigns a VB expression to each of these arguments that is still null, binding it to a
        /// workflow variable of the given name. This has to happen before base.CacheMetadata so the
        /// bound arguments are registered with the runtime. The enclosing workflow must declare
        /// variables with these names in scope.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            if (SubmitOption == null)
            {
                var submitOption = new VisualBasicReference<string>()
                {
                    ExpressionText = "SubmitOption"
                };
                SubmitOption = submitOption;
            }
            if (Form == null)
            {
                var formVariable = new VisualBasicReference<List<FormTemplateItem>>()
                {
                    ExpressionText = "Form"
                };
                Form = formVariable;
            }
            if (MainDepartmentApproverList == null)
            {
                // The variable names differ from the property names: MainDepartmentApproverList
                // binds to "MainDepartmentPermission" and MainLeaderApproverList to
                // "MainLeaderPermission".
                var mainDeptPermission = new VisualBasicReference<List<Approver>>()
                {
                    ExpressionText = "MainDepartmentPermission"
                };
                MainDepartmentApproverList = mainDeptPermission;
            }
            if (MainLeaderApproverList == null)
            {
                var mainLeaderPermission = new VisualBasicReference<List<Approver>>()
                {
                    ExpressionText = "MainLeaderPermission"
                };
                MainLeaderApproverList = mainLeaderPermission;
            }
            if (OtherPermissionList == null)
            {
                var otherPermission = new VisualBasicReference<List<WFStatus>>()
                {
                    ExpressionText = "OtherPermission"
                };
                OtherPermissionList = otherPermission;
            }
            // TaskID gets a writable reference and ParentWFTaskID a read-only value over the same
            // ParentWFtaskInstanceID variable, so one node's task id becomes the next node's
            // parent id.
            if (TaskID == null)
            {
                var oTaskID = new VisualBasicReference<string>()
                {
                    ExpressionText = "ParentWFtaskInstanceID"
                };
                TaskID = oTaskID;
            }
            if (ParentWFTaskID == null)
            {
                var taskID = new VisualBasicValue<string>()
                {
                    ExpressionText = "ParentWFtaskInstanceID"
                };
                ParentWFTaskID = taskID;
            }

            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            try
            {
                // Every bookmark name gets TaskTmpID appended so nodes sharing a BookMark input
                // still get distinct names. An empty input "" with template "T1" becomes a new
                // GUID + "T1"; input "abc" becomes "abcT1".
                if (string.IsNullOrEmpty(context.GetValue(BookMark)))
                {
                    // The adjusted name is written into this execution's argument value, where
                    // SetTask, SetJumpTaskWFTemplate and TaskCancel read it later.
                    context.SetValue<string>(BookMark, Guid.NewGuid().ToString() + TaskTmpID);
                }
                else
                {
                    context.SetValue<string>(BookMark, context.GetValue(BookMark) + TaskTmpID);
                }
                // A template must exist for TaskTmpID; a null result fails on its first use below
                // and the exception is rethrown.
                var taskTemplate = BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByIDs(TaskTmpID).ToList().FirstOrDefault();
                // Without a parent id the list stays empty, so the CompAndSelect count in the last
                // branch is 0.
                var parentTaskList = new List<WFTaskInstance>();//复制任务的父级任务仅对复制任务有效，先判断
                if (!string.IsNullOrEmpty(context.GetValue(ParentWFTaskID)))
                {
                    parentTaskList = BPMObjectManager.ManagerInstance().GetWFTasksById(context.GetValue(ParentWFTaskID)).ToList();
                }

                // While the engine is in listening mode, every template type except NOJump passes
                // automatically with no bookmark.
                if (WorkflowEngineManager.isListening && taskTemplate.WFTaskTemplateType != EnumWFTaskInstanceType.NOJump)
                {
                    SetTaskComplete(context);
                }
                else
                {
                    // The same-person check runs for the start node of any type, and for other
                    // nodes unless the type is EnterpriseHeadquarters or LoanDept. Its result is
                    // used only when the instance has no jump entries.
                    var isJumpSelfChk = false;
                    if (!string.IsNullOrEmpty(context.GetValue(WorkFolwID)) && TaskTmpID == context.GetValue(WorkFolwID))//判断启动是当前节点
                    {
                        isJumpSelfChk = BPMObjectManager.ManagerInstance().JumpPersonCHK(TaskTmpID, context.WorkflowInstanceId.ToString(), context.GetValue(Department), context.GetValue(Duty), context.GetValue(Person));
                    }
                    else if (taskTemplate.WFTaskTemplateType != EnumWFTaskInstanceType.EnterpriseHeadquarters && taskTemplate.WFTaskTemplateType != EnumWFTaskInstanceType.LoanDept)
                    {
                        isJumpSelfChk = BPMObjectManager.ManagerInstance().JumpPersonCHK(TaskTmpID, context.WorkflowInstanceId.ToString(), context.GetValue(Department), context.GetValue(Duty), context.GetValue(Person));
                    }

                    // When this list is non-empty it alone decides the node, and every later
                    // else-if branch is skipped.
                    var isJump = BPMObjectManager.ManagerInstance().GetJumpTaskWFTemplate(context.WorkflowInstanceId.ToString()).ToList();//跳转节点判断
                    string jumpDutyId = "";
                    if (isJump.Count() > 0)
                    {
                        // Exactly one entry for this template is needed. With two or more entries
                        // neither this block nor the zero-entry block runs, so no bookmark is made
                        // and the node completes at once.
                        if (isJump.FindAll(s => s.WFTaskTemplateID == TaskTmpID).Count == 1)//跳转节点处理
                        {
                            // A task is created only when ActivityCommon.IsCreateTask returns true
                            // for this instance, template, department and duty.
                            if (ActivityCommon.IsCreateTask(context.WorkflowInstanceId.ToString(), TaskTmpID, context.GetValue(Department), context.GetValue(Duty)))
                            {
                                // EnterpriseHeadquarters gets a task only when the Duty argument
                                // equals the template duty and this is the start node. LoanDept
                                // gets one only when Duty is "-1". Otherwise no bookmark is made
                                // and the node completes.
                                if (taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.EnterpriseHeadquarters || taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.LoanDept)
                                {
                                    jumpDutyId = context.GetValue(Duty);
                                    if (jumpDutyId == taskTemplate.DutyID && taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.EnterpriseHeadquarters && TaskTmpID == context.GetValue(WorkFolwID))//判断当前节点
                                    {
                                        context.CreateBookmark(context.GetValue(BookMark), OnResumeBookmark);
                                        SetTask(context, taskTemplate);
                                    }
                                    else if (jumpDutyId == "-1" && taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.LoanDept)
                                    {
                                        context.CreateBookmark(context.GetValue(BookMark), OnResumeBookmark);
                                        SetTask(context, taskTemplate);
                                    }
                                }
                                else
                                {
                                    context.CreateBookmark(context.GetValue(BookMark), OnResumeBookmark);
                                    SetTask(context, taskTemplate);
                                }


                            }
                        }
                        // No entry for this template while others exist: the earlier result is
                        // reused or a task is created in SetJumpTaskWFTemplate.
                        if (isJump.FindAll(s => s.WFTaskTemplateID == TaskTmpID).Count == 0)
                        {
                            SetJumpTaskWFTemplate(context);
                        }
                    }
                    else if (isJumpSelfChk && WorkflowEngineManager.isRun)
                    {
                        SetTaskComplete(context);
                    }
                    else if (taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.EnterpriseHeadquarters || taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.LoanDept)
                    {
                        jumpDutyId = context.GetValue(Duty);
                        if (jumpDutyId == taskTemplate.DutyID && taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.EnterpriseHeadquarters && TaskTmpID == context.GetValue(WorkFolwID))//判断当前节点
                        {
                            context.CreateBookmark(context.GetValue(BookMark), OnResumeBookmark);
                            SetTask(context, taskTemplate);
                        }
                        else if (jumpDutyId == "-1" && taskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.LoanDept)
                        {
                            context.CreateBookmark(context.GetValue(BookMark), OnResumeBookmark);
                            SetTask(context, taskTemplate);
                        }
                    }
                    //不能执行竞争节点
                    else if (parentTaskList.Count(s => s.WFTaskInstanceType == EnumWFTaskInstanceType.CompAndSelect) <= 0 || taskTemplate.IsDynamicSign)
                    {
                        context.CreateBookmark(context.GetValue(BookMark), OnResumeBookmark);
                        SetTask(context, taskTemplate);

                    }
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original exception and its stack, unlike the helpers,
                // which wrap only the message.
                throw;
            }
        }
        #endregion

        #region 实例化界面
        /// <summary>
        /// Called by the designer when a node is dropped from the toolbox. Each node gets a fresh
        /// GUID as TaskTmpID and a numbered default name; the third drop in a process is named
        /// "业务节点3". The time limit defaults to 0 "天".
        /// </summary>
        public Activity Create(System.Windows.DependencyObject target)
        {
            count++;
            return new AdvanceholderBookMarkActivity()
            {
                TaskTmpName = "业务节点" + count.ToString(),
                TaskTmpID = Guid.NewGuid().ToString(),
                TimeLimit = 0,
                TimeLimitUnit = "天"

            };
        }
        #endregion

    }
}
