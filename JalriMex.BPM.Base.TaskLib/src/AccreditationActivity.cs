/*
 * Defines a workflow step that stores a waiting approval task for a department, duty and person,
 * then suspends on a named bookmark until a host resumes it with a SubmitData payload. Execute
 * picks the path. The step can complete at once through SetTaskComplete, reuse an earlier result
 * through SetJumpTaskWFTemplate, or create the task with SetTask and wait. OnResumeBookmark copies
 * the submission into the out-arguments, may open extra add-signer bookmarks, and then closes the
 * stored task through TaskCompleted. Writes of task records and outgoing messages happen only
 * while WorkflowEngineManager.isRun is set, and messages are sent on background tasks that are
 * never awaited.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Activities;
using JalriMex.BPMObject;
using JalriMex.FormObject;
using JalriMex.BPM.ObjectManager;
using JalriMex.BPM.Engine;
using System.ComponentModel;
using System.Activities.Presentation;
using System.Windows;
using System.Activities.Presentation.Toolbox;
using System.Windows.Markup;
using JalriMex.ApplicationServices;
using System.Threading.Tasks;

namespace JalriMex.BPM.Base.TaskLib
{
    /// <summary>
    /// The Designer attribute attaches the custom designer. Through IActivityTemplateFactory,
    /// toolbox drops are built by Create rather than by the default constructor.
    /// </summary>
    [Designer(typeof(AccreditationActivityDesigner))]
    public class AccreditationActivity:NativeActivity,IActivityTemplateFactory
    {
        /// <summary>
        /// Appended to the bookmark name in Execute. It is stored as WFTaskTemplateID on the task
        /// records this activity creates, and matched against jump templates and earlier tasks of
        /// the same instance.
        /// </summary>
        [DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public string TaskTmpID { get; set; }

        /// <summary>
        /// Must be true because Execute and OnResumeBookmark create bookmarks, and the workflow
        /// runtime rejects bookmark creation from an activity that cannot go idle.
        /// </summary>
        protected override bool CanInduceIdle
        {
            get
            {
                return true;
            }
        }

        [DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public string WFTmpID { get; set; }

        [DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public string Description { get; set; }

        [DisplayName("任务模板编码"), DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public string TaskTmpCode { get; set; }

        [DisplayName("扩展"), DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public string Expand { get; set; }

        /// <summary>
        /// Holds no value of its own: it reads and writes DisplayName. The designer caption and the
        /// text stored as WFTaskInstanceCode and WFTaskInstanceName are therefore one value.
        /// </summary>
        [DisplayName("任务模板名称"), DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public string TaskTmpName {
            get{
                return this.DisplayName;
            }
            set {
                this.DisplayName = value;
            }
        }
        [DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public string Tag { get; set; }

        [DisplayName("时限单位"), DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public string TimeLimitUnit { get; set; }

        [DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public int TimeLimit { get; set; }

        [DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public string OverTimeOperate { get; set; }

        [DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public string IsJumpSelf { get; set; }

        [DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public string timelimitUnitNode { get; set; }

        [DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public string TaskTmpStatus { get; set; }

        [DescriptionAttribute(".."), Browsable(false), Category("04 节点信息")]
        public bool IsValid { get; set; }

        /// <summary>
        /// Together with Duty and Person, names the assignee written by SetTask, and by
        /// SetTaskComplete for copy and executive template types. Execute also passes these values
        /// to the jump and person checks.
        /// </summary>
        [DescriptionAttribute(".."), Browsable(false),
           Category("03 上下文权限"), DisplayName("部门")]
        public InArgument<string> Department
        {
            get; set;
        }

        [DescriptionAttribute(".."), Browsable(false), Category("03 上下文权限"), DisplayName("人员")]
        public InArgument<string> Person
        {
            get; set;
        }

        [DescriptionAttribute(".."), Browsable(false), Category("03 上下文权限"), DisplayName("职责")]
        public InArgument<string> Duty
        {
            get; set;
        }

        /// <summary>
        /// Left unbound, it defaults in CacheMetadata to the Accreditation value.
        /// </summary>
        [DescriptionAttribute(".."), Browsable(false),
         Category("03 上下文权限"), DisplayName("任务类型")]
        public InArgument<EnumWFTaskInstanceType> TaskType
        {
            get; set;
        }

        /// <summary>
        /// Only the starting value of the bookmark name. Execute writes the composed name back into
        /// this argument before any task is stored, so the stored BookMark field and the created
        /// bookmark match.
        /// </summary>
        [DescriptionAttribute(".."), Browsable(false), Category("01 传入绑定"), DisplayName("触发标记")]
        public InArgument<string> BookMark
        {
            get;
            set;
        }

        [DescriptionAttribute(".."), Browsable(false), Category("01 传入绑定"), DisplayName("流程编号")]
        public InArgument<string> WorkFolwID
        {
            get;
            set;
        }

        /// <summary>
        /// Copied as the parent ID onto each task this activity creates, and copied into PreTaskID
        /// on resume.
        /// </summary>
        [DescriptionAttribute(".."), Browsable(false), Category("01 传入绑定"), DisplayName("父级任务编号")]
        public InArgument<string> ParentWFTaskID
        {
            get;
            set;
        }

        #region OutArgument
        [DescriptionAttribute(".."), Browsable(false), Category("02 传出绑定"), DisplayName("表单")]
        public OutArgument<List<FormTemplateItem>> Form
        {
            get;
            set;
        }

        [DescriptionAttribute(".."), Browsable(false), Category("02 传出绑定"), DisplayName("主责审批权限")]
        public OutArgument<List<Approver>> MainDepartmentApproverList
        {
            get;
            set;
        }

        [DescriptionAttribute(".."), Category("02 传出绑定"), Browsable(false), DisplayName("是否包干")]
        public OutArgument<string> IsLump
        {
            get;
            set;
        }

        [DescriptionAttribute(".."), Category("02 传出绑定"), Browsable(false), DisplayName("其他权限列表")]
        public OutArgument<List<WFStatus>> OtherPermissionList
        {
            get;
            set;
        }

        /// <summary>
        /// Left unbound, it defaults to the ParentWFtaskInstanceID variable. It is set to the
        /// submitted task ID on resume, to the new record ID on auto-completion, or to the workflow
        /// instance ID on the jump path. TaskCancel reads it to know which record to cancel.
        /// </summary>
        [DescriptionAttribute(".."), Category("02 传出绑定"), Browsable(false), DisplayName("任务编号")]
        public OutArgument<string> TaskID
        {
            get;
            set;
        }

        /// <summary>
        /// SetTask reads this as the new task's predecessor, so it yields whatever the bound
        /// location currently holds. OnResumeBookmark fills it from ParentWFTaskID.
        /// </summary>
        [DescriptionAttribute(".."), Category("02 传出绑定"), Browsable(false), DisplayName("前一任务编号")]
        public OutArgument<string> PreTaskID
        {
            get;
            set;
        }

        [DescriptionAttribute(".."), Category("02 传出绑定"), Browsable(false), DisplayName("提交部门")]
        public OutArgument<string> SubmitDepartment
        {
            get;
            set;
        }

        [DescriptionAttribute(".."), Category("02 传出绑定"), Browsable(false), DisplayName("提交人员")]
        public OutArgument<string> SubmitPerson
        {
            get;
            set;
        }

        [DescriptionAttribute(".."), Category("02 传出绑定"), Browsable(false), DisplayName("提交选项")]
        public OutArgument<string> SubmitOption
        {
            get;
            set;
        }

        [DescriptionAttribute(".."), Category("02 传出绑定"), Browsable(false), DisplayName("提交职能")]
        public OutArgument<string> SubmitDuty
        {
            get;
            set;
        }

        [DescriptionAttribute(".."), Category("02 传出绑定"), Browsable(false), DisplayName("下一节点部门")]
        public OutArgument<string> NextDepartment
        {
            get;
            set;
        }

        [DescriptionAttribute(".."), Category("02 传出绑定"), Browsable(false), DisplayName("下一节点人员")]
        public OutArgument<string> NextPerson
        {
            get;
            set;
        }

        [DescriptionAttribute(".."), Category("02 传出绑定"), Browsable(false), DisplayName("下一节点职能")]
        public OutArgument<string> NextDuty
        {
            get;
            set;
        }
        #endregion
        /// <summary>
        /// Runs when the host resumes any bookmark made here. A payload that is not SubmitData is
        /// ignored, so the outputs stay unchanged and no task is closed.
        /// </summary>
        private void OnResumeBookmark(NativeActivityContext context, Bookmark bookmark, object obj)
        {
            try
            {
                SubmitData submitData = obj as SubmitData;
                if (submitData != null)
                {
                    if (submitData.SubmitOption != null)
                    {
                        SubmitOption.Set(context, submitData.SubmitOption.WFTaskOptionValue);
                    }
                    if (submitData.SubmitStatus != null)
                    {
                        SubmitDepartment.Set(context, submitData.SubmitStatus.OrgID);
                        SubmitPerson.Set(context, submitData.SubmitStatus.UserID);
                        SubmitDuty.Set(context, submitData.SubmitStatus.DutyID);

                        // The predecessor exposed to later steps is this activity's parent task,
                        // while TaskID takes the submitted task's ID.
                        PreTaskID.Set(context, context.GetValue(this.ParentWFTaskID));
                        TaskID.Set(context, submitData.SubmitStatus.TaskInstanceID);
                    }

                    // Approvers and IsLump are copied even when null. Form, by contrast, keeps its
                    // previous value when the submission carries no form items.
                    MainDepartmentApproverList.Set(context, submitData.MainDepartmentApprovers);
                    IsLump.Set(context, submitData.IsLump);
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

                    #region 加签
                    // The status list is always passed out when non-empty. Each status gets its
                    // own bookmark and task only when the option type is AddSignature and the
                    // signer option is Additional.
                    if (submitData.OtherStatusList != null && submitData.OtherStatusList.Count > 0)
                    {
                        OtherPermissionList.Set(context, submitData.OtherStatusList);

                        if (submitData.OptionType == EnumOptionType.AddSignature)
                        {
                            if (submitData.SignerOption == EnumSignerOption.Additional)
                            {
                                foreach (WFStatus item in submitData.OtherStatusList)
                                {
                                    // A status that resolves to no approver is skipped, with no
                                    // bookmark and no task.
                                    var users = BPMObjectManager.ManagerInstance().GetApprover(item.OrgID, item.DutyID, item.UserID);

                                    if (users.Count() > 0)
                                    {
                                        // The name concatenates the three IDs; for example, OrgID
                                        // "o1", DutyID "d2" and UserID "u3" give "o1d2u3", and the
                                        // host must resume with exactly that string. The same
                                        // callback handles the resume, so each extra signer's
                                        // submission overwrites these outputs and closes its own
                                        // task. These bookmarks keep the activity from completing
                                        // until they are resumed.
                                        context.CreateBookmark(item.OrgID + item.DutyID + item.UserID, OnResumeBookmark);

                                        if (WorkflowEngineManager.isRun)
                                        {
                                            List<WFTaskInstance> wfTaskList = new List<WFTaskInstance>();
                                            WFTaskInstance task = new WFTaskInstance()
                                            {
                                                StartDT = DateTime.Now,
                                                BookMark = item.OrgID + item.DutyID + item.UserID,
                                                PWFTaskInstanceID = context.GetValue(ParentWFTaskID),
                                                WFTaskInstanceID = Guid.NewGuid().ToString(),

                                                Description = "",
                                                SuccessMsg = "",
                                                WFTaskInstanceCode = "加签审批",
                                                WFInstanceID = context.WorkflowInstanceId.ToString(),
                                                WFTaskInstanceName = "加签审批",
                                                WFTaskInstanceType = EnumWFTaskInstanceType.AddSigner,
                                                ApprovalOpinion = "",
                                                WFTaskTemplateID = TaskTmpID,
                                                WFTaskInstanceStatus = EnumWFStatus.等待,
                                                OrgID = item.OrgID,
                                                DutyID = item.DutyID,
                                                UserID = item.UserID
                                            };
                                            wfTaskList.Add(task);
                                            // The record carries the same bookmark name and the
                                            // parent task ID, with type AddSigner and waiting
                                            // status, so it can be matched to the bookmark above.
                                            BPMObjectManager.ManagerInstance().AddTasks(wfTaskList, true);

                                            // The result of the background send is never observed,
                                            // so a failure in it does not reach this callback.
                                            Task.Factory.StartNew<bool>(() =>
                                            {
                                                return IOAService.SendMsg(task);
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion 

                    // Runs after the add-signer loop. The submitted task is therefore marked
                    // complete even while extra signer bookmarks keep the activity waiting.
                    TaskCompleted(context, submitData);
                }
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception carrying only the message; the original exception
                // type and stack trace are not passed along. The other methods here do the same.
                throw new Exception(ex.Message);
            }

        }

        /// <summary>
        /// Loads the stored record of the submitted task and stamps it with the end time, operator,
        /// completed status, notification flags, the chosen option as SuccessMsg and the approval
        /// opinion. It then writes the record back as a one-item update and sends a notice.
        /// </summary>
        private void TaskCompleted(NativeActivityContext context,SubmitData submitData)
        {
            try
            {
                if (WorkflowEngineManager.isRun)
                {
                    WFTaskInstance completedTask = new WFTaskInstance();
                    completedTask = BPMObjectManager.ManagerInstance().GetWFTasksById(submitData.SubmitStatus.TaskInstanceID).FirstOrDefault();
                    // Re-sets the ID and binds the loaded record to this workflow instance before
                    // the update.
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
                    List<WFTaskInstance> tasks = new List<WFTaskInstance>();
                    tasks.Add(completedTask);
                    BPMObjectManager.ManagerInstance().UpdateWFTasks(tasks);

                    Task.Factory.StartNew<bool>(() =>
                    {
                        return IOAService.SendMsg(completedTask);
                    });
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Builds a record holding only the ID read from the TaskID out-argument and the cancelled
        /// status, and passes it to UpdateWFTasks.
        /// </summary>
        private void TaskCancel(NativeActivityContext context)
        {
            try
            {
                if (WorkflowEngineManager.isRun)
                {
                    WFTaskInstance task = new WFTaskInstance();
                    List<WFTaskInstance> tasks = new List<WFTaskInstance>();
                    task.WFTaskInstanceID = context.GetValue(this.TaskID);
                    task.WFTaskInstanceStatus = EnumWFStatus.取消;
                    tasks.Add(task);
                    BPMObjectManager.ManagerInstance().UpdateWFTasks(tasks);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// The task is cancelled only when isRun is set; base.Cancel always runs, so the activity
        /// is marked cancelled either way.
        /// </summary>
        protected override void Cancel(NativeActivityContext context)
        {
            if (WorkflowEngineManager.isRun)
            {
                TaskCancel(context);
            }
            base.Cancel(context);
        }

        /// <summary>
        /// Creates the waiting record for this step with a new GUID as its ID, the composed
        /// bookmark name, the assignee from Department, Duty and Person, type Accreditation and
        /// empty text fields. It then announces the record through IOAService on a background task.
        /// </summary>
        private void SetTask(NativeActivityContext context)
        {
            try
            {
                if (WorkflowEngineManager.isRun)
                {
                    List<WFTaskInstance> wfTaskList = new List<WFTaskInstance>();

                    WFTaskInstance task = new WFTaskInstance();
                    task.StartDT = DateTime.Now;
                    // Must run after Execute has composed the bookmark name; otherwise the stored
                    // name would not match the bookmark the host resumes.
                    task.BookMark = context.GetValue(this.BookMark);
                    task.PreWFTaskInstanceID = context.GetValue(this.PreTaskID);
                    task.WFTaskInstanceID = Guid.NewGuid().ToString();

                    task.Description = "";
                    task.SuccessMsg = "";
                    task.WFTaskInstanceCode = TaskTmpName;
                    task.WFInstanceID = context.WorkflowInstanceId.ToString();
                    task.WFTaskInstanceName = TaskTmpName;
                    task.WFTaskInstanceStatus = EnumWFStatus.等待;
                    task.WFTaskTemplateID = TaskTmpID;
                    task.DutyID = context.GetValue(this.Duty);
                    task.OrgID = context.GetValue(this.Department);
                    task.UserID = context.GetValue(this.Person);
                    task.PWFTaskInstanceID = context.GetValue(this.ParentWFTaskID);

                    task.WFTaskInstanceType = EnumWFTaskInstanceType.Accreditation;
                    task.ApprovalOpinion = "";
                    wfTaskList.Add(task);
                    BPMObjectManager.ManagerInstance().AddTasks(wfTaskList, false);

                    Task.Factory.StartNew<bool>(() =>
                    {
                        return IOAService.SendMsg(task);
                    });
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Records this step as already approved without waiting. SubmitOption gets the approval
        /// text even when isRun is off, and no bookmark is made, so the activity completes as soon
        /// as Execute returns.
        /// </summary>
        private void SetTaskComplete(NativeActivityContext context)
        {
            try
            {
                this.SubmitOption.Set(context, "同意");
                if (WorkflowEngineManager.isRun)
                {
                    List<WFTaskInstance> wfTaskList = new List<WFTaskInstance>();

                    WFTaskInstance task = new WFTaskInstance();
                    task.StartDT = DateTime.Now;
                    task.BookMark = context.GetValue(this.BookMark);
                    task.PreWFTaskInstanceID = context.GetValue(this.PreTaskID);
                    task.WFTaskInstanceID = Guid.NewGuid().ToString();

                    task.Description = "系统自动处理通过";
                    task.SuccessMsg = "同意";
                    task.WFTaskInstanceCode = TaskTmpName;
                    task.WFInstanceID = context.WorkflowInstanceId.ToString();
                    task.WFTaskInstanceName = TaskTmpName;
                    task.WFTaskInstanceStatus = EnumWFStatus.完成;
                    task.WFTaskTemplateID = TaskTmpID;
                    task.PWFTaskInstanceID = context.GetValue(this.ParentWFTaskID);

                    // The template fixes the stored task type and, for most types, the assignee.
                    WFTaskTemplate templet = BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByIDs(TaskTmpID).ToList().FirstOrDefault();

                    task.WFTaskInstanceType = templet.WFTaskTemplateType;
                    // Copy, executive and manual copy-to templates keep the runtime assignee from
                    // the in-arguments. Every other type takes the fixed assignee stored on the
                    // template.
                    if (templet.WFTaskTemplateType == EnumWFTaskInstanceType.CarbonCopy || templet.WFTaskTemplateType == EnumWFTaskInstanceType.Executive || templet.WFTaskTemplateType == EnumWFTaskInstanceType.ManualCopyTo)
                    {
                        task.DutyID = context.GetValue(this.Duty);
                        task.OrgID = context.GetValue(this.Department);
                        task.UserID = context.GetValue(this.Person);
                    }
                    else
                    {
                        task.DutyID = templet.DutyID;
                        task.OrgID = templet.OrgID;
                        task.UserID = templet.UserID;
                    }

                    // 特别注意这里，为了程序不死在这里，必须将结束时间设置在一分钟后
                    task.EndDT = DateTime.Now.AddMinutes(1);
                    task.ApprovalOpinion = task.SuccessMsg;

                    // TaskID gets the new record's ID before the check below, so it is set even
                    // when nothing is stored.
                    this.TaskID.Set(context, task.WFTaskInstanceID);
                    // In the template-assignee branch the duties are equal by construction, so the
                    // record is always stored. In the in-argument branch it is stored only when
                    // the input Duty equals the template's DutyID; otherwise Form, approvers and
                    // IsLump stay unset.
                    if (templet.DutyID == task.DutyID && templet.DutyID == task.DutyID)
                    {
                        wfTaskList.Add(task);
                        BPMObjectManager.ManagerInstance().AddTasks(wfTaskList, false);

                        SubmitData submitData = new SubmitData();
                        submitData.BussinesForm = new List<FormTemplateItem>();
                        // Form items are loaded for the whole workflow instance, because there is
                        // no submission on this path.
                        submitData.BussinesForm = FormObjectManager.ManagerInstance().GetFormTemplateItemInWFByWFInstanceID(context.WorkflowInstanceId.ToString()).ToList();
                        this.Form.Set(context, submitData.BussinesForm);

                        submitData.MainDepartmentApprovers = BPMObjectManager.ManagerInstance().GetMainDepartmentDuty(context.WorkflowInstanceId.ToString(), true).ToList();
                        this.MainDepartmentApproverList.Set(context, submitData.MainDepartmentApprovers);

                        // IsLump is exposed as display text rather than as a flag.
                        if (BPMObjectManager.ManagerInstance().GetIsLump(context.WorkflowInstanceId.ToString()) == true)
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
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Handles a step that is not among the instance's jump templates. If the instance already
        /// has a task from this template, its SuccessMsg becomes SubmitOption and the activity
        /// completes; if not, a bookmark and a fresh waiting task are created. On both branches,
        /// TaskID, Form, approvers and IsLump are then filled from stored data.
        /// </summary>
        private void SetJumpTaskWFTemplate(NativeActivityContext context)
        {
            SubmitData submitData2 = new SubmitData();
            List<WFTaskInstance> result = BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(context.WorkflowInstanceId.ToString()).ToList();

            // Sorting before the filtered FirstOrDefault picks the newest match; of two tasks from
            // this template, the one with the later StartDT wins.
            WFTaskInstance task = result.OrderByDescending(s => s.StartDT).FirstOrDefault(s => s.WFTaskTemplateID == TaskTmpID);

            if (task != null)
            {
                this.SubmitOption.Set(context, task.SuccessMsg);
            }
            else
            {
                context.CreateBookmark(context.GetValue(this.BookMark), new BookmarkCallback(OnResumeBookmark));
                SetTask(context);
            }
            // On this path TaskID receives the workflow instance ID rather than a task record ID,
            // and that is the value TaskCancel later reads.
            TaskID.Set(context, context.WorkflowInstanceId.ToString());
            submitData2.BussinesForm = new List<FormTemplateItem>();
            submitData2.BussinesForm = FormObjectManager.ManagerInstance().GetFormTemplateItemInWFByWFInstanceID(context.WorkflowInstanceId.ToString()).ToList();
            this.Form.Set(context, submitData2.BussinesForm);

            submitData2.MainDepartmentApprovers = BPMObjectManager.ManagerInstance().GetMainDepartmentDuty(context.WorkflowInstanceId.ToString(), true).ToList();
            this.MainDepartmentApproverList.Set(context, submitData2.MainDepartmentApprovers);

            if (BPMObjectManager.ManagerInstance().GetIsLump(context.WorkflowInstanceId.ToString()) == true)
            {
                IsLump.Set(context, "包干科目");
            }
            else
            {
                IsLump.Set(context, "非包干科目");
            }
        }

        /// <summary>
        /// Gives unbound arguments default bindings before base.CacheMetadata registers the
        /// arguments by reflection. Assigning them after that call would leave them unregistered.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            if (this.SubmitOption == null)
            {
                // These expressions name the variables SubmitOption, Form and
                // ParentWFtaskInstanceID, which must be visible in the enclosing workflow for it
                // to validate.
                this.SubmitOption = new Microsoft.VisualBasic.Activities.VisualBasicReference<string>
                {
                    ExpressionText = "SubmitOption"
                };
            }

            if (this.Form == null)
            {
                this.Form = new Microsoft.VisualBasic.Activities.VisualBasicReference<List<FormTemplateItem>>
                {
                    ExpressionText = "Form"
                };
            }

            if (this.TaskID == null)
            {
                this.TaskID = new Microsoft.VisualBasic.Activities.VisualBasicReference<string>
                {
                    ExpressionText = "ParentWFtaskInstanceID"
                };
            }

            if (this.TaskType == null)
            {
                // TaskType is an in-argument, so it gets a constant value expression instead of a
                // reference.
                this.TaskType = new Microsoft.VisualBasic.Activities.VisualBasicValue<EnumWFTaskInstanceType>
                {
                    ExpressionText = "EnumWFTaskInstanceType.Accreditation"
                };
            }
            base.CacheMetadata(metadata);
        }

        /// <summary>
        /// Static, so it is shared by every instance; only Create changes it, to number default
        /// names.
        /// </summary>
        public static int count = 0;
        protected override void Execute(NativeActivityContext context)
        {
            #region 业务运行开始

            // Makes the bookmark name specific to this template: an empty input becomes a new GUID
            // plus TaskTmpID, and a given one gets TaskTmpID appended, so "abc" with TaskTmpID
            // "t1" becomes "abct1". The result is written back so that SetTask and CreateBookmark
            // read the same name.
            if (String.IsNullOrEmpty(context.GetValue(this.BookMark)))
            {
                context.SetValue(this.BookMark, Guid.NewGuid().ToString()+ TaskTmpID);
            }
            else
            {
                //如果流程实例已经存在相同的活动，就加依赖关系
                context.SetValue(this.BookMark, context.GetValue(this.BookMark) + TaskTmpID);
            }

            // In listening mode the step is always auto-completed, and nothing waits.
            if (WorkflowEngineManager.isListening)
            {
                SetTaskComplete(context);
                return;
            }

            // When jump templates exist, exactly one match for this template creates the task and
            // waits if IsCreateTask agrees, and no match goes to SetJumpTaskWFTemplate. If
            // IsCreateTask returns false or the template matches more than once, Execute falls
            // through with no bookmark, and the activity completes with no task record.
            List<WFTaskTemplate> taskTemplates = BPMObjectManager.ManagerInstance().GetJumpTaskWFTemplate(context.WorkflowInstanceId.ToString()).ToList();
            if (taskTemplates.Count() > 0)
            {
                if (taskTemplates.FindAll(s => s.WFTaskTemplateID == TaskTmpID).Count == 1)
                {
                    if (ActivityCommon.IsCreateTask(context.WorkflowInstanceId.ToString(), TaskTmpID, context.GetValue(Department), context.GetValue(Duty)))
                    {
                        SetTask(context);
                        context.CreateBookmark(context.GetValue(this.BookMark), new BookmarkCallback(OnResumeBookmark));
                        return;
                    }
                }
                else if (taskTemplates.FindAll(s => s.WFTaskTemplateID == TaskTmpID).Count == 0)
                {
                    SetJumpTaskWFTemplate(context);
                    return;
                }
            }
            else
            {
                // Without jump templates, a passing person check auto-completes the step only
                // while isRun is set. In every other case the task is created and the activity
                // waits on its bookmark.
                var r = BPMObjectManager.ManagerInstance().JumpPersonCHK(this.TaskTmpID, context.WorkflowInstanceId.ToString(), context.GetValue(Department), context.GetValue(Duty), context.GetValue(Person));
                if (r && WorkflowEngineManager.isRun)
                {
                    SetTaskComplete(context);
                    return;
                }
                else
                {
                    // The task is stored before the bookmark is made, which is the reverse of
                    // SetJumpTaskWFTemplate. Both happen within this Execute call, before any
                    // resume can arrive.
                    SetTask(context);
                    context.CreateBookmark(context.GetValue(this.BookMark), new BookmarkCallback(OnResumeBookmark));
                }
            }

            #endregion 业务运行开始
        }

        #region IActivityTemplateFactory 成员

        /// <summary>
        /// Builds the activity placed by a toolbox drop, with a fresh template GUID, no time limit,
        /// unit 天 and a numbered name. For example, the third drop since count started gives 会计制证3
        /// as both TaskTmpName and DisplayName.
        /// </summary>
        public Activity Create(DependencyObject target)
        {
            count++;
            return new AccreditationActivity() { TaskTmpName = "会计制证" + count.ToString(), TaskTmpID = Guid.NewGuid().ToString(), TimeLimit = 0, TimeLimitUnit = "天" };
        }

        #endregion
    }
}
