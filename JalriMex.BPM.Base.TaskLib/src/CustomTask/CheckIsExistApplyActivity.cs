/*
 * Workflow step that returns true when the running workflow instance already has a task of type
 * Apply. The tasks are looked up through the object manager by instance id. Create lets the
 * designer toolbox drop in a preconfigured copy.
 */
using System;
using System.Activities;
using System.Activities.Presentation;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using JalriMex.BPMObject;
using JalriMex.BPM.ObjectManager;

namespace JalriMex.CustomTask
{
    /// <summary>
    /// 检查申请是否存在：当前流程实例是否已有申请任务（流程发起时写入的Apply任务），结果供后续分支判断
    /// </summary>
    public class CheckIsExistApplyActivity : CodeActivity<bool>, IActivityTemplateFactory
    {
        [Browsable(true)]
        [Category("04 节点信息")]
        public string TaskTmpID { get; set; }

        protected override bool Execute(CodeActivityContext context)
        {
            // The runtime instance Guid is turned into a string, because the task store is queried
            // by string id.
            return BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(context.WorkflowInstanceId.ToString())
                .Any(t => t.WFTaskInstanceType == EnumWFTaskInstanceType.Apply);
        }

        public Activity Create(DependencyObject target)
        {
            // A new GUID is made each time the toolbox creates the activity, so every dropped node
            // gets its own TaskTmpID.
            return new CheckIsExistApplyActivity() { DisplayName = "检查申请", TaskTmpID = Guid.NewGuid().ToString() };
        }
    }
}
