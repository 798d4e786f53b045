/*
 * Hands control back to a parent workflow when a sub-workflow finishes. It loads this instance's
 * record, and only when the record is flagged both IsCallBack and IsSubWFInstance does it find the
 * parent's task with a matching bookmark. It then resumes the parent through
 * WorkflowEngineManager.submitWorkflowBySystem.
 */
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JalriMex.AuthorizationManager;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.Engine;
using JalriMex.BPM.ObjectManager;
using JalriMex.BPMObject;
using JalriMex.ApplicationServices;
using System;

namespace JalriMex.BPM.Base.TaskLib
{
    [Designer(typeof(EndChildActivityDesigner))]
    public class EndChildActivity : CodeActivity
    {
        protected override void Execute(CodeActivityContext context)
        {
             // An empty result or a null collection makes the activity finish without any
             // callback.
             IEnumerable<WFInstance> wfInstance=BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(context.WorkflowInstanceId.ToString());
                if(wfInstance!=null && wfInstance.Count()>0)
                    {
                        WFInstance ins=wfInstance.First();

                        if (ins != null && ins.IsCallBack && ins.IsSubWFInstance)
                        {
                            // The parent waits at CallBackTag on its pending "等待子流程" task.
                            WFTaskInstance waitTask = BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(ins.PWFInstanceID).First(t => t.BookMark == ins.CallBackTag && t.WFTaskInstanceStatus == EnumWFStatus.等待);

                            //调用父级节点，进行回调操作
                            WorkflowEngineManager.submitWorkflowBySystem(ins.PWFInstanceID, ins.CallBackTag, waitTask.WFTaskInstanceID);
                        }

                    }
        }
    }
}
