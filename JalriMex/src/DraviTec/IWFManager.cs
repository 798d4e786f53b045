/*
 * Declares the workflow contract: starting a workflow from a template with its instance, start,
 * next and other statuses, and form items, returning a Guid.
 */
using System;
using System.Collections.Generic;
using JalriMex.BPMObjectWrapper;
using JalriMex.BPMObject;
using JalriMex.FormObject;

namespace JalriMex.DraviTec
{
    public interface IWFManager
    {
        Guid StartWorkflow(string wfTemplateID, WFInstanceWrapper instance, WFStatusWrapper startStatus, WFStatusWrapper nextStatus, IEnumerable<WFStatusWrapper> otherStatusList, IEnumerable<FormTemplateItemWrapper> form);

    }
}
