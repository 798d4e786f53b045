/*
 * Ends a workflow instance whose application is being withdrawn. It saves a completed System task
 * named "完成" with bookmark "end", then marks the instance 完成 with an end time. If the instance has
 * a parent instance, it sets that parent to 取消. It then notifies the starting user through OA and
 * IM when those integrations report as enabled. All of this is skipped when
 * WorkflowEngineManager.isRun is false, and any failure is rethrown as a plain Exception holding
 * only the original message.
 */
using System;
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

namespace JalriMex.BPM.Base.TaskLib
{
    /// <summary>
    /// 结束流程子流程的Activity
    /// </summary>
    [Designer(typeof(EndChildActivityDesigner))]
    public class CancelApplyActivity : NativeActivity
    {
        /// <summary>
        /// This argument is hidden from the property grid, and Execute never reads it. The instance
        /// acted on is always the one running this activity.
        /// </summary>
        [Browsable(false)]
        public InArgument<string> CancelWFInstanceID { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            Guid workflowInstanceID = context.WorkflowInstanceId;
            // The task object is created outside the try so the notification steps can later write
            // their results into its Description.
            WFTaskInstance wfTaskInstance = new WFTaskInstance();
            try
            {
                if (WorkflowEngineManager.isRun)
                {

                    #region 创建明细节点
                    List<WFTaskInstance> listTasks = new List<WFTaskInstance>();
                    // The record uses bookmark "end" and the "system" operator values, so it can
                    // be told apart from user tasks in the history.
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
                    // The end task is saved before the instance status changes. If the later steps
                    // throw, this task record has already been added.
                    BPMObjectManager.ManagerInstance().AddTasks(listTasks, true);
                    #endregion

                    #region 更改流程实例状态为结束
                    var wfInstancecoll = BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(context.WorkflowInstanceId.ToString());

                    WFInstance wfinstance = new WFInstance();
                    
                    // When no instance record is found, nothing past this point runs, so the
                    // status is not changed and no one is notified.
                    if (wfInstancecoll != null && wfInstancecoll.Count() > 0)
                    {
                        wfinstance = wfInstancecoll.First();
                        // Only the first matching record is updated, with its ID, status and end
                        // time set.
                        wfinstance.WFInstanceID = workflowInstanceID.ToString();
                        wfinstance.WFInstanceStatus = EnumWFStatus.完成;
                        wfinstance.EndDT = DateTime.Now;
                        List<WFInstance> listwstance = new List<WFInstance>();
                        listwstance.Add(wfinstance);
                        BPMObjectManager.ManagerInstance().UpdateWFInstances(listwstance);

                        //如果父流程实例ID不为空，则需要将父流程实例ID的状态给改变
                        if (string.IsNullOrEmpty(wfinstance.PWFInstanceID) == false)
                        {

                            WFInstance wfinstanceParent = new WFInstance();

                            // If the parent lookup returns nothing, the default WFInstance created
                            // above is used, carrying only the parent ID and the 取消 status into
                            // the update.
                            var wfInstanceParentcolltmp = BPMObjectManager.ManagerInstance().GetWFInstancesBywfInstanceID(wfinstance.PWFInstanceID);
                            
                            if (wfInstanceParentcolltmp.Count()>0)
                            {
                                wfinstanceParent = wfInstanceParentcolltmp.First();
                            }

                            wfinstanceParent.WFInstanceID = wfinstance.PWFInstanceID;
                            wfinstanceParent.WFInstanceStatus = EnumWFStatus.取消;
                            wfinstance.EndDT = DateTime.Now;
                            List<WFInstance> wfinstanceParentlist = new List<WFInstance>();
                            wfinstanceParentlist.Add(wfinstanceParent);
                            BPMObjectManager.ManagerInstance().UpdateWFInstances(wfinstanceParentlist);
                        }
                        //流程结束的发送OA、IM
                        //for OA
                        if (AuthorizationManager.AuthorizationManager.ManagerInstance().IsOAIntegrated())
                        {
                            var loginUser = BPMObjectManager.ManagerInstance().GetStartUser(context.WorkflowInstanceId.ToString());
                            List<CYUser> listusers = new List<CYUser>() { loginUser };
                            if (listusers.Count > 0)
                            {
                                // SendResultMsg receives this end task's ID and the instance name
                                // from the start-user record. Its return text is kept with an "OA"
                                // prefix.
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
                                // Only the start user's ID is sent, with the workflow instance
                                // name, and the result is kept with an "IM" prefix.
                                wfTaskInstance.Description = "IM" + IMService.SendEndWFIMMsg(userIds, startUser.WFInstanceName);
                            }
                        }
                    }
                    #endregion

                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is kept. The original stack trace and exception type are lost to
                // the caller.
                throw new Exception(ex.Message);
            }
        }
    }
}
