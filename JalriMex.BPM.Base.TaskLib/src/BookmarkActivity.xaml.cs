/*
 * Runs one approval step of a BPM workflow as a bookmark-based activity. Execute builds a bookmark
 * name, loads the step's task template and chooses among three paths. It can complete the step at
 * once as an automatic approval (SetTaskComplete). It can reuse or create a task through
 * SetJumpTaskWFTemplate. Or it can create a bookmark plus a waiting task record (SetTask) so that
 * the workflow idles until a SubmitData payload resumes it. OnResumeBookmark copies that payload
 * into the out arguments, may open extra add-signature bookmarks, and then marks the submitted
 * task complete in TaskCompleted. Cancel marks the waiting task cancelled, and Create supplies new
 * instances to the designer toolbox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalriMex.BPMObject;
using System.Threading.Tasks;
using System.Activities;
using System.Activities.XamlIntegration;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Xaml;
using System.Activities.Presentation;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.View;
using System.Activities.Presentation.Toolbox;
using Microsoft.VisualBasic.Activities;
using JalriMex.BPM.Engine;
using JalriMex.BPM.ObjectManager;
using JalriMex.AuthorizationManager;
using JalriMex.AuthorizationObject;

using JalriMex.ApplicationServices;
using JalriMex.FormObject;

namespace JalriMex.BPM.Base.TaskLib
{
    /// <summary>
    /// ApproveActivity is the designer for this activity, and IActivityTemplateFactory makes the
    /// toolbox call Create rather than the default constructor when the activity is dropped.
    /// </summary>
    [Designer(typeof(ApproveActivity))]
    public class BookmarkActivity : NativeActivity, IActivityTemplateFactory
    {

        /// <summary>
        /// 任务模板编号
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string TaskTmpID { get; set; }

       /// <summary>
       /// 自动转存运行环境
       /// </summary>
        protected override bool CanInduceIdle { get { return true; } }

        /// <summary>
        /// 流程模板编号
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string WFTmpID { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string Description { get; set; }

        /// <summary>
        /// 任务模板编码
        /// </summary>
        [Description("..")]
        [DisplayName("任务模板编码")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string TaskTmpCode { get; set; }

        /// <summary>
        /// 节点扩展
        /// </summary>
        [Description("..")]
        [DisplayName("扩展")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string Expand { get; set; }

        /// <summary>
        /// 任务模板名称
        /// </summary>
        [Description("..")]
        [DisplayName("任务模板名称")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string TaskTmpName
        {
            // TaskTmpName is only a view of the activity's DisplayName, so renaming the node in
            // the designer changes the code and name that SetTask and SetTaskComplete write into
            // task records.
            get { return this.DisplayName; }
            set { this.DisplayName = value; }
        }

        /// <summary>
        /// Tag
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string Tag { get; set; }

        /// <summary>
        /// 时限单位
        /// 1.月
        /// 2.天
        /// 3.时
        /// 4.分
        /// 5.秒
        /// </summary>
        [Description("..")]
        [DisplayName("时限单位")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string TimeLimitUnit { get; set; }

        /// <summary>
        /// 时限大小
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public int TimeLimit { get; set; }

        /// <summary>
        /// 超时处理
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string OverTimeOperate { get; set; }

        /// <summary>
        /// 承办人
        /// </summary>
        [Description("..")]
        [DisplayName("人员")]
        [Category("03 上下文权限")]
        [Browsable(false)]
        public InArgument<string> Person { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        [Description("..")]
        [DisplayName("部门")]
        [Category("03 上下文权限")]
        [Browsable(false)]
        public InArgument<string> Department { get; set; }

        /// <summary>
        /// 职责
        /// </summary>
        [Description("..")]
        [DisplayName("职责")]
        [Category("03 上下文权限")]
        [Browsable(false)]
        public InArgument<string> Duty { get; set; }

        /// <summary>
        /// 任务类型
        /// </summary>
        [Description("..")]
        [DisplayName("任务类型")]
        [Category("03 上下文权限")]
        [Browsable(false)]
        public InArgument<JalriMex.BPMObject.EnumWFTaskInstanceType> TaskType { get; set; }

        /// <summary>
        /// 是否跳过本人
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string IsJumpSelf { get; set; }

        /// <summary>
        /// 时限单位的内容
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string timelimitUnitNode { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string TaskTmpStatus { get; set; }

        /// <summary>
        /// 是否有效
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public bool IsValid { get; set; }

        /// <summary>
        /// 新建节点计数
        /// </summary>
        public static int count = 0;


        #region 传入、传出参数。


        /// <summary>
        /// 触发标记
        /// </summary>
        [Description("..")]
        [DisplayName("触发标记")]
        [Browsable(false)]
        [Category("01 传入绑定")]
        public InArgument<string> BookMark { get; set; }

        /// <summary>
        /// 工作流编号
        /// </summary>
        [Description("..")]
        [DisplayName("流程编号")]
        [Browsable(false)]
        [Category("01 传入绑定")]
        public InArgument<string> WorkFolwID { get; set; }

        /// <summary>
        /// 前一任务编号
        /// </summary>
        [Description("..")]
        [DisplayName("父级任务编号")]
        [Browsable(false)]
        [Category("01 传入绑定")]
        public InArgument<string> ParentWFTaskID { get; set; }


       
        #region 传出参数
        /// <summary>
        /// 流程相关表单
        /// </summary>
        [Description("..")]
        [DisplayName("表单")]
        [Category("02 传出绑定")]
        [Browsable(false)]
        public OutArgument<List<FormTemplateItem>> Form { get; set; }

        /// <summary>
        /// 主责审批权限
        /// </summary>
        [Description("..")]
        [DisplayName("主责审批权限")]
        [Category("02 传出绑定")]
        [Browsable(false)]
        public OutArgument<List<Approver>> MainDepartmentApproverList { get; set; }

        /// <summary>
        /// 是否包干
        /// </summary>
        [Description("..")]
        [DisplayName("是否包干")]
        [Category("02 传出绑定")]
        [Browsable(false)]
        public OutArgument<string> IsLump { get; set; }

        /// <summary>
        /// 其他权限列表
        /// </summary>
        [Description("..")]
        [DisplayName("其他权限列表")]
        [Category("02 传出绑定")]
        [Browsable(false)]
        public OutArgument<List<WFStatus>> OtherPermissionList { get; set; }

        /// <summary>
        /// 当前任务编号
        /// </summary>
        [Description("..")]
        [DisplayName("任务编号")]
        [Category("02 传出绑定")]
        [Browsable(false)]
        public OutArgument<string> TaskID { get; set; }


        /// <summary>
        /// 前一任务编号
        /// </summary>
        [Description("..")]
        [DisplayName("前一任务编号")]
        [Category("02 传出绑定")]
        [Browsable(false)]
        public OutArgument<string> PreTaskID { get; set; }

        /// <summary>
        /// 提交部门
        /// </summary>
        [Description("..")]
        [DisplayName("提交部门")]
        [Category("02 传出绑定")]
        [Browsable(false)]
        public OutArgument<string> SubmitDepartment { get; set; }

        /// <summary>
        /// 提交人员
        /// </summary>
        [Description("..")]
        [DisplayName("提交人员")]
        [Category("02 传出绑定")]
        [Browsable(false)]
        public OutArgument<string> SubmitPerson { get; set; }

        /// <summary>
        /// 提交选项
        /// </summary>
        [Description("..")]
        [DisplayName("提交选项")]
        [Category("02 传出绑定")]
        [Browsable(false)]
        public OutArgument<string> SubmitOption { get; set; }

        /// <summary>
        /// 提交职能
        /// </summary>
        [Description("..")]
        [DisplayName("提交职能")]
        [Category("02 传出绑定")]
        [Browsable(false)]
        public OutArgument<string> SubmitDuty { get; set; }

        /// <summary>
        /// 下一节点部门
        /// </summary>
        [Description("..")]
        [DisplayName("下一节点部门")]
        [Category("02 传出绑定")]
        [Browsable(false)]
        public OutArgument<string> NextDepartment { get; set; }

        /// <summary>
        /// 下一节点人员
        /// </summary>
        [Description("..")]
        [DisplayName("下一节点人员")]
        [Category("02 传出绑定")]
        [Browsable(false)]
        public OutArgument<string> NextPerson { get; set; }

        /// <summary>
        /// 下一节点职能
        /// </summary>
        [Description("..")]
        [DisplayName("下一节点职能")]
        [Category("02 传出绑定")]
        [Browsable(false)]
        public OutArgument<string> NextDuty { get; set; }
        #endregion
        #endregion

        #region 审批事件流程
        /// <summary>
        /// 审批完成
        /// </summary>
        /// <param name="context"></param>
        /// <param name="bookmark"></param>
        /// <param name="obj"></param>
        // 当OnResumeBookmark返回时，上一个任务已完成。因此，可以在此处开始下一个任务。
        void OnResumeBookmark(NativeActivityContext context, Bookmark bookmark, object obj)
        {
            // Every failure below is caught and rethrown as a plain Exception carrying only the
            // original message text.
            try
            {
                // The resume payload must be a SubmitData; for any other object, or null, nothing
                // below runs, no out argument is set and TaskCompleted is not called.
                SubmitData submitData = obj as SubmitData;

                if (submitData != null)
                {

                    //传参
                    if (submitData.SubmitOption != null)
                    {
                        // SubmitOption is written only when an option was submitted; otherwise the
                        // out argument keeps whatever its bound variable already held.
                        SubmitOption.Set(context, submitData.SubmitOption.WFTaskOptionValue);
                    }
                    if (submitData.SubmitStatus != null)
                    {
                        SubmitDepartment.Set(context, submitData.SubmitStatus.OrgID);
                        SubmitPerson.Set(context, submitData.SubmitStatus.UserID);
                        SubmitDuty.Set(context, submitData.SubmitStatus.DutyID);
                        // PreTaskID receives this activity's ParentWFTaskID input rather than
                        // anything taken from the payload, so the next step sees the parent as its
                        // predecessor.
                        PreTaskID.Set(context, context.GetValue<string>(ParentWFTaskID));
                        // TaskID is replaced by the ID of the task that was actually submitted,
                        // which TaskCompleted then loads and closes.
                        TaskID.Set(context, submitData.SubmitStatus.TaskInstanceID);
                    }
                    
                    // Both values are copied even when null, so a payload without approvers clears
                    // the bound variable.
                    MainDepartmentApproverList.Set(context, submitData.MainDepartmentApprovers);
                    IsLump.Set(context, submitData.IsLump);
                    // The form list is written only when it has at least one item, so an empty or
                    // missing list keeps the forms already in the workflow variable.
                    if (submitData.BussinesForm != null && submitData.BussinesForm.Count > 0)
                    {
                        Form.Set(context, submitData.BussinesForm);
                    }

                    //如果是加签处理,记录加签当前用户
                    if (submitData.NextStatus != null)
                    {
                        // NextStatus names the user who will act next, for example the added
                        // signer; its org, user and duty go to the three Next* outputs.
                        NextDepartment.Set(context, submitData.NextStatus.OrgID);
                        NextPerson.Set(context, submitData.NextStatus.UserID);
                        NextDuty.Set(context, submitData.NextStatus.DutyID);
                    }

                    if (submitData.OtherStatusList != null && submitData.OtherStatusList.Count > 0)
                    {
                        // The whole OtherStatusList is published, but extra bookmarks are only
                        // opened below when the option is AddSignature with the Next signer
                        // option.
                        OtherPermissionList.Set(context, submitData.OtherStatusList);
                        if (submitData.OptionType == EnumOptionType.AddSignature && submitData.SignerOption == EnumSignerOption.Next)
                        {
                            foreach (JalriMex.BPMObject.WFStatus wfStatus in submitData.OtherStatusList)
                            {
                                // Each listed org, duty and user combination is checked for at
                                // least one approver, and combinations with none get no bookmark
                                // and no task.
                                IEnumerable<CYUser> ApproverList = JalriMex.BPM.ObjectManager.BPMObjectManager.ManagerInstance().GetApprover(wfStatus.OrgID, wfStatus.DutyID, wfStatus.UserID);
                                if (ApproverList.Count() > 0)
                                {
                                    // The bookmark name is OrgID + DutyID + UserID, and the same
                                    // string is stored in the task record below, so resuming that
                                    // record's bookmark re-enters this callback. While any such
                                    // bookmark is open the activity stays idle and does not
                                    // complete.
                                    context.CreateBookmark(wfStatus.OrgID + wfStatus.DutyID + wfStatus.UserID, new BookmarkCallback(OnResumeBookmark));

                                    // The bookmark is created whether or not the engine is
                                    // running, but the matching task record is only persisted
                                    // while WorkflowEngineManager.isRun is set.
                                    if (WorkflowEngineManager.isRun)
                                    {
                                        List<WFTaskInstance> TaskList1 = new List<WFTaskInstance>();

                                        WFTaskInstance TaskInstance1 = new WFTaskInstance();
                                        TaskInstance1.StartDT = System.DateTime.Now;
                                        TaskInstance1.BookMark = wfStatus.OrgID + wfStatus.DutyID + wfStatus.UserID;
                                        // The add-signature task hangs off the same parent task as
                                        // this activity, not off the task that was just submitted.
                                        TaskInstance1.PWFTaskInstanceID = context.GetValue<string>(ParentWFTaskID);
                                        TaskInstance1.WFTaskInstanceID = System.Guid.NewGuid().ToString();
                                        TaskInstance1.Description = "";
                                        TaskInstance1.SuccessMsg = "";
                                        TaskInstance1.WFTaskInstanceCode = "加签审批";
                                        TaskInstance1.WFInstanceID = context.WorkflowInstanceId.ToString();
                                        TaskInstance1.WFTaskInstanceName = "加签审批";
                                        TaskInstance1.WFTaskInstanceType = EnumWFTaskInstanceType.AddSigner;
                                        TaskInstance1.ApprovalOpinion = "";
                                        TaskInstance1.WFTaskTemplateID = this.TaskTmpID;
                                        // The new record starts as waiting with type AddSigner and
                                        // the fixed add-signature code and name.
                                        TaskInstance1.WFTaskInstanceStatus = EnumWFStatus.等待;
                                        TaskInstance1.OrgID = wfStatus.OrgID;
                                        TaskInstance1.DutyID = wfStatus.DutyID;
                                        TaskInstance1.UserID = wfStatus.UserID;
                                        TaskList1.Add(TaskInstance1);

                                        // Each add-signature task is saved on its own with the
                                        // flag true, one AddTasks call per approver combination.
                                        BPMObjectManager.ManagerInstance().AddTasks(TaskList1, true);
                                        // Sending runs on a thread-pool task that is not awaited,
                                        // so the loop goes on to the next status without waiting
                                        // for the message.
                                        Task.Factory.StartNew(() => { return IOAService.SendMsg(TaskInstance1); });
                                    }
                                }
                            }
                            // In this branch TaskCompleted runs here and the method returns, so the
                            // submitted task is updated once.
                            TaskCompleted(context, submitData);
                            // Returning here keeps the shared TaskCompleted call below from
                            // running a second time for the same submission.
                            return;
                        }
                    }
                    // This is the path for every ordinary submission and for add-signature
                    // submissions without the Next option; the activity then completes unless an
                    // earlier resume left bookmarks open.
                    TaskCompleted(context, submitData);
                }
            }
            catch (Exception ex)
            {

                // Rethrowing as a new Exception keeps only the message; the original exception
                // type and stack trace do not travel with it.
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// 审批完成更新任务
        /// </summary>
        private void TaskCompleted(NativeActivityContext context, SubmitData submitData)
        {
            // Wrapped like the callback, so any failure is rethrown as a plain Exception with only
            // the message.
            try
            {
                // When the engine is not running the submitted task is left untouched, while the
                // out arguments set in OnResumeBookmark stay as they are.
                if (WorkflowEngineManager.isRun)
                {
                    WFTaskInstance TaskInstance = new WFTaskInstance();
                    // The stored record for the submitted task is loaded, replacing the empty
                    // instance created on the line before, and its fields are then overwritten.
                    // SubmitStatus and SubmitOption are read without checks here, so both must be
                    // present in the payload when the engine runs.
                    TaskInstance = BPMObjectManager.ManagerInstance().GetWFTasksById(submitData.SubmitStatus.TaskInstanceID).FirstOrDefault();
                    TaskInstance.WFTaskInstanceID = submitData.SubmitStatus.TaskInstanceID;
                    TaskInstance.WFInstanceID = context.WorkflowInstanceId.ToString();
                    // EndDT is stamped with the local time of the resume, and the status moves
                    // from waiting to completed.
                    TaskInstance.EndDT = System.DateTime.Now;
                    TaskInstance.OperatorID = submitData.SubmitStatus.UserID;
                    TaskInstance.Operator = submitData.SubmitStatus.EmployeeName;
                    TaskInstance.WFTaskInstanceStatus = EnumWFStatus.完成;
                    TaskInstance.IsSendOAMsg = submitData.IsSendOAMsg;
                    TaskInstance.IsSendSMS = submitData.IsSendSMS;
                    // SuccessMsg holds the chosen option value, the same value OnResumeBookmark
                    // wrote to the SubmitOption output.
                    TaskInstance.SuccessMsg = submitData.SubmitOption.WFTaskOptionValue;
                    TaskInstance.ApprovalOpinion = submitData.ApprovalOpinion;

                    List<JalriMex.BPMObject.WFTaskInstance> list = new List<WFTaskInstance>();

                    #region OA回传处理
                    // When OA integration is on and the step's template has a Tag, the workflow
                    // starter is looked up with empty org and duty filters. The result is reported
                    // only if the first user returned has both an OA URL and a user code. The
                    // call's result is stored in Description behind an "OA" prefix.
                    if (AuthorizationManager.AuthorizationManager.ManagerInstance().IsOAIntegrated())
                    {
                        WFTaskTemplate wfTaskTemplate = BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByIDs(TaskInstance.WFTaskTemplateID).FirstOrDefault();

                        if (!string.IsNullOrEmpty(wfTaskTemplate.Tag))
                        {
                            IEnumerable<WFInstance> WFInstanceList = BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(context.WorkflowInstanceId.ToString());
                            WFInstance wfInstance = WFInstanceList.FirstOrDefault();

                            List<CYUser> cyUserList = BPMObjectManager.ManagerInstance().GetApprover("", "", wfInstance.StartUserID).ToList();

                            if (cyUserList.Count > 0 && !string.IsNullOrEmpty(cyUserList[0].OAUrl) && !string.IsNullOrEmpty(cyUserList[0].UserCode))
                            {
                                TaskInstance.Description = "OA" + IOAService.SendResultMsg(cyUserList, TaskInstance.WFTaskInstanceID, wfTaskTemplate.Tag).ToString();
                            }
                        }
                    }
                    #endregion

                    #region IM回传处理
                    // The IM branch repeats the same lookup and needs only one user. Because it
                    // also assigns Description, with both integrations on the "IM" result replaces
                    // the "OA" one.
                    if (AuthorizationManager.AuthorizationManager.ManagerInstance().IsIMIntegrated())
                    {
                        WFTaskTemplate wfTaskTemplate = BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByIDs(TaskInstance.WFTaskTemplateID).FirstOrDefault();

                        if (!string.IsNullOrEmpty(wfTaskTemplate.Tag))
                        {
                            IEnumerable<WFInstance> WFInstanceList = BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(context.WorkflowInstanceId.ToString());
                            WFInstance wfInstance = WFInstanceList.FirstOrDefault();

                            List<CYUser> cyUserList = BPMObjectManager.ManagerInstance().GetApprover("", "", wfInstance.StartUserID).ToList();

                            if (cyUserList.Count > 0)
                            {
                                TaskInstance.Description = "IM" + IMService.SendIMResultMsg(cyUserList, TaskInstance.WFTaskInstanceID, wfTaskTemplate.Tag).ToString();
                            }
                        }
                    }
                    #endregion

                    // The completed record is saved in a single UpdateWFTasks call after all
                    // fields and integration results are set.
                    list.Add(TaskInstance);
                    BPMObjectManager.ManagerInstance().UpdateWFTasks(list);
                }
            }
            catch (Exception ex)
            {

                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// 审批任务取消
        /// </summary>
        private void TaskCancel(NativeActivityContext context)
        {
            // Failures are rethrown as a plain Exception that carries only the message.
            try
            {
                // Nothing is written unless the engine is running; Cancel checks the same flag
                // before calling this method.
                if (WorkflowEngineManager.isRun)
                {
                    WFTaskInstance TaskInstance = new WFTaskInstance();
                    List<JalriMex.BPMObject.WFTaskInstance> list = new List<WFTaskInstance>();
                    // The cancel record carries only an ID and status. The ID is that of the
                    // waiting task stored under this activity's bookmark, else the TaskID argument.
                    WFTaskInstance waitingTask = ActivityCommon.GetWaitingTask(context.WorkflowInstanceId.ToString(), context.GetValue<string>(BookMark));
                    TaskInstance.WFTaskInstanceID = waitingTask != null ? waitingTask.WFTaskInstanceID : context.GetValue<string>(TaskID);
                    TaskInstance.WFTaskInstanceStatus = EnumWFStatus.取消;
                    list.Add(TaskInstance);
                    // The one-item list holds only the ID and the cancelled status, and that is
                    // all this method passes to UpdateWFTasks.
                    BPMObjectManager.ManagerInstance().UpdateWFTasks(list);
                }
            }
            catch (Exception ex)
            {

                throw new System.Exception(ex.Message);
            }

        }


        /// <summary>
        /// 取消操作
        /// </summary>
        /// <param name="context"></param>
        protected override void Cancel(NativeActivityContext context)
        {
            // The task is cancelled only while the engine is running; base.Cancel always runs,
            // so the activity is marked cancelled either way.
            if (WorkflowEngineManager.isRun)
            {
                //任务取消
                this.TaskCancel(context);
            }
            // Calling base.Cancel marks the activity instance as cancelled; the bookmark that was
            // waiting for a submission is not resumed after this.
            base.Cancel(context);
        }
        #endregion

        #region 设置相应的
        /// <summary>
        /// 计划任务对象
        /// </summary>
        /// <param name="context"></param>
        private void SetTask(NativeActivityContext context)
        {
            // Any failure is rethrown as a plain Exception with only the message, which also
            // aborts Execute.
            try
            {
                // When the engine is not running no record is created, though the bookmark created
                // by the caller still exists and the activity still idles.
                if (WorkflowEngineManager.isRun)
                {
                    List<WFTaskInstance> TaskList1 = new List<WFTaskInstance>();
                    WFTaskInstance TaskInstance1 = new WFTaskInstance();
                    TaskInstance1.StartDT = System.DateTime.Now;
                    // BookMark already holds the name Execute built, the one just passed to
                    // CreateBookmark, so resuming with this record's bookmark reaches
                    // OnResumeBookmark.
                    TaskInstance1.BookMark = context.GetValue<string>(BookMark);
                    // PreTaskID is an out argument; reading it returns the current value of the
                    // variable it is bound to, which is what links this task to its predecessor.
                    TaskInstance1.PreWFTaskInstanceID = context.GetValue<string>(PreTaskID);
                    // Each waiting task gets a fresh GUID as its ID, and that ID is published
                    // through TaskID further down.
                    TaskInstance1.WFTaskInstanceID = System.Guid.NewGuid().ToString();
                    TaskInstance1.Description = "";
                    TaskInstance1.SuccessMsg = "";
                    // Code and name both come from TaskTmpName, which is the activity's
                    // DisplayName.
                    TaskInstance1.WFTaskInstanceCode = this.TaskTmpName;
                    TaskInstance1.WFInstanceID = context.WorkflowInstanceId.ToString();
                    TaskInstance1.WFTaskInstanceName = this.TaskTmpName;
                    TaskInstance1.WFTaskInstanceStatus = EnumWFStatus.等待;
                    TaskInstance1.WFTaskTemplateID = this.TaskTmpID;
                    // The assignee comes from the Duty, Department and Person inputs, not from the
                    // template, so the caller decides who receives the waiting task.
                    TaskInstance1.DutyID = context.GetValue<string>(Duty);
                    TaskInstance1.OrgID = context.GetValue<string>(Department);
                    TaskInstance1.UserID = context.GetValue<string>(Person);
                    TaskInstance1.PWFTaskInstanceID = context.GetValue<string>(ParentWFTaskID);
                    // A template must exist for TaskTmpID, because its WFTaskTemplateType is read
                    // straight away as the starting task type.
                    WFTaskTemplate wfTaskTemplate = BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByIDs(TaskTmpID).ToList().FirstOrDefault();
                    TaskInstance1.WFTaskInstanceType = wfTaskTemplate.WFTaskTemplateType;//正常审批类型
                    // The TaskType input then overrides the template's type.
                    EnumWFTaskInstanceType wFTaskInstanceType = context.GetValue(TaskType);
                    if (!string.IsNullOrEmpty(wFTaskInstanceType.ToString()))
                    {
                        TaskInstance1.WFTaskInstanceType = wFTaskInstanceType;
                    }

                    //传阅
                    if (context.GetValue(TaskType) == EnumWFTaskInstanceType.Circulate)
                    {
                        TaskInstance1.WFTaskInstanceType = EnumWFTaskInstanceType.Circulate;
                    }
                    //中间
                    if (context.GetValue(TaskType) == EnumWFTaskInstanceType.NOJump)
                    {
                        TaskInstance1.WFTaskInstanceType = EnumWFTaskInstanceType.NOJump;
                    }
                    //自动
                    if (context.GetValue(TaskType) == EnumWFTaskInstanceType.System)
                    {
                        TaskInstance1.WFTaskInstanceType = EnumWFTaskInstanceType.System;
                    }
                    //转办
                    if (context.GetValue(TaskType) == EnumWFTaskInstanceType.Agent)
                    {
                        TaskInstance1.WFTaskInstanceType = EnumWFTaskInstanceType.Agent;
                    }
                    //标准
                    if (context.GetValue(TaskType) == EnumWFTaskInstanceType.General)
                    {
                        TaskInstance1.WFTaskInstanceType = EnumWFTaskInstanceType.General;
                    }
                    //会签跳过
                    if (context.GetValue(TaskType) == EnumWFTaskInstanceType.CountersignJump)
                    {
                        TaskInstance1.WFTaskInstanceType = EnumWFTaskInstanceType.CountersignJump;
                    }
                    //会签结束
                    if (context.GetValue(TaskType) == EnumWFTaskInstanceType.CountersignEnd)
                    {
                        TaskInstance1.WFTaskInstanceType = EnumWFTaskInstanceType.CountersignEnd;
                    }


                    TaskInstance1.ApprovalOpinion = "";
                    // The waiting task is kept in TaskID, which TaskCancel reads.
                    TaskID.Set(context, TaskInstance1.WFTaskInstanceID);
                    TaskList1.Add(TaskInstance1);
                    // Circulate, CountersignEnd, CountersignJump and System tasks are added with
                    // the flag true; every other type is added with false.
                    if (TaskInstance1.WFTaskInstanceType == EnumWFTaskInstanceType.Circulate
                        || TaskInstance1.WFTaskInstanceType==EnumWFTaskInstanceType.CountersignEnd
                        || TaskInstance1.WFTaskInstanceType == EnumWFTaskInstanceType.CountersignJump
                        || TaskInstance1.WFTaskInstanceType == EnumWFTaskInstanceType.System) 
                    {
                        BPMObjectManager.ManagerInstance().AddTasks(TaskList1,true);
                    }
                    else
                    {
                        BPMObjectManager.ManagerInstance().AddTasks(TaskList1, false);
                    }
                    // This notification is sent synchronously and inside the try block, unlike the
                    // add-signature and auto-complete paths, which send on a background task.
                    IOAService.SendMsg(TaskInstance1);
                }
            }
            catch (Exception ex)
            {

                // Failures are rethrown as a plain Exception with only the message.
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// 跳过时计划任务对象
        /// </summary>
        /// <param name="context"></param>
        private void SetTaskComplete(NativeActivityContext context)
        {

            // Creates a task that is already completed and opens no bookmark, so after Execute
            // returns the activity finishes without waiting for anyone.
            try
            {
                // When the engine is not running, only the SubmitOption assignment after this
                // block takes effect.
                if (WorkflowEngineManager.isRun)
                {
                    List<WFTaskInstance> TaskList1 = new List<WFTaskInstance>();
                    WFTaskInstance TaskInstance1 = new WFTaskInstance();
                    TaskInstance1.StartDT = System.DateTime.Now;
                    TaskInstance1.BookMark = context.GetValue<string>(BookMark);
                    TaskInstance1.PreWFTaskInstanceID = context.GetValue<string>(PreTaskID);
                    TaskInstance1.WFTaskInstanceID = System.Guid.NewGuid().ToString();
                    // The record carries fixed auto-approval text in Description, SuccessMsg and
                    // ApprovalOpinion, and its status is completed from the start.
                    TaskInstance1.Description = "系统自动处理通过";
                    TaskInstance1.SuccessMsg = "同意";
                    TaskInstance1.WFTaskInstanceCode = this.TaskTmpName;
                    TaskInstance1.WFInstanceID = context.WorkflowInstanceId.ToString();
                    TaskInstance1.WFTaskInstanceName = this.TaskTmpName;
                    TaskInstance1.WFTaskInstanceStatus = EnumWFStatus.完成;
                    TaskInstance1.WFTaskTemplateID = this.TaskTmpID;
                    TaskInstance1.PWFTaskInstanceID = context.GetValue<string>(ParentWFTaskID);
                    // The template must exist, because its type and its DutyID, OrgID and UserID
                    // are read directly.
                    WFTaskTemplate wfTaskTemplate = BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByIDs(TaskTmpID).ToList().FirstOrDefault();
                    TaskInstance1.WFTaskInstanceType = wfTaskTemplate.WFTaskTemplateType;//正常审批类型
                    // As in SetTask, the TaskType input overrides the template's type. This list
                    // of checks has no countersign cases.
                    EnumWFTaskInstanceType wFTaskInstanceType = context.GetValue(TaskType);
                    if (!string.IsNullOrEmpty(wFTaskInstanceType.ToString()))
                    {
                        TaskInstance1.WFTaskInstanceType = wFTaskInstanceType;
                    }

                    //传阅
                    if (context.GetValue(TaskType) == EnumWFTaskInstanceType.Circulate)
                    {
                        TaskInstance1.WFTaskInstanceType = EnumWFTaskInstanceType.Circulate;
                    }
                    //中间
                    if (context.GetValue(TaskType) == EnumWFTaskInstanceType.NOJump)
                    {
                        TaskInstance1.WFTaskInstanceType = EnumWFTaskInstanceType.NOJump;
                    }
                    //自动
                    if (context.GetValue(TaskType) == EnumWFTaskInstanceType.System)
                    {
                        TaskInstance1.WFTaskInstanceType = EnumWFTaskInstanceType.System;
                    }
                    //转办
                    if (context.GetValue(TaskType) == EnumWFTaskInstanceType.Agent)
                    {
                        TaskInstance1.WFTaskInstanceType = EnumWFTaskInstanceType.Agent;
                    }
                    //标准
                    if (context.GetValue(TaskType) == EnumWFTaskInstanceType.General)
                    {
                        TaskInstance1.WFTaskInstanceType = EnumWFTaskInstanceType.General;
                    }

                    //会签结束任务处理
                    if (wfTaskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.CountersignEnd
                        || wfTaskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.Circulate
                        || wfTaskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.CountersignJump)//如果是会签结束执行处理人为人
                    {
                        TaskInstance1.DutyID = context.GetValue<string>(Duty);
                        TaskInstance1.OrgID = context.GetValue<string>(Department);
                        TaskInstance1.UserID = context.GetValue<string>(Person);
                    }
                    else
                    {
                        TaskInstance1.DutyID = wfTaskTemplate.DutyID;
                        TaskInstance1.OrgID = wfTaskTemplate.OrgID;
                        TaskInstance1.UserID = wfTaskTemplate.UserID;
                    }
                    // EndDT is set one minute after now; a task started at 10:00:00 is stored as
                    // ended at 10:01:00.
                    TaskInstance1.EndDT = System.DateTime.Now.AddMinutes(1);
                    TaskInstance1.ApprovalOpinion = "同意";
                    // TaskID is published before the duty check, so it carries the new ID even
                    // when the record below is not saved.
                    TaskID.Set(context, TaskInstance1.WFTaskInstanceID);
                    // The record is saved only when the template's DutyID equals the chosen one.
                    // In the template-assignee branch both values come from the template, so they
                    // always match. With a Circulate template of duty D1 and a Duty input of D2,
                    // nothing is saved, no notification is sent and no form data is set, though
                    // TaskID and SubmitOption are still written.
                    if (wfTaskTemplate.DutyID == TaskInstance1.DutyID)
                    {
                        TaskList1.Add(TaskInstance1);
                        BPMObjectManager.ManagerInstance().AddTasks(TaskList1,false);
                        // The notification runs on an unawaited thread-pool task, so Execute does
                        // not wait for it.
                        Task.Factory.StartNew(() => { return IOAService.SendMsg(TaskInstance1); });

                        //为主责、协责方法业务对
                        SubmitData submitdata = new SubmitData();
                        submitdata.BussinesForm = new List<FormTemplateItem>(); 
                        // The forms are loaded for the whole workflow instance; the empty list
                        // assigned just above is replaced at once.
                        submitdata.BussinesForm = FormObjectManager.ManagerInstance().GetFormTemplateItemInWFByWFInstanceID(context.WorkflowInstanceId.ToString()).ToList();
                        Form.Set(context, submitdata.BussinesForm);
                        // The main-department approvers are loaded for the workflow instance with
                        // the flag true, and the same call is made in SetJumpTaskWFTemplate.
                        submitdata.MainDepartmentApprovers = BPMObjectManager.ManagerInstance().GetMainDepartmentDuty(context.WorkflowInstanceId.ToString(),true).ToList();
                        MainDepartmentApproverList.Set(context, submitdata.MainDepartmentApprovers);
                        // IsLump is given one of two fixed text labels, chosen from GetIsLump for
                        // this workflow instance.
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

                // This line sits outside the isRun check, so the outgoing option is the approval
                // text even when no task record was written.
                SubmitOption.Set(context, "同意");
            }
            catch (Exception ex)
            {
                // Failures are rethrown as a plain Exception that carries only the message.
                throw new Exception(ex.Message);
            }


        }
        #endregion

        #region 获得结束节点前，任务版本权限对应节点
        /// <summary>
        /// 获得结束节点前，任务版本权限对应节点
        /// </summary>
        /// <param name="context"></param>
        private void SetJumpTaskWFTemplate(NativeActivityContext context)
        {
            // This method has no try block and no isRun check; the lookups below run in both
            // engine states, and only SetTask checks isRun.
            SubmitData submitdata = new SubmitData();
            List<WFTaskInstance> TaskInstances = BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(context.WorkflowInstanceId.ToString()).ToList();
            // Among this workflow's tasks, the one with the latest StartDT for this step's
            // template is picked.
            WFTaskInstance wfTaskInstanceMax = TaskInstances.OrderByDescending(s => s.StartDT).FirstOrDefault(s => s.WFTaskTemplateID == TaskTmpID);//空则用下面的处理
            if (wfTaskInstanceMax != null)
            {
                // When a task for this template was found, its SuccessMsg is reused as the
                // outgoing option, no bookmark is made and the activity completes when Execute
                // returns.
                SubmitOption.Set(context, wfTaskInstanceMax.SuccessMsg);
            }
            else
            {
                // When no task for this template was found, the step waits just as on the normal
                // path: a bookmark is created first, and then the waiting record is written under
                // that bookmark's name.
                context.CreateBookmark(context.GetValue<string>(BookMark), new BookmarkCallback(OnResumeBookmark));
                SetTask(context);
            }
            // This runs after SetTask, so TaskID ends up holding the workflow instance ID, not the
            // new task's ID. TaskCancel therefore relies on its lookup by bookmark first.
            TaskID.Set(context, context.WorkflowInstanceId.ToString());
            submitdata.BussinesForm = new List<FormTemplateItem>();
            // Forms, main-department approvers and the IsLump label are published in the same way
            // as in SetTaskComplete.
            submitdata.BussinesForm = FormObjectManager.ManagerInstance().GetFormTemplateItemInWFByWFInstanceID(context.WorkflowInstanceId.ToString()).ToList();
            Form.Set(context, submitdata.BussinesForm);
            submitdata.MainDepartmentApprovers = BPMObjectManager.ManagerInstance().GetMainDepartmentDuty(context.WorkflowInstanceId.ToString(), true).ToList();
            MainDepartmentApproverList.Set(context, submitdata.MainDepartmentApprovers);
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

        

        #region 主方法

        /// <summary>
        /// 任务创建前，模板数据预处理
        /// </summary>
        /// <param name="metadata"></param>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // A null out argument here means the designer left it unbound. Each one is bound by
            // name to a workflow variable: SubmitOption, Form, MainDepartmentPermission,
            // OtherPermission and ParentWFtaskInstanceID. A variable with that name must be in
            // scope for the expression to resolve.
            if (this.SubmitOption == null)
            {
                VisualBasicReference<string> objVisualExpress = new VisualBasicReference<string>();
                objVisualExpress.ExpressionText = "SubmitOption";
                SubmitOption = objVisualExpress;
            }

            if (this.Form == null)
            {
                VisualBasicReference<List<FormTemplateItem>> objVisualExpress = new VisualBasicReference<List<FormTemplateItem>>();
                objVisualExpress.ExpressionText = "Form";
                Form = objVisualExpress;
            }
            if (this.MainDepartmentApproverList == null)
            {
                VisualBasicReference<List<Approver>> objVisualExpress = new VisualBasicReference<List<Approver>>();
                objVisualExpress.ExpressionText = "MainDepartmentPermission";
                MainDepartmentApproverList = objVisualExpress;
            }
            if (this.OtherPermissionList == null)
            {
                VisualBasicReference<List<WFStatus>> objVisualExpress = new VisualBasicReference<List<WFStatus>>();
                objVisualExpress.ExpressionText = "OtherPermission";
                OtherPermissionList = objVisualExpress;
            }
            if (this.TaskID == null)
            {
                VisualBasicReference<string> objVisualExpress = new VisualBasicReference<string>();
                // TaskID defaults to the variable named ParentWFtaskInstanceID, so the task ID set
                // here is what that variable holds for later activities.
                objVisualExpress.ExpressionText = "ParentWFtaskInstanceID";
                TaskID = objVisualExpress;
            }

            // The defaults are assigned before base.CacheMetadata, whose property reflection
            // registers these arguments with the runtime.
            base.CacheMetadata(metadata);
        }

        /// <summary>
        /// 任务处理主方法
        /// </summary>
        /// <param name="context"></param>
        protected override void Execute(NativeActivityContext context)
        {
            // Errors are rethrown with a bare throw, so the original exception and its stack trace
            // are kept.
            try
            {
                //结合上下文对象，给触发器编号重新赋值，保证审批人任务不冲突
                if (string.IsNullOrEmpty(context.GetValue(BookMark)))
                {
                    context.SetValue(BookMark, System.Guid.NewGuid().ToString() + this.TaskTmpID);
                }
                else
                {
                    context.SetValue(BookMark, context.GetValue(BookMark) + this.TaskTmpID);
                }

                // The template must exist, because its type is read on the next line.
                WFTaskTemplate wfTaskTemplate = BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByIDs(this.TaskTmpID).ToList().FirstOrDefault();
                //任務未開啓且非中間類型任務直接跳過
                if (WorkflowEngineManager.isListening && wfTaskTemplate.WFTaskTemplateType != EnumWFTaskInstanceType.NOJump)
                {
                    SetTaskComplete(context);
                }
                else
                {
                    //获得结束任务前的任务清单
                    List<WFTaskTemplate> wftasktemplateList = BPMObjectManager.ManagerInstance().GetJumpTaskWFTemplate(context.WorkflowInstanceId.ToString()).ToList();
                    string CandidateDutyID = "";
                    //如果是结束节点，判断是否是结束节点前提交任务
                    if (wftasktemplateList.Count() > 0)
                    {

                        // With exactly one matching entry, IsCreateTask decides for this
                        // department and duty whether a task is made. If it is false, no bookmark
                        // is created and the activity completes without setting any output.
                        if (wftasktemplateList.FindAll(s => s.WFTaskTemplateID == TaskTmpID).Count() == 1)//有权限结束默认提交跳过
                        {
                            if (ActivityCommon.IsCreateTask(context.WorkflowInstanceId.ToString(), TaskTmpID, context.GetValue<string>(Department), context.GetValue<string>(Duty)))
                            {
                                // Countersign steps wait only in two cases. A CountersignJump step
                                // needs the Duty input to equal the template's DutyID, and a
                                // CountersignEnd step needs Duty to be "-1". In every other case
                                // the activity completes at once, with no task and no outputs.
                                if (wfTaskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.CountersignJump || wfTaskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.CountersignEnd)
                                {
                                    #region 以职责为库
                                    CandidateDutyID = context.GetValue<string>(Duty);
                                    if (CandidateDutyID == wfTaskTemplate.DutyID && wfTaskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.CountersignJump)//如果职能一致创建任务
                                    {
                                        context.CreateBookmark(context.GetValue<string>(BookMark), new BookmarkCallback(OnResumeBookmark));
                                        SetTask(context);
                                    }
                                    if (CandidateDutyID == "-1" && wfTaskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.CountersignEnd)//如果职能一致创建任务
                                    {
                                        context.CreateBookmark(context.GetValue<string>(BookMark), new BookmarkCallback(OnResumeBookmark));
                                        SetTask(context);
                                    }
                                    #endregion
                                }
                                else
                                {
                                    // For any other template type the activity always waits, with
                                    // a bookmark and a waiting task record.
                                    context.CreateBookmark(context.GetValue<string>(BookMark), new BookmarkCallback(OnResumeBookmark));
                                    SetTask(context);
                                }
                            }
                        }

                        // A step whose template is missing from the list goes to
                        // SetJumpTaskWFTemplate. When the template appears two or more times,
                        // neither branch runs and the activity completes with no outputs.
                        if (wftasktemplateList.FindAll(s => s.WFTaskTemplateID == TaskTmpID).Count() == 0)//无权限跳过
                        {
                            SetJumpTaskWFTemplate(context);//获得结束节点之前的任务模板处理对象               
                        }

                    }
                    else
                    {
                        //如果结束节点不可操作则默认跳过
                        if (BPMObjectManager.ManagerInstance().JumpPersonCHK(TaskTmpID, context.WorkflowInstanceId.ToString(), context.GetValue<string>(Department), context.GetValue<string>(Duty), context.GetValue<string>(Person)) && WorkflowEngineManager.isRun)
                        {
                            SetTaskComplete(context);
                        }
                        else
                        {
                            // Otherwise the same countersign duty rules and the same default wait
                            // apply as in the branch above.
                            if (wfTaskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.CountersignJump || wfTaskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.CountersignEnd)
                            {
                                #region 以职责为库
                                CandidateDutyID = context.GetValue<string>(Duty);
                                if (CandidateDutyID == wfTaskTemplate.DutyID && wfTaskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.CountersignJump)//如果职能一致创建任务
                                {
                                    context.CreateBookmark(context.GetValue<string>(BookMark), new BookmarkCallback(OnResumeBookmark));
                                    SetTask(context);
                                }
                                if (CandidateDutyID == "-1" && wfTaskTemplate.WFTaskTemplateType == EnumWFTaskInstanceType.CountersignEnd)//如果职能一致创建任务
                                {
                                    context.CreateBookmark(context.GetValue<string>(BookMark), new BookmarkCallback(OnResumeBookmark));
                                    SetTask(context);
                                }
                                #endregion
                            }
                            else
                            {
                                context.CreateBookmark(context.GetValue<string>(BookMark), new BookmarkCallback(OnResumeBookmark));
                                SetTask(context);
                            }
                        }

                    }
                }

            }
            catch (Exception)
            {

                // A bare throw keeps the original stack trace, unlike the helper methods, which
                // wrap the message in a new Exception.
                throw;
            }

        }


        #endregion

        #region 设计器资源

        /// <summary>
        /// 设计器里取图标方式
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public Activity Create(DependencyObject target)
        {
            // The static counter is shared by every instance and is not persisted, so node names
            // count up within one designer process and start again from 1 in a new one.
            count++;
            // Each dropped node gets a fresh GUID as TaskTmpID, which later serves as the key for
            // every template lookup. It also gets a numbered default name, a zero time limit and a
            // day unit.
            return new BookmarkActivity() { TaskTmpName = "业务节点" + count.ToString(), TaskTmpID = System.Guid.NewGuid().ToString(), TimeLimit = 0, TimeLimitUnit = "天" };
        }
        #endregion
    }
}
