/*
 * Starts a child workflow from inside a parent workflow and, when the callback flag is set, holds
 * the parent at a bookmark until it is resumed. Execute reads the task template named by TaskTmpID
 * to get the start identity, builds a WFInstance and starts the child through
 * WorkflowEngineManager. It then creates form instances for every form template of the child
 * template and submits the child. If CallBack is true it also creates a bookmark named by the
 * callback tag and saves a waiting task row under the same name. Resuming that bookmark runs
 * OnResumeBookmark, which marks the parent's task instance as complete, and Create supplies
 * designer defaults when the activity is dropped onto a canvas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Activities;
using System.Activities.Presentation;
using System.Windows;
using System.ComponentModel;
using JalriMex.BPMObject;
using System.Linq;
using JalriMex.BPM.ObjectManager;
using JalriMex.FormObject;
using JalriMex.BPM.Engine;

namespace JalriMex.BPM.Base.TaskLib
{
    [Designer(typeof(CallChildFlowActivityDesigner))]
    public class CallChildFlowActivity : NativeActivity, IActivityTemplateFactory
    {
        /// <summary>
        /// The node-info properties are plain CLR properties, not arguments, and are hidden from
        /// the property grid, so each one holds a single value set at design time rather than being
        /// evaluated on each run.
        /// </summary>
        [Category("04 节点信息")]
        [Description("..")]
        [Browsable(false)]
        public string TaskTmpID { get; set ; }
        [Browsable(false)]
        [Category("04 节点信息")]
        [Description("..")]
        public string WFTmpID { get; set; }
        [Browsable(false)]
        [Description("..")]
        [Category("04 节点信息")]
        public string Description { get ; set ; }
        [Description("..")]
        [Browsable(false)]
        [DisplayName("任务模板编码")]
        [Category("04 节点信息")]
        public string TaskTmpCode { get ; set ; }
        [Description("..")]
        [DisplayName("扩展")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string Expand { get ; set ; }
        [DisplayName("任务模板名称")]
        [Category("04 节点信息")]
        [Browsable(false)]
        [Description("..")]
        public string TaskTmpName { get { return DisplayName;} set { DisplayName = value; } }
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string Tag { get ; set ; }
        [Browsable(false)]
        [Category("04 节点信息")]
        [Description("..")]
        [DisplayName("时限单位")]
        public string TimeLimitUnit { get ; set ; }
        [Description("..")]
        [Category("04 节点信息")]
        [Browsable(false)]
        public int TimeLimit { get ; set ; }
        [Category("04 节点信息")]
        [Description("..")]
        [Browsable(false)]
        public string OverTimeOperate { get ; set ; }
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string IsJumpSelf { get ; set ; }
        [Description("..")]
        [Category("04 节点信息")]
        [Browsable(false)]
        public string timelimitUnitNode { get ; set ; }
        [Browsable(false)]
        [Category("04 节点信息")]
        [Description("..")]
        public string TaskTmpStatus { get ; set ; }
        [Description("..")]
        [Category("04 节点信息")]
        [Browsable(false)]
        public bool IsValid { get ; set ; }

        #region 子流程属性
        /// <summary>
        /// When true, Execute parks the parent at a bookmark after starting the child and records a
        /// waiting task; when false, the parent continues as soon as the child has been started and
        /// submitted.
        /// </summary>
        [Description("..")]
        [DisplayName("是否回调")]
        [Category("01 子流程")]
        [Browsable(true)]
        public Boolean CallBack { get; set; }


        /// <summary>
        /// Used both as the bookmark name and as the waiting task's BookMark value; when null or
        /// empty, Execute falls back to "ReturnMainProcess".
        /// </summary>
        [Category("01 子流程")]
        [Description("..")]
        [DisplayName("回调标记")]
        [Browsable(true)]
        public string CallBackTag { get; set; }

        /// <summary>
        /// 启动选项
        /// </summary>
        [Category("04 启动选项")]
        [Browsable(true)]
        [DisplayName("启动选项")]
        [Description("..")]
        public InArgument<string> StartOption { get; set; }
        //运行子流程
        /// <summary>
        /// 子流程名称
        /// </summary>
        [Description("..")]
        [Browsable(true)]
        [Category("01 子流程")]
        [DisplayName("子流程名称")]
        public InArgument<string> SubWorkflowName { get; set; }

        /// <summary>
        /// 子流程模板ID
        /// </summary>
        [DisplayName("子流程模板ID")]
        [Description("..")]
        [Category("01 子流程")]
        [Browsable(true)]
        public InArgument<string> SubWorkflowTemplateID { get; set; }

        /// <summary>
        /// 子流程流启动部门
        /// </summary>
        [Description("..")]
        [Browsable(true)]
        [DisplayName("子流程启动部门")]
        [Category("02 子流程启动身份")]
        public InArgument<string> StartDepartment { get; set; }

        /// <summary>
        /// 子流程启动人员
        /// </summary>
        [Description("..")]
        [Browsable(true)]
        [DisplayName("子流程启动人员")]
        [Category("02 子流程启动身份")]
        public InArgument<string> StartPerson { get; set; }

        /// <summary>
        /// 子流程启动职能
        /// </summary>
        [Browsable(true)]
        [DisplayName("子流程启动职能")]
        [Category("02 子流程启动身份")]
        [Description("..")]
        public InArgument<string> StartDuty { get; set; }


        /// <summary>
        /// 其他权限列表
        /// </summary>
        [Browsable(true)]
        [Category("02 子流程启动身份")]
        [Description("..")]
        [DisplayName("其他权限列表")]
        public InArgument<List<WFStatus>> OtherPermissionList { get; set; }

        //出参数
        /// <summary>
        /// 子流程实例编号
        /// </summary>
        [DisplayName("子流程实例编号")]
        [Browsable(true)]
        [Category("04 传出绑定")]
        [Description("..")]
        public OutArgument<Guid> SubWorkflowInstanceID { get; set; }
        #endregion

        /// <summary>
        /// Must be true because Execute may call CreateBookmark, and the workflow runtime rejects
        /// bookmark creation from a NativeActivity that does not declare it can go idle.
        /// </summary>
        protected override bool CanInduceIdle
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Shared by every instance in the process and only incremented by Create, so default names
        /// run 调用子流程1, 调用子流程2 and so on.
        /// </summary>
        public static int count = 0;

        public CallChildFlowActivity() : base() { }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // The base implementation finds the public InArgument and OutArgument properties by
            // reflection and registers them, which is what lets context.GetValue read
            // SubWorkflowTemplateID in Execute.
            base.CacheMetadata(metadata);
        }

        /// <summary>
        /// Bookmark callback that runs only when something resumes the bookmark named by the
        /// callback tag; the resume payload obj is ignored, and the status update is keyed by the
        /// parent's workflow instance ID.
        /// </summary>
        private void OnResumeBookmark(NativeActivityContext context, Bookmark bookmark, object obj)
        {
            try
            {
                //更新流程节点状态为成功 代办事宜状态为成功
                BPMObjectManager.ManagerInstance().UpdateWFTaskInstanceStatus(context.WorkflowInstanceId.ToString(), EnumWFStatus.完成);
            }
            catch (Exception err)
            {
                // Rewraps any failure as a plain Exception whose message is the original message
                // followed by its stack trace, so callers never see the original exception type.
                throw new Exception(err.Message + err.StackTrace);
            }
        }

        /// <summary>
        /// Order matters here: the child is started first because its instance ID is needed for the
        /// form instances and the final submit, and the bookmark must be created during this
        /// Execute call for the parent to go idle instead of completing.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            //获得任务模板
            IEnumerable<WFTaskTemplate> result = BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByIDs(this.TaskTmpID);
            // First() throws if no template matches TaskTmpID, and this line sits outside the try,
            // so that exception propagates without being rewrapped.
            WFTaskTemplate taskTemplate = result.First();
            //启动工作流子流程
            WFInstance instance = new WFInstance();
            if (!string.IsNullOrEmpty(CallBackTag))
            {
                instance.CallBackTag = CallBackTag;
            }
            else
            {
                instance.CallBackTag = "ReturnMainProcess";
            }
            // These two fields link the child to the parent: IsSubWFInstance marks it as a child,
            // and PWFInstanceID stores the parent's workflow instance ID.
            instance.IsSubWFInstance = true;
            instance.IsCallBack = this.CallBack;
            instance.PWFInstanceID = context.WorkflowInstanceId.ToString();
            instance.WFTemplateID = context.GetValue(SubWorkflowTemplateID);
            // Priority and secrecy are fixed values, and the expiry is three days after the moment
            // Execute runs, whatever properties are set on this activity.
            instance.Priority = EnumWFPriority.紧急;
            instance.Secrecy = EnumSecrecy.秘密;
            instance.ExpirationDT = DateTime.Now.AddDays(3);
            // The child's start duty, organisation and user are taken from the task template
            // loaded above.
            instance.StartDutyID = taskTemplate.DutyID;
            instance.StartDeptID = taskTemplate.OrgID;
            instance.StartUserID = taskTemplate.UserID;

            // status carries that same identity into StartWorkflow, while submitstatus, wfstatus
            // and paramters are passed in empty.
            WFStatus status = new WFStatus() { OrgID = instance.StartDeptID, DutyID = instance.StartDutyID, UserID = instance.StartUserID };
            WFStatus submitstatus = new WFStatus();

            List<WFStatus> wfstatus = new List<WFStatus>();

            List<JalriMex.FormObject.FormTemplateItem> paramters = new List<FormTemplateItem>();//启动表单参数

            try
            {
                string username = "";
                // Builds the starter's display name: the employee name when present, otherwise
                // organisation name followed by duty name. For example, OrgName "A" and DutyName
                // "B" give "AB".
                if (taskTemplate.EmployeeName == null || taskTemplate.EmployeeName.Length == 0)
                {
                    username = taskTemplate.OrgName + taskTemplate.DutyName;
                }
                else
                {
                    username = taskTemplate.EmployeeName;
                }

                IEnumerable<WFTemplate> WFTemplates = JalriMex.BPM.ObjectManager.BPMObjectManager.ManagerInstance().GetWFTemplatesByID(context.GetValue(SubWorkflowTemplateID));
                WFTemplate WFTemplate = WFTemplates.FirstOrDefault();

                // The instance name puts the starter name in front of the child template name, so
                // "AB" and template "T" give "ABT", while the instance code is the template name
                // alone.
                instance.WFInstanceName = username + WFTemplate.WFTemplateName;
                instance.WFInstanceCode = WFTemplate.WFTemplateName;

                //启动
                String subWorkflowInstanceID = WorkflowEngineManager.StartWorkflow(WFTemplates.First().WFLoadXaml, instance, status, submitstatus, wfstatus, paramters).ToString();
                //通过心参数确定是否回调 在子流程启动后生产一个代办事宜 等待子流程的返回值~
                if (instance.IsCallBack)
                {
                    //子流程启动成功之后 在该流程中添加回调 流程阻塞 直到子流程完成 回调流程 
                    context.CreateBookmark(instance.CallBackTag, new BookmarkCallback(OnResumeBookmark));
                    //添加一个临时的任务 任务状态为 0 等待 流程结束之后 任务被调用 并修改任务状态为1
                    List<WFTaskInstance> tsinstances = new List<WFTaskInstance>();
                    // The waiting task is a bookkeeping row for the parent. It uses the callback
                    // tag as its bookmark, the parent's workflow instance ID, the CallChildFolw
                    // type and status 等待, with empty organisation, duty and user.
                    WFTaskInstance ts = new WFTaskInstance();
                    ts.StartDT = DateTime.Now;
                    ts.BookMark = instance.CallBackTag;
                    ts.PreWFTaskInstanceID = "";
                    // A new GUID is generated on each Execute, so every callback wait gets its own
                    // task row even when the same tag is reused.
                    ts.WFTaskInstanceID = Guid.NewGuid().ToString();
                    ts.Description = "";
                    ts.SuccessMsg = "susscess";
                    ts.WFTaskInstanceCode = "等待子流程";
                    ts.WFInstanceID = context.WorkflowInstanceId.ToString();
                    ts.WFTaskInstanceName = "等待子流程";
                    ts.WFTaskInstanceType = EnumWFTaskInstanceType.CallChildFolw;
                    ts.ApprovalOpinion = "";
                    ts.WFTaskTemplateID = this.TaskTmpID;
                    ts.WFTaskInstanceStatus = EnumWFStatus.等待;
                    ts.OrgID = "";
                    ts.DutyID = "";
                    ts.UserID = "";
                    tsinstances.Add(ts);
                    //保存代办事宜
                    BPMObjectManager.ManagerInstance().AddTasks(tsinstances, true);
                }


                //启动成功之后 根据启动流程的模板的ID 查询对应序列化表单数据进行创建

                List<FormInstance> forminstances = new List<FormInstance>();//工作表单
                //取得SubWFTemplateID中的所有表单模板实例
                List<FormTemplate> BiggetTemplate = new List<FormTemplate>();
                // Loads every form template attached to the child's template ID; the list order
                // decides which form instance comes first, which matters for the data copy below.
                BiggetTemplate = FormObjectManager.ManagerInstance().GetFormTemplatesByWFTemlateID(context.GetValue(SubWorkflowTemplateID)).ToList();

                // When the child template has no form templates, nothing below runs: no form
                // instances are saved and the child is not submitted here, although it has already
                // been started.
                if (BiggetTemplate.Count > 0)
                {
                    //遍历表单模板 判断是否已创建表单实例 如果没有则创建一个
                    foreach (FormTemplate tmp in BiggetTemplate)
                    {
                        //遍历表单模板判断模板是否已经使用 如果没有则设置成已使用
                        FormTemplate bgTmp = tmp;
                        // Each template is marked as used only in memory; the change is saved by
                        // the UpdateFormTemplate call after the loop.
                        if (bgTmp.FormTemplateStatus != TemplateStatus.已使用)
                        {
                            bgTmp.FormTemplateStatus = TemplateStatus.已使用;
                        }
                        // Each form instance starts as a copy of its template's data and style,
                        // belongs to the child workflow instance, and records the child's start
                        // department and user as its creator.
                        FormInstance bgInstance = new FormInstance();

                        bgInstance.FormInstanceID = Guid.NewGuid().ToString();//表单ID，其他业务功能不需要使用，由系统生成并维护，保证其唯一性
                        bgInstance.FormInstanceCode = bgTmp.FormTemplateName;//表单代码，作用与表单ID相同
                        bgInstance.CreateDeptID = instance.StartDeptID;//表单可以通过部门ID、用户ID或职责ID检索，
                        bgInstance.CreateDT = DateTime.Now;//创建时间
                        bgInstance.CreateUserID = instance.StartUserID;//表单可以通过部门ID、用户ID或职责ID检索，
                        bgInstance.Creator = "";//创建者
                        bgInstance.Description = "";//描述
                        bgInstance.FormInstanceData = bgTmp.FormTemplateData;//表单数据
                        bgInstance.FormTemplateID = bgTmp.FormTemplateID;//关联表单ID
                        bgInstance.FormTemplateStyle = bgTmp.FormTemplateStyle;//表单样式
                        bgInstance.WFInstanceID = subWorkflowInstanceID;
                        forminstances.Add(bgInstance);
                    }
                    //保存表单实例集

                    FormObjectManager.ManagerInstance().AddFormInstance(forminstances);
                    //修改模板集
                    FormObjectManager.ManagerInstance().UpdateFormTemplate(BiggetTemplate);

                    //物资采购流程启动 则从主流程流程中复制料单数据
                    if (WFTemplate.WFTemplateName == "物资采购流程")
                    {
                        // Only when the child template's name equals the literal above is form
                        // data from the parent workflow copied into the first new form instance.
                        // That list holds one entry per template and cannot be empty inside this
                        // branch.
                        BPMObjectManager.ManagerInstance().CopyFormData(context.WorkflowInstanceId.ToString(), forminstances.First().FormInstanceID);
                    }

                    // Builds the child's submission from the starter name and user ID set above,
                    // plus the form template items now linked to the child instance.
                    SubmitData subdata = new SubmitData();

                    if (username != null && username.Length > 0)
                    {
                        subdata.SubmitStatus.EmployeeName = username;
                    }
                    else
                    {
                        subdata.SubmitStatus.EmployeeName = "";
                    }
                    subdata.SubmitStatus.UserID = instance.StartUserID;
                    // Must run after AddFormInstance, because it reads the form items back by the
                    // child's instance ID.
                    subdata.BussinesForm = FormObjectManager.ManagerInstance().GetFormTemplateItemInWFByWFInstanceID(subWorkflowInstanceID).ToList();


                    // Submits the child with the new form data; this happens whether or not
                    // CallBack is set.
                    WorkflowEngineManager.submitWorkflowByWFInstanceID(subWorkflowInstanceID, subdata);


                }
            }
            catch (Exception err)
            {
                // Uses the same rewrap as OnResumeBookmark, and covers failures from loading the
                // child template, starting it, handling its forms and submitting it.
                throw new Exception(err.Message + err.StackTrace);
            }
        }


        /// <summary>
        /// Called by the designer when the activity is dropped from the toolbox. Each call gives a
        /// numbered display name, a new GUID as TaskTmpID, and a time limit of 0 in unit 天.
        /// </summary>
        public Activity Create(DependencyObject target)
        {
            count++;
            return new CallChildFlowActivity()
            {
                TaskTmpName = "调用子流程" + count,
                TaskTmpID = Guid.NewGuid().ToString(),
                TimeLimit = 0,
                TimeLimitUnit = "天"
            };
        }
    }
}
