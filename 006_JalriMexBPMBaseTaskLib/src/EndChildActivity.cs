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
        /// <summary>
        /// On a callback subinstance, resumes the parent instance at its CallBackTag, submitting as
        /// "system". Otherwise it does nothing.
        /// </summary>
        protected override void Execute(CodeActivityContext context)
        {
             IEnumerable<WFInstance> wfInstance=BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(context.WorkflowInstanceId.ToString());
                if(wfInstance!=null && wfInstance.Count()>0)
                    {
                        WFInstance ins=wfInstance.First();

                        if (ins != null && ins.IsCallBack && ins.IsSubWFInstance)
                        {
                            // First() throws if the parent instance record is missing.
                            WFInstance handleWftask = BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(ins.PWFInstanceID).First();

                            SubmitData data=new SubmitData();
                            data.SubmitStatus.EmployeeName = "system";

                            //调用父级节点，进行回调操作
                            WorkflowEngineManager.submitWorkflow(handleWftask.WFTemplateData,Guid.Parse(ins.PWFInstanceID),ins.CallBackTag,data);
                        }

                    }
        }
    }
}
