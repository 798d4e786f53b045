/*
 * Creates a budget value version for the current workflow instance and records the step as an
 * already completed task row. Execute runs synchronously as a CodeActivity: it calls
 * BudgetManagement.CreateBudgeValueVer with the workflow instance ID and writes the boolean result
 * to SignSummary. It then builds one WFTaskInstance from the bound context arguments and the task
 * template, and saves it through BPMObjectManager.AddTasks. Create supplies designer defaults when
 * the activity is dropped onto a canvas.
 */
using System;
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
    [Designer(typeof(CreateBudgeVerActivityDesigner))]
    public class CreateBudgeVerActivity : CodeActivity, IActivityTemplateFactory
    {
        /// <summary>
        /// Unlike in the child-flow activity, these node-info properties are browsable, so the
        /// property grid shows and edits them; they hold plain values set at design time.
        /// </summary>
        [Browsable(true)]
        [Category("04 节点信息")]
        [Description("..")]
        public string TaskTmpID { get; set; }
        [Category("04 节点信息")]
        [Description("..")]
        [Browsable(true)]
        public string WFTmpID { get; set; }
        [Browsable(true)]
        [Description("..")]
        [Category("04 节点信息")]
        public string Description { get; set; }
        [Category("04 节点信息")]
        [Description("..")]
        [Browsable(true)]
        [DisplayName("任务模板编码")]
        public string TaskTmpCode { get; set; }
        [Category("04 节点信息")]
        [Description("..")]
        [DisplayName("任务模板名称")]
        [Browsable(true)]
        public string TaskTmpName { get { return DisplayName; } set { DisplayName = value; } }
        [Browsable(true)]
        [Description("..")]
        [Category("04 节点信息")]
        [DisplayName("时限单位")]
        public string TimeLimitUnit { get; set; }
        [Browsable(true)]
        [Category("04 节点信息")]
        [Description("..")]
        public int TimeLimit { get; set; }
        [Category("04 节点信息")]
        [Browsable(true)]
        [Description("..")]
        public string OverTimeOperate { get; set; }
        [Category("04 节点信息")]
        [Description("..")]
        [Browsable(true)]
        public string IsJumpSelf { get; set; }
        [Category("04 节点信息")]
        [Browsable(true)]
        [Description("..")]
        public string timelimitUnitNode { get; set; }
        [Category("04 节点信息")]
        [Description("..")]
        [Browsable(true)]
        public string TaskTmpStatus { get; set; }
        [Category("04 节点信息")]
        [Browsable(true)]
        [Description("..")]
        public bool IsValid { get; set; }
        /// <summary>
        /// 部门
        /// </summary>
        [Description("..")]
        [Browsable(true)]
        [DisplayName("部门")]
        [Category("03 上下文权限")]
        public InArgument<string> Department { get; set; }
        /// <summary>
        /// Department, Person and Duty supply the task row's OrgID, UserID and DutyID respectively.
        /// </summary>
        [Category("03 上下文权限")]
        [Description("..")]
        [Browsable(true)]
        [DisplayName("人员")]
        public InArgument<string> Person { get; set; }
        /// <summary>
        /// 职责
        /// </summary>
        [Category("03 上下文权限")]
        [DisplayName("职责")]
        [Description("..")]
        [Browsable(true)]
        public InArgument<string> Duty { get; set; }
        /// <summary>
        /// 任务类型
        /// </summary>
        [Description("..")]
        [DisplayName("任务类型")]
        [Browsable(true)]
        [Category("03 上下文权限")]
        public InArgument<EnumWFTaskInstanceType> TaskType { get; set; }

        /// <summary>
        /// 父级任务编号
        /// </summary>
        [DisplayName("父级任务编号")]
        [Category("01 传入绑定")]
        [Description("..")]
        [Browsable(true)]
        public InArgument<string> ParentWFTaskID { get; set; }

        /// <summary>
        /// 预算汇总结果
        /// </summary>
        [Category("02 传出绑定")]
        [DisplayName("汇总结果")]
        [Description("..")]
        [Browsable(true)]
        public OutArgument<Boolean> SignSummary { get; set; }

        /// <summary>
        /// Shared by every instance in the process and only incremented by Create, so default names
        /// run 预算汇总上报1, 预算汇总上报2 and so on.
        /// </summary>
        public static int count = 0;
        protected override void Execute(CodeActivityContext context)
        {
            try
            {
                // The budget version is created first and its boolean result goes straight into
                // SignSummary; the task row built below only records that this step ran.
                Boolean state = BudgetManagement.Instance.CreateBudgeValueVer(context.WorkflowInstanceId.ToString());
                context.SetValue(SignSummary, state);

                //创建一个任务记录 好知道流程的执行流程
                List<WFTaskInstance> instances = new List<WFTaskInstance>();
                WFTaskInstance instance = new WFTaskInstance();

                // Start and end are both set to now and the status is 完成, because the step
                // finishes inside this single call with no waiting.
                instance.StartDT = DateTime.Now;
                instance.EndDT = DateTime.Now;
                instance.BookMark = "";
                instance.PreWFTaskInstanceID = "";
                instance.WFTaskInstanceID = Guid.NewGuid().ToString();
                instance.Description = "";
                instance.SuccessMsg = "";
                instance.WFTaskInstanceCode = this.TaskTmpName;
                instance.WFInstanceID = context.WorkflowInstanceId.ToString();
                instance.WFTaskInstanceName = this.TaskTmpName;
                instance.WFTaskInstanceStatus = EnumWFStatus.完成;
                instance.WFTaskTemplateID = this.TaskTmpID;
                instance.DutyID = context.GetValue(Duty);
                instance.OrgID = context.GetValue(Department);
                instance.UserID = context.GetValue(Person);
                // Links the row to a parent task through the bound ParentWFTaskID.
                instance.PWFTaskInstanceID = context.GetValue(ParentWFTaskID);



                //判断 分配任务的类型 如果是会签任务则是会签任务
                List<WFTaskTemplate> ltaskTemplate = BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByIDs(this.TaskTmpID).ToList();
                WFTaskTemplate taskTemplate = ltaskTemplate.FirstOrDefault();
                // The template's type is the default, and the checks below replace it only when
                // TaskType is Countersign, Verify, SignSum or CallChildFolw. For example, template
                // type Verify with TaskType SignSum ends as SignSum, while any other TaskType
                // keeps the template's type.
                instance.WFTaskInstanceType = taskTemplate.WFTaskTemplateType;

                if (context.GetValue(TaskType) == EnumWFTaskInstanceType.Countersign)
                {
                    instance.WFTaskInstanceType = EnumWFTaskInstanceType.Countersign;
                }
                if (context.GetValue(TaskType) == EnumWFTaskInstanceType.Verify)
                {
                    instance.WFTaskInstanceType = EnumWFTaskInstanceType.Verify;
                }
                if (context.GetValue(TaskType) == EnumWFTaskInstanceType.SignSum)
                {
                    instance.WFTaskInstanceType = EnumWFTaskInstanceType.SignSum;
                }
                if (context.GetValue(TaskType) == EnumWFTaskInstanceType.CallChildFolw)
                {
                    instance.WFTaskInstanceType = EnumWFTaskInstanceType.CallChildFolw;
                }

                instance.ApprovalOpinion = "";

                instances.Add(instance);
                // Countersign and SignSum rows are saved with AddTasks' flag set to true, and
                // every other type with false; the SignSum row from the example above takes the
                // true branch.
                if (instance.WFTaskInstanceType == EnumWFTaskInstanceType.Countersign || instance.WFTaskInstanceType == EnumWFTaskInstanceType.SignSum)
                {
                    BPMObjectManager.ManagerInstance().AddTasks(instances, true);
                }
                else
                {
                    BPMObjectManager.ManagerInstance().AddTasks(instances, false);
                }
            }
            catch (Exception err)
            {
                // Rewraps any failure as a plain Exception carrying the original message and stack
                // trace, so the original exception type is not passed on.
                throw new Exception(err.Message + err.StackTrace);
            }

        }

        /// <summary>
        /// Designer factory: each drop gives a numbered display name, a new GUID as TaskTmpID, and
        /// a time limit of 0 in unit 天.
        /// </summary>
        public Activity Create(DependencyObject target)
        {
            count++;
            return new CreateBudgeVerActivity()
            {
                TaskTmpName = "预算汇总上报" + count,
                TaskTmpID = Guid.NewGuid().ToString(),
                TimeLimit = 0,
                TimeLimitUnit = "天"
            };
        }
    }
}
