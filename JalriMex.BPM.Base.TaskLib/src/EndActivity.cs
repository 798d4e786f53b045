/*
 * Closes a workflow run when it reaches its end node. It saves a completed System task named "完成"
 * with bookmark "end" and marks the instance 完成 with the current end time. It then calls
 * WFInstanceEndAfter and notifies the starting user through OA and IM when those integrations are
 * enabled. Everything is gated by WorkflowEngineManager.isRun, and failures are rethrown as a
 * plain Exception with the original message only.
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
using JalriMex.FormObject;
using JalriMex.ApplicationServices;
using System;
using JalriMex.BPMObjectWrapper;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.CustomExpression.Kernels;

namespace JalriMex.BPM.Base.TaskLib
{
    /// <summary>
    /// 结束节点的Activity
    /// </summary>
    [Designer(typeof(EndActivityDesigner))]
    public class EndActivity : NativeActivity
    {
        /// <summary>
        /// This argument is hidden in the designer, and Execute does not read it.
        /// </summary>
        [Browsable(false)]
        public InArgument<string> FlowTemplateName { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            Guid workflowInstanceID = context.WorkflowInstanceId;
            // The task is declared before the try so the OA/IM steps can put their send results
            // into its Description.
            WFTaskInstance wfTaskInstance = new WFTaskInstance();
            try
            {
                if (WorkflowEngineManager.isRun)
                {

                    #region 创建明细节点
                    List<WFTaskInstance> listTasks = new List<WFTaskInstance>();
                    wfTaskInstance.BookMark = "end";
                    wfTaskInstance.StartDT = DateTime.Now;
                    wfTaskInstance.WFTaskInstanceID = System.Guid.NewGuid().ToString();
                    wfTaskInstance.WFTaskInstanceName = "完成";
                    wfTaskInstance.WFTaskInstanceCode = "完成";
                    wfTaskInstance.WFTaskInstanceStatus = EnumWFStatus.完成;
                    wfTaskInstance.WFInstanceID = workflowInstanceID.ToString();
                    wfTaskInstance.Operator = "system";
                    wfTaskInstance.OperatorID = "system";
                    wfTaskInstance.Description = "system";
                    wfTaskInstance.PreWFTaskInstanceID = "";
                    wfTaskInstance.SuccessMsg = "system";
                    wfTaskInstance.EndDT = DateTime.Now;
                    wfTaskInstance.WFTaskInstanceType = EnumWFTaskInstanceType.System;                
                    wfTaskInstance.ApprovalOpinion = "system";
                    wfTaskInstance.UserID = "";
                    wfTaskInstance.DutyID = "";
                    wfTaskInstance.OrgID = "";
                    listTasks.Add(wfTaskInstance);
                    // The end task is written first. Each later step runs only if the earlier ones
                    // did not throw.
                    BPMObjectManager.ManagerInstance().AddTasks(listTasks,true);
                    #endregion

                    #region 更改流程实例状态为结束
                    WFInstance wfInstance = new WFInstance();
                    // FirstOrDefault takes the first record for this instance ID. The object
                    // created on the line above is replaced by this result.
                    wfInstance = BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(workflowInstanceID.ToString()).FirstOrDefault();
                    wfInstance.WFInstanceStatus = EnumWFStatus.完成;
                    wfInstance.EndDT = DateTime.Now;
                    List<WFInstance> listwstance = new List<WFInstance>();
                    listwstance.Add(wfInstance);
                    BPMObjectManager.ManagerInstance().UpdateWFInstances(listwstance);
                    //流程结束的发送OA、IM
                    BPMObjectManager.ManagerInstance().WFInstanceEndAfter(workflowInstanceID.ToString());
                    //for OA
                    if (AuthorizationManager.AuthorizationManager.ManagerInstance().IsOAIntegrated())
                    {
                        var loginUser = BPMObjectManager.ManagerInstance().GetStartUser(context.WorkflowInstanceId.ToString());
                        List<CYUser> listusers = new List<CYUser>() { loginUser };
                        if (listusers.Count > 0)
                        {
                            // The send result is stored with an "OA" prefix. If IM is also
                            // integrated, the IM result below replaces it.
                            wfTaskInstance.Description = "OA" + IOAService.SendResultMsg(listusers, wfTaskInstance.WFTaskInstanceID, loginUser.WFInstanceName);
                        }
                    }
                    //for IM
                    if (AuthorizationManager.AuthorizationManager.ManagerInstance().IsIMIntegrated())
                    {
                        var startUser = BPMObjectManager.ManagerInstance().GetStartUser(context.WorkflowInstanceId.ToString());
                        string[] userIds = new string[] { startUser.UserID };
                        if (userIds.Length > 0)
                        {
                            wfTaskInstance.Description = "IM" + IMService.SendEndWFIMMsg(userIds, startUser.WFInstanceName);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                            
                // The rethrow keeps only the message text, so the stack trace and type of the
                // original failure are not passed on.
                throw new Exception(ex.Message);
            }
        }
    }
}
