/*
 * Acts as a routing decision step in a workflow: it evaluates this template's route expressions
 * against the workflow's form items and writes the chosen route value to the SignSummary
 * out-argument. CacheMetadata first binds the arguments to workflow variables
 * (ParentWFtaskInstanceID, SignSummaryResult, OtherPermission). Execute then records a completed
 * System task carrying the route value. Create is the designer's entry point for dropping a new
 * instance with a fresh template ID and a numbered name.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.BPM.Engine;
using JalriMex.BPM.ObjectManager;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.CustomExpression.Kernels;
using JalriMex.FormObject;
using JalriMex.ApplicationServices;
using System.Activities.Presentation;





namespace JalriMex.BPM.Base.TaskLib
{
    /// <summary>
    /// The activity finishes inside one Execute call with no bookmark, so it never pauses the
    /// workflow.
    /// </summary>
    [Designer(typeof(CYSwitchDesigner))]
    public class CYSwitchActivity : CodeActivity, IActivityTemplateFactory
    {

        /// <summary>
        /// Static, so one counter is shared by every drop from the toolbox in the process and keeps
        /// growing until the process restarts.
        /// </summary>
        public static int count = 0;

        #region 基本属性
        ///<summary>
        /// 任务模板编号
        /// </summary>   
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]

        public string TaskTmpID { get; set; }

        /// <summary>
        /// 流程编号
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
        /// 任务模板编号
        /// </summary>
        [DisplayName("任务模板编码")]
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        public string TaskTmpCode { get; set; }

        /// <summary>
        /// 任务名称
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [DisplayName("任务模板名称")]
        [Category("04 节点信息")]
        public string TaskTmpName
        {
            // TaskTmpName has no storage of its own: it reads and writes the activity's
            // DisplayName, so renaming either one renames both.
            get
            {
                return DisplayName;
            }
            set
            {
                DisplayName = value;
            }
        }

        /// <summary>
        /// 时限单位
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]
        [DisplayName("时限单位")]
        public string TimeLimitUnit { get; set; }

        /// <summary>
        /// 时限
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]

        public int TimeLimit { get; set; }

        /// <summary>
        /// 超时操作（1，通知；2,转交； 3,退回）
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]

        public string OverTimeOperate { get; set; }
        /// <summary>
        /// 是否可以跳过本身节点（默认为 0， 是本身为1）
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]

        public string IsJumpSelf { get; set; }

        /// <summary>
        /// 时限单位节点
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]

        public string timelimitUnitNode { get; set; }

        /// <summary>
        /// 任务的类型 人工任务还是自动任务
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]

        public string TaskTmpStatus { get; set; }


        /// <summary>
        /// 节点是否失效
        /// </summary>
        [Description("..")]
        [Browsable(false)]
        [Category("04 节点信息")]

        public bool IsValid { get; set; }
        #endregion

        #region 上下文权限属性
        /// <summary>
        /// 部门
        /// </summary>
        [DisplayName("部门")]
        [Category("03 上下文权限")]
        [Description("..")]
        [Browsable(false)]
        public InArgument<string> Department { get; set; }

        /// <summary>
        /// 人员
        /// </summary>
        [DisplayName("人员")]
        [Category("03 上下文权限")]
        [Description("..")]
        [Browsable(false)]
        public InArgument<string> Person { get; set; }

        /// <summary>
        /// 职责
        /// </summary>
        [DisplayName("职责")]
        [Category("03 上下文权限")]
        [Description("..")]
        [Browsable(false)]
        public InArgument<string> Duty { get; set; }

        /// <summary>
        /// 任务类型
        /// </summary>
        [DisplayName("任务类型")]
        [Category("03 上下文权限")]
        [Description("..")]
        [Browsable(false)]

        public InArgument<EnumWFTaskInstanceType> TaskType { get; set; }

        #endregion

        #region 传入属性
        /// <summary>
        /// 父级任务编号
        /// </summary>
        [DisplayName("父级任务编号")]
        [Category("01 传入绑定")]
        [Description("..")]
        [Browsable(false)]
        public InArgument<string> ParentWFTaskID { get; set; }
        #endregion

        #region 传出属性
        /// <summary>
        /// 判断分支的返回值
        /// </summary>
        [DisplayName("路由值")]
        [Category("02 传出绑定")]
        [Description("..")]
        [Browsable(false)]
        public OutArgument<string> SignSummary { get; set; }

        /// <summary>
        /// Unless it is set elsewhere, CacheMetadata binds this to the workflow variable
        /// OtherPermission, the same variable the ForEach template iterates. Execute never assigns
        /// it.
        /// </summary>
        [DisplayName("其他权限列表")]
        [Category("02 传出绑定")]
        [Description("..")]
        [Browsable(false)]
        public OutArgument<List<WFStatus>> OtherPermissionList { get; set; }

        #endregion


        /// <summary>
        /// These bindings must be in place before base.CacheMetadata runs, because the base
        /// implementation reflects over the public argument properties to register them with the
        /// runtime.
        /// </summary>
        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            // This binding is replaced on every metadata pass, so a value set in the designer or
            // in XAML never takes effect.
            ParentWFTaskID = new Microsoft.VisualBasic.Activities.VisualBasicValue<string>()
            {
                ExpressionText = "ParentWFtaskInstanceID"
            };
            // The two out-arguments get their default bindings only when nothing is bound, so a
            // binding set in the designer is kept.
            if (SignSummary == null)
            {
                SignSummary = new Microsoft.VisualBasic.Activities.VisualBasicReference<string>()
                {
                    ExpressionText = "SignSummaryResult"
                };
            }

            if (OtherPermissionList == null)
            {
                OtherPermissionList = new Microsoft.VisualBasic.Activities.VisualBasicReference<List<WFStatus>>()
                {
                    ExpressionText = "OtherPermission"
                };
            }

            base.CacheMetadata(metadata);
        }

        /// <summary>
        /// Execute does nothing when WorkflowEngineManager.isRun is false. In that case SignSummary
        /// stays unset and no task is written.
        /// </summary>
        protected override void Execute(CodeActivityContext context)
        {
            try
            {
                if (WorkflowEngineManager.isRun)
                {
                    List<WFTaskInstance> listWFTaskInstance = BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(context.WorkflowInstanceId.ToString()).ToList();
                    // The parent link is taken from the most recently ended task that is not of
                    // type System, so earlier switch or end records are skipped.
                    WFTaskInstance parentInstance = listWFTaskInstance.OrderByDescending(s => s.EndDT).Where(s => s.WFTaskInstanceType != EnumWFTaskInstanceType.System).FirstOrDefault();

                    #region 创建节点实例
                    List<WFTaskInstance> listTasks = new List<WFTaskInstance>();
                    // The record is written as already finished, with StartDT and EndDT both set
                    // to now, status 完成 and a fixed approval text, so it shows in the history
                    // without waiting for anyone.
                    WFTaskInstance wfTaskInstance = new WFTaskInstance()
                    {
                        StartDT = DateTime.Now,
                        EndDT = DateTime.Now,
                        BookMark = "",
                        PreWFTaskInstanceID = "",
                        WFTaskInstanceID = System.Guid.NewGuid().ToString(),
                        Description = "",
                        WFTaskInstanceCode = TaskTmpName,
                        WFInstanceID = context.WorkflowInstanceId.ToString(),
                        WFTaskInstanceName =TaskTmpName,
                        WFTaskInstanceStatus = EnumWFStatus.完成,
                        SuccessMsg = "同意",
                        ApprovalOpinion = "同意" ,
                        WFTaskTemplateID=TaskTmpID,
                        DutyID = context.GetValue(Duty),
                        OrgID = context.GetValue(Department),
                        UserID = context.GetValue(Person),
                        PWFTaskInstanceID = parentInstance.PWFTaskInstanceID,
                        WFTaskInstanceType = EnumWFTaskInstanceType.System
                    };
                    #endregion

                    #region 获取路由值, 赋值到任务实例的结论字段
                    // Routes are read in ascending ListOrder and added to the dictionary in that
                    // order.
                    List<WFRouteExpression> listWFRoute = BPMObjectManager.ManagerInstance().GetWFRouteExpressions(TaskTmpID).OrderBy(f=>f.ListOrder).ToList();

                    // The form items of the whole workflow instance are the data the route
                    // expressions are evaluated against.
                    IEnumerable<FormTemplateItem> listFormTemplateItems = FormObjectManager.ManagerInstance().GetFormTemplateItemInWFByWFInstanceID(context.WorkflowInstanceId.ToString());
                    Dictionary<string, string> dictionaryRoutes = new  Dictionary<string, string>();
                    foreach (WFRouteExpression routeExpression in listWFRoute)
                    {
                        // The expression text is the dictionary key. If two routes of the template
                        // have the same expression, Add throws ArgumentException, and the catch
                        // below rewraps it.
                        dictionaryRoutes.Add(routeExpression.RouteExpression, routeExpression.RouteValue);
                    }
                    // GetExpressionValue is an extension method on the route dictionary. Its
                    // result is used as given, both as the routing output and as the task's
                    // Description.
                    string readRouteValue = dictionaryRoutes.GetExpressionValue(listFormTemplateItems);
                    #endregion

                    #region 返回给分支操作判断db
                    // Whatever reads SignSummaryResult later in the workflow picks the branch from
                    // this value.
                    context.SetValue(SignSummary, readRouteValue);
                    wfTaskInstance.Description = readRouteValue;
                    listTasks.Add(wfTaskInstance);
                    // The route value is copied into Description before saving, so the stored
                    // history shows which branch was taken.
                    BPMObjectManager.ManagerInstance().AddTasks(listTasks, true);
                    #endregion
                }

            }
            catch (Exception ex)
            {
                // The new exception carries only the message and stack trace text of the original,
                // not its type or InnerException. Callers therefore see a plain Exception.
                throw new Exception(ex.Message + ex.StackTrace);
            }
        }


        #region IActivityTemplateFactory 成员

        /// <summary>
        /// The designer calls this each time the template is dropped. Each copy gets a new GUID as
        /// TaskTmpID, which is the key Execute uses to load route expressions.
        /// </summary>
        public Activity Create(System.Windows.DependencyObject target)
        {

            // With the counter at 2, the next drop sets it to 3 and names the activity "分支判断3".
            count++;
            return new CYSwitchActivity()
            {
                TaskTmpName = "分支判断" + count.ToString(),
                TaskTmpID =System.Guid.NewGuid().ToString(),
                TimeLimit = 0,
                TimeLimitUnit = "天"
            };
        }

        #endregion
    }
}
