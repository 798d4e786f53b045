/*
 * Turns workflow template models into wrapped WFTemplate objects and makes field-by-field copies
 * of models. Both ToWFTemplateWrapper overloads convert through Convert2WFtemplate, and Copy
 * assigns the same list of fields from model to model. Unlike the task copy in TaskTemplateHelper,
 * neither conversion changes the template id.
 */
namespace JalriMex.BPM.WFDesigner
{
    using System.Activities.Presentation.Model;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using JalriMex.Utility;
    using JalriMex.BPMObject;
    using JalriMex.BPM.WFDesigner.Models;
    using JalriMex.BPMObjectWrapper;

    public static class WFTemplateHelper
    {
        public static IEnumerable<WFTemplateWrapper> ToWFTemplateWrapper(this IEnumerable<WFTemplateModel> tmlist)
        {
            foreach (var wf in tmlist)
            {
                // Conversion happens lazily, during enumeration, and each pass over the result
                // creates new WFTemplate and wrapper objects.
                yield return new WFTemplateWrapper(wf.Convert2WFtemplate());
            }
        }

        /// <summary>
        /// This overload yields a one-item sequence, so a single model can be passed wherever a
        /// sequence of wrappers is expected.
        /// </summary>
        public static IEnumerable<WFTemplateWrapper> ToWFTemplateWrapper(this WFTemplateModel wf)
        {
            yield return new WFTemplateWrapper(wf.Convert2WFtemplate());
        }

        private static WFTemplate Convert2WFtemplate(this WFTemplateModel wf)
        {
            // Property names here match one to one between the model and WFTemplate. A field added
            // to both types must also be added here and in Copy, or it is silently left at its
            // default.
            return new WFTemplate
            {
                WFTemplateName = wf.WFTemplateName,
                WFTemplateID = wf.WFTemplateID,
                CreateDeptID = wf.CreateDeptID,
                SignOutDeptID = wf.SignOutDeptID,
                CreateUserID = wf.CreateUserID,
                SignOutUserID = wf.SignOutUserID,
                WFTemplateData = wf.WFTemplateData,
                WFLoadXaml = wf.WFLoadXaml,
                FormTemplateID = wf.FormTemplateID,
                OrgName = wf.OrgName,
                WFTemplateVer = wf.WFTemplateVer,
                WFBisTypeID = wf.WFBisTypeID,
                WFTemplateCode = wf.WFTemplateCode,
                WFTemplateStatus = wf.WFTemplateStatus,
                IsValid = wf.IsValid,
                IsControlBudge = wf.IsControlBudge,
                CreateDT = wf.CreateDT,
                WFBisTypeName = wf.WFBisTypeName,
                Description = wf.Description
            };
        }

        /// <summary>
        /// 复制流程模板对象
        /// </summary>
        public static WFTemplateModel Copy(this WFTemplateModel wf)
        {
            // WFTemplateID is kept as it is, so the result is a separate object describing the
            // same template rather than a new template. Any property not assigned here keeps its
            // default value in the copy.
            return new WFTemplateModel
            {
                WFTemplateName = wf.WFTemplateName,
                WFTemplateID = wf.WFTemplateID,
                CreateDeptID = wf.CreateDeptID,
                SignOutDeptID = wf.SignOutDeptID,
                CreateUserID = wf.CreateUserID,
                SignOutUserID = wf.SignOutUserID,
                WFTemplateData = wf.WFTemplateData,
                WFLoadXaml = wf.WFLoadXaml,
                FormTemplateID = wf.FormTemplateID,
                OrgName = wf.OrgName,
                WFTemplateVer = wf.WFTemplateVer,
                WFBisTypeID = wf.WFBisTypeID,
                WFTemplateCode = wf.WFTemplateCode,
                WFTemplateStatus = wf.WFTemplateStatus,
                IsValid = wf.IsValid,
                IsControlBudge = wf.IsControlBudge,
                CreateDT = wf.CreateDT,
                WFBisTypeName = wf.WFBisTypeName,
                Description = wf.Description
            };
        }
    }
}
