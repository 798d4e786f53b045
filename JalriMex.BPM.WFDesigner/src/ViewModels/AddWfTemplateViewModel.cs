/*
 * Editor for a new workflow template. The base class receives a fresh model with a new GUID id,
 * version 1.0.0, status 1 and the empty-workflow XAML. Save inserts the template instead of
 * updating it, then publishes it twice.
 */
using System;
using JalriMex.BPM.WFDesigner.Helper;
using JalriMex.BPM.WFDesigner.Models;
using JalriMex.Utility;

namespace JalriMex.BPM.WFDesigner.ViewModels
{
    /// <summary>
    /// 新建流程模板：保存后通知流程列表添加，并在设计器中打开
    /// </summary>
    public class AddWfTemplateViewModel : EditWfTemplateViewModel
    {
        public AddWfTemplateViewModel()
            : base(new WFTemplateModel { WFTemplateID = Guid.NewGuid().ToString(), WFTemplateVer = "1.0.0", WFTemplateStatus = 1, WFTemplateData = FileHelper.EmptyWorkflow })
        {
        }

        protected override void Save()
        {
            // The same current user is recorded as both creator and checkout holder, and the same
            // department is recorded for both.
            wfTemplate.CreateUserID = wfTemplate.SignOutUserID = UserId;
            wfTemplate.CreateDeptID = wfTemplate.SignOutDeptID = User.OrgID;
            wfTemplate.OrgName = GetLegalOrgName();
            wfTemplate.CreateDT = DateTime.Now;
            BpmManager.AddWFTemplates(wfTemplate.ToWFTemplateWrapper());
            // Publishing happens only after AddWFTemplates returns. If the insert throws, SaveCmd
            // shows the error and nothing is published. The Add-tagged tuple goes out first, then
            // the bare model.
            Publish(new Tuple<WFTemplateModel, Operation>(wfTemplate, Operation.Add));
            Publish(wfTemplate);
        }
    }
}
