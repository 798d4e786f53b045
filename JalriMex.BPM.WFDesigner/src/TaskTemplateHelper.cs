/*
 * Clones task templates under a new workflow template id and moves them to new ids, using a map
 * from each old task id to its new id. The same map serves two steps: ToWFTaskTemplateWrapper
 * gives each copied task its new id, and ReplaceTaskTemplateId rewrites the old ids inside a
 * task's XAML text. Pass both calls the same dictionary so that the copies and their XAML refer to
 * the same ids.
 */
namespace JalriMex.BPM.WFDesigner
{
    using System.Collections.Generic;
    using JalriMex.BPMObject;
    using JalriMex.BPMObjectWrapper;

    public static class TaskTemplateHelper
    {
        public static IEnumerable<WFTaskTemplateWrapper> ToWFTaskTemplateWrapper(this IEnumerable<WFTaskTemplate> wftaskList, string wfTemplateId, IDictionary<string, string> IdKeyDict)
        {
            foreach (var task in wftaskList)
            {
                // The dictionary lookup throws KeyNotFoundException when a task's id is missing
                // from the map. Because this is a lazy iterator, that only happens once the result
                // is enumerated, and each enumeration builds new copies.
                yield return new WFTaskTemplateWrapper(task.Copy(wfTemplateId, IdKeyDict[task.WFTaskTemplateID]));
            }
        }

        /// <summary>
        /// 复制任务模板对象
        /// </summary>
        /// <param name="item"></param>
        /// <param name="wfTemplateId">流程模板Id</param>
        /// <param name="idKey">新ID</param>
        private static WFTaskTemplate Copy(this WFTaskTemplate item, string wfTemplateId, string idKey)
        {
            // The source's id goes into InheritWFTaskTemplateID, so each copy records which task
            // template it came from. The remaining listed fields are assigned directly from the
            // source.
            return new WFTaskTemplate
            {
                WFTemplateID = wfTemplateId,//指向流程模板Id
                WFTaskTemplateID = idKey,
                InheritWFTaskTemplateID = item.WFTaskTemplateID,
                ApprovalValue = item.ApprovalValue,
                Description = item.Description,
                DutyID = item.DutyID,
                DutyName = item.DutyName,
                EmployeeName = item.EmployeeName,
                Expand = item.Expand,
                IsDynamicNext = item.IsDynamicNext,
                IsDynamicSign = item.IsDynamicSign,
                IsJumpSelf = item.IsJumpSelf,
                IsRepeat = item.IsRepeat,
                IsValid = item.IsValid,
                OrgID = item.OrgID,
                OrgName = item.OrgName,
                OverTimeOperate = item.OverTimeOperate,
                PassPercentage = item.PassPercentage,
                SignCheck = item.SignCheck,
                Tag = item.Tag,
                TaskOption = item.TaskOption,
                TimeLimit = item.TimeLimit,
                TimeLimitUnit = item.TimeLimitUnit,
                UserID = item.UserID,
                OrgFormItems = item.OrgFormItems,
                WFTaskTemplateCode = item.WFTaskTemplateCode,
                WFTaskTemplateName = item.WFTaskTemplateName,
                WFTaskTemplateStatus = item.WFTaskTemplateStatus,
                WFTaskTemplateType = item.WFTaskTemplateType,
            };
        }

        public static string ReplaceTaskTemplateId(this string taskXaml, IDictionary<string, string> IdKeyDict)
        {
            foreach (var idkey in IdKeyDict)
            {
                // Replacement works on plain substrings, one key after another in the dictionary's
                // enumeration order. Every occurrence of an old id anywhere in the text is
                // replaced, not only where it appears as an id attribute.
                taskXaml = taskXaml.Replace(idkey.Key, idkey.Value);
            }
            return taskXaml;
        }
    }
}
