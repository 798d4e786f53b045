/*
 * Decides whether a task should be created for an org and duty by checking the workflow instance's
 * existing tasks, and finds a task waiting under a bookmark. Both read through the shared
 * BPMObjectManager instance; IsCreateTask may also write tasks back.
 */
namespace JalriMex.BPM.Base.TaskLib
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using JalriMex.BPMObject;
    using JalriMex.AuthorizationObject;

    using JalriMex.BPM.ObjectManager;

    public static class ActivityCommon
    {
        internal static bool IsCreateTask(string wfInstanceID, string taskTemplateID, string orgID, string dutyID)
        {
            bool returnValue = false;
            List<WFTaskInstance> creatingTasks = new List<WFTaskInstance>();
            IEnumerable<WFTaskInstance> tasks = BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(wfInstanceID);
            WFTaskTemplate taskTemplate = BPMObjectManager.ManagerInstance().GetWFTaskTemplatesByIDs(taskTemplateID).ToList().FirstOrDefault();

            // With no duty, any template type other than Apply or System allows creation at once,
            // skipping the check of existing tasks.
            if (string.IsNullOrEmpty(dutyID) && taskTemplate.WFTaskTemplateType != EnumWFTaskInstanceType.Apply  && taskTemplate.WFTaskTemplateType != EnumWFTaskInstanceType.System)
            {
                return true;
            }
            creatingTasks = tasks.Where(s => s.WFTaskTemplateID == taskTemplateID && s.OrgID == orgID && s.DutyID == dutyID).AsParallel().ToList();

            int i = 0;
            foreach (WFTaskInstance item in creatingTasks)
            {
                if (!string.IsNullOrEmpty(item.PWFTaskInstanceID))
                {
                    // A task counts only if exactly one CallChildFolw task shares its parent ID;
                    // otherwise its parent is reset to the instance ID. Tasks with an empty parent
                    // ID are never counted.
                    if (tasks.Where(p => p.PWFTaskInstanceID == item.PWFTaskInstanceID && p.WFTaskInstanceType == EnumWFTaskInstanceType.CallChildFolw).Count() == 1)
                    {
                        i++;
                    }
                    else
                    {
                        item.PWFTaskInstanceID = wfInstanceID;
                    }
                }
            }

            // No matching tasks gives 0 == 0, so true. With 3 matches and 2 counted, the list is
            // saved and false is returned.
            if (creatingTasks.Count() == i)
            {
                returnValue = true;
            }
            else
            {
                BPMObjectManager.ManagerInstance().UpdateWFTasks(creatingTasks);
            }

            return returnValue;
        }

        /// <summary>
        /// The instance's task that waits under the bookmark, or null.
        /// </summary>
        internal static WFTaskInstance GetWaitingTask(string wfInstanceID, string bookMark)
        {
            // If several tasks match, the first one returned is used.
            return BPMObjectManager.ManagerInstance().GetWFTasksByWFInstanceId(wfInstanceID).FirstOrDefault(s => s.BookMark == bookMark && s.WFTaskInstanceStatus == EnumWFStatus.等待);
        }
    }
}
