/*
 * Defines a code activity that records a countersign summary task and outputs the aggregated
 * signing result. CacheMetadata binds the activity's arguments to workflow variables by name. When
 * the workflow engine is running, Execute looks up the current workflow instance and its tasks and
 * finds the most recently ended non-summary task. If that task has a parent, Execute adds a
 * completed summary task under the same parent and returns the summary result for that parent and
 * this template. Otherwise it outputs "继续".
 */
using System;
using System.Activities;
using System.Windows;
using Microsoft.VisualBasic.Activities;
using System.ComponentModel;
using JalriMex.BPMObject;
using System.Linq;
using System.Collections.Generic;
using System.Activities.Presentation;
using JalriMex.BPM.ObjectManager;
using JalriMex.ApplicationServices;
using JalriMex.BPM.Engine;
using JalriMex.FormObject;
using JalriMex.CustomExpression;

namespace JalriMex.BPM.Base.TaskLib
{
    /// <summary>
    /// 说明：会签汇总节点
    /// </summary>
    [Designer(typeof(SignActivity))]
    public class SignSummaryActivity : CodeActivity,IActivityTemplateFactory
    {
         #region 属性

         [Category("04 节点信息"), Description(".."), Browsable(false)]
         public string TaskTmpID { get; set; }
         #region 节点编号重生成
         static SignSummaryActivity()
         {
             
         }
         /// <summary>
         /// Shared across all instances and incremented on every Create call, so toolbox-created
         /// nodes get names like "汇总结果1", "汇总结果2", and so on; the lock-free increment is
         /// unsynchronized and its value is not persisted.
         /// </summary>
         public static int count;

         /// <summary>
         /// Toolbox factory that returns a new node with a fresh GUID as its task template ID, a
         /// zero time limit in days, and a numbered default name.
         /// </summary>
         public Activity Create(DependencyObject target)
         {
             count++;
             return new SignSummaryActivity()
             {
                 TaskTmpName = "汇总结果"+ count.ToString(), TaskTmpID = Guid.NewGuid().ToString(),
                 TimeLimit = 0,
                 TimeLimitUnit = "天"
             };
         }
         [Category("04 节点信息"), Browsable(false), Description("..")]
         public string WFTmpID { get; set; }
         #endregion

         [Browsable(false), Category("04 节点信息"), Description("..")]
         public string Description { get; set; }

         [DisplayName("任务模板编码"), Category("04 节点信息"), Browsable(false), Description("..")]
         public string TaskTmpCode { get; set; }

         [DisplayName("任务模板名称"), Category("04 节点信息"), Browsable(false), Description("..")]
         public string TaskTmpName { get { return DisplayName; } set { DisplayName = value; } }

         [DisplayName("时限单位"), Category("04 节点信息"), Browsable(false), Description("..")]
         public string TimeLimitUnit { get; set; }

         [Browsable(false), Category("04 节点信息"), Description("..")]
         public int TimeLimit { get; set; }

         [Category("04 节点信息"), Browsable(false), Description("..")]
         public string OverTimeOperate { get; set; }

         [Browsable(false), Category("04 节点信息"), Description("..")]
         public string IsJumpSelf { get; set; }

         [Browsable(false), Category("04 节点信息"), Description("..")]
         public string timelimitUnitNode { get; set; }
         
         [Category("04 节点信息"), Browsable(false), Description("..")]
         public string TaskTmpStatus { get; set; }

         [Browsable(false), Category("04 节点信息"), Description("..")]
         public bool IsValid { get; set; }

         #region 活动实体

         /// <summary>
         /// 部门
         /// </summary>
         [DisplayName("部门"), Category("03 上下文权限"), Browsable(false), Description("..")]
         public InArgument<string> Department { get; set; }

         /// <summary>
         /// 人员
         /// </summary>
         [DisplayName("人员"), Category("03 上下文权限"), Browsable(false), Description("..")]
         public InArgument<string> Person { get; set; }

         /// <summary>
         /// 职责
         /// </summary>
         [DisplayName("职责"), Category("03 上下文权限"), Browsable(false), Description("..")]
         public InArgument<string> Duty { get; set; }

         /// <summary>
         /// 任务类型
         /// </summary>
         [DisplayName("任务类型"), Category("03 上下文权限"), Browsable(false), Description("..")]
         public InArgument<EnumWFTaskInstanceType> TaskType { get; set; }

         /// <summary>
         /// 父级任务编号
         /// </summary>
         [DisplayName("父级任务编号"), Category("01 传入绑定"), Browsable(false), Description("..")]
         public InArgument<string> ParentWFTaskID { get; set; }

         /// <summary>
         /// 汇总结果
         /// </summary>
         [DisplayName("汇总结果"), Category("02 传出绑定"), Browsable(false), Description("..")]
         public OutArgument<string> SignSummary { get; set; }

         /// <summary>
         /// 其他权限列表
         /// </summary>
         [DisplayName("其他权限列表"), Category("02 传出绑定"), Browsable(false), Description("..")]
         public OutArgument<List<WFStatus>> OtherPermissionList { get; set; }

         #endregion

         #endregion
         #region 直接在节点属性写代码
         /// <summary>
         /// Wires arguments to workflow variables before the runtime registers them; these
         /// expressions only resolve if the workflow declares variables with these names.
         /// </summary>
         protected override void CacheMetadata(CodeActivityMetadata metadata)
         {
             VisualBasicValue<string> vbv = new VisualBasicValue<string>();
             vbv.ExpressionText = "ParentWFtaskInstanceID";
             // ParentWFTaskID is always replaced, so any binding set in the designer is discarded.
             ParentWFTaskID = vbv;
             // The two output bindings get defaults only when null, so bindings set in the
             // designer are kept.
             if (SignSummary == null)
             {
                 VisualBasicReference<string> vbr = new VisualBasicReference<string>();
                 vbr.ExpressionText = "SignSummaryResult";
                 SignSummary = vbr;
             }
             if (OtherPermissionList == null)
             {
                 VisualBasicReference<List<WFStatus>> vbr = new VisualBasicReference<List<WFStatus>>();
                 vbr.ExpressionText = "OtherPermission";
                 OtherPermissionList = vbr;
             }

             // Runs after the assignments so the base reflection sees and registers the arguments
             // just created.
             base.CacheMetadata(metadata);
         }
         protected override void Execute(CodeActivityContext context)
         {
             try
             {
                 // When the engine is not running, for example outside a live run, no tasks are
                 // touched and the result is simply "继续".
                 if (WorkflowEngineManager.isRun == true)
                 {
                     //获取当前的流程实例
                     WFInstance wfInstance = BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(context.WorkflowInstanceId.ToString()).First();
                     //获取当前节点所有任务
                     List<WFTaskInstance> tasks = BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(context.WorkflowInstanceId.ToString()).ToList();
                     // Sorts by EndDT latest first and skips summary tasks, so a summary task
                     // recorded earlier cannot be picked as the current task.
                     WFTaskInstance currentTask = tasks.OrderByDescending(s => s.EndDT).Where(s => s.WFTaskInstanceType != EnumWFTaskInstanceType.SignSum).FirstOrDefault();
                     // A summary is recorded only when the instance has no IgnoreWFTaskTemplateID,
                     // a current task exists, and that task has a parent; any failed condition
                     // falls through to "继续".
                     if (string.IsNullOrEmpty(wfInstance.IgnoreWFTaskTemplateID) && currentTask != null && string.IsNullOrEmpty(currentTask.PWFTaskInstanceID) == false)
                     {
                         #region 茶思屋算法
                         // A single task, already marked complete with approval "同意", shares the
                         // current task's parent and takes its duty, department and user from the
                         // context arguments.
                         List<WFTaskInstance> signStatusList = new List<WFTaskInstance>() 
                            { 
                               new WFTaskInstance() 
                               { 
                                 StartDT=DateTime.Now,
                                 EndDT=DateTime.Now,
                                 BookMark="", 
                                 PreWFTaskInstanceID="", 
                                 WFTaskInstanceID=Guid.NewGuid().ToString(),
                                 Description="",
                                 WFTaskInstanceCode=TaskTmpName,
                                 WFInstanceID=context.WorkflowInstanceId.ToString(),
                                 WFTaskInstanceName=TaskTmpName,
                                 WFTaskInstanceStatus=EnumWFStatus.完成,
                                 SuccessMsg="同意",
                                 ApprovalOpinion="同意",
                                 WFTaskTemplateID=TaskTmpID,
                                 DutyID=context.GetValue(this.Duty),
                                 OrgID=context.GetValue(this.Department),
                                 UserID=context.GetValue(this.Person),
                                 PWFTaskInstanceID=currentTask.PWFTaskInstanceID,
                                 WFTaskInstanceType=EnumWFTaskInstanceType.SignSum//注意签署正常签署类型是signsum
                               }
                            };
                         #endregion
                         // The summary task is stored before the result is queried, so the query
                         // runs with this summary already in place.
                         BPMObjectManager.ManagerInstance().AddTasks(signStatusList, false);
                         // 获取汇总结果
                         string result = BPMObjectManager.ManagerInstance().GetSignSummaryResult(currentTask.PWFTaskInstanceID, TaskTmpID);
                         // The aggregate for the parent task and this template becomes the
                         // SignSummary output, which by default is bound to the SignSummaryResult
                         // variable.
                         context.SetValue(SignSummary, result);
                     }
                     else
                     {
                         context.SetValue(SignSummary, "继续");
                     }
                 }
                 else
                 {
                     context.SetValue(SignSummary, "继续");
                 }
             }
             catch (Exception exp)
             {
                 // Any failure becomes a new plain Exception whose message is the original message
                 // followed by its stack trace.
                 throw new Exception(exp.Message+exp.StackTrace);
             }
         }
         #endregion
    }
}
