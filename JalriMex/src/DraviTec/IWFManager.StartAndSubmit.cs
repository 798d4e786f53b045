/*
 * Declares the workflow service contract with three calls: one starts an instance from a template
 * ID, with its statuses and form items, and returns a Guid, and two submit data.
 */
using System;
using System.Collections.Generic;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using System.Data.SqlClient;
using JalriMex.FormObject;

namespace JalriMex.DraviTec
{
    /// <summary>
    /// 工作流服务接口。
    /// </summary>
    public interface IWFManager
    {
        Guid StartWorkflow(string wfTemplateID,WFInstanceWrapper instance, WFStatusWrapper startStatus, WFStatusWrapper nextStatus, IEnumerable<WFStatusWrapper> otherStatusList,IEnumerable<FormTemplateItemWrapper> form);

        bool SubmitWorkflow(string taskInstanceID, Guid instanceGuid, string bookmarkName, SubmitDataWrapper submitData);

        /// <summary>
        /// Submits using the workflow instance ID alone, without a task instance, Guid or bookmark.
        /// </summary>
        bool submitWorkflowByWFInstanceID(string wfInstanceID, SubmitDataWrapper submitData);
    }
}
