/*
 * Holds a workflow template's data in bindable form for the designer, filled either empty or field
 * by field from a WFTemplate. The name, id and IsValid setters compare against the stored value
 * and raise PropertyChanged only on a real change. The name and IsValid setters also raise
 * ShowTemplateName, a computed display string with no backing field. All remaining members are
 * plain auto-properties, so a bound view sees edits to them only when one of the notifying
 * properties changes.
 */
namespace JalriMex.BPM.WFDesigner.Models
{
    using System;
    using System.Activities.Presentation.Model;
    using System.Activities.Presentation.Services;

    using JalriMex.Utility;
    using JalriMex.Service.Utility;
    using JalriMex.BPM.WFDesigner.ViewModels;
    using JalriMex.BPMObject;
    using Microsoft.Practices.Prism.ViewModel;

    /// <summary>
    /// Bindable view-model form of a workflow template; only name, id and publication state raise
    /// change notifications, other properties do not.
    /// </summary>
    public class WFTemplateModel : NotificationObject
    {
        /// <summary>
        /// Leaves every string null and IsValid false; ShowTemplateName then formats the nulls as
        /// empty text, giving "-- [未发布]".
        /// </summary>
        public WFTemplateModel()
        {

        }

        /// <summary>
        /// Mirrors the mapping in WFTemplateHelper; the lists must be kept in step in both
        /// directions.
        /// </summary>
        public WFTemplateModel(WFTemplate wf)
        {
            // No handler can be subscribed yet while the constructor runs, so the events raised by
            // these setters reach no one and the order of assignments has no visible effect. A
            // null wf throws at this first access.
            this.WFTemplateName = wf.WFTemplateName;
            this.WFTemplateID = wf.WFTemplateID;
            this.CreateDeptID = wf.CreateDeptID;
            this.SignOutDeptID = wf.SignOutDeptID;
            this.CreateUserID = wf.CreateUserID;
            this.SignOutUserID = wf.SignOutUserID;
            this.WFTemplateData = wf.WFTemplateData;
            this.WFLoadXaml = wf.WFLoadXaml;
            this.FormTemplateID = wf.FormTemplateID;
            this.OrgName = wf.OrgName;
            this.WFTemplateVer = wf.WFTemplateVer;
            this.WFBisTypeID = wf.WFBisTypeID;
            this.WFBisTypeName = wf.WFBisTypeName;
            this.WFTemplateCode = wf.WFTemplateCode;
            this.WFTemplateStatus = wf.WFTemplateStatus;
            this.IsValid = wf.IsValid;
            this.IsControlBudge = wf.IsControlBudge;
            this.CreateDT = wf.CreateDT;
            this.Description = wf.Description;
        }

        /// <summary>
        /// _taskTplName backs WFTemplateName and _taskTplId backs WFTemplateID.
        /// </summary>
        private string _taskTplName;
        private string _taskTplId;

        public string WFTemplateName
        {
            get { return this._taskTplName; }
            set
            {
                // String inequality compares by value, so assigning equal text raises nothing,
                // while null versus "" still counts as a change.
                if (this._taskTplName != value)
                {
                    this._taskTplName = value;
                    this.RaisePropertyChanged(() => this.WFTemplateName);
                    // ShowTemplateName embeds the name, so its binding is refreshed here as well.
                    this.RaisePropertyChanged(() => this.ShowTemplateName);
                }
            }
        }
        public string WFTemplateID
        {
            get { return this._taskTplId; }
            set
            {
                if (this._taskTplId != value)
                {
                    this._taskTplId = value;
                    this.RaisePropertyChanged(() => this.WFTemplateID);
                }
            }
        }

        private bool _isValid;
        public bool IsValid
        {
            get { return this._isValid; }
            set
            {
                if (this._isValid != value)
                {
                    this._isValid = value;
                    this.RaisePropertyChanged(() => this.IsValid);
                    // ShowTemplateName depends on IsValid, so its change is raised too; changes to
                    // OrgName or WFTemplateVer do not refresh it.
                    this.RaisePropertyChanged(() => this.ShowTemplateName);
                }
            }
        }

        public string ShowTemplateName
        {
            get
            {
                // Display text shows publication state, e.g. "Org-Leave-1 [已发布]" for a published
                // template.
                var strIsvalid = this.IsValid ? "[已发布]" : "[未发布]";
                return string.Format("{0}-{1}-{2} {3}", this.OrgName, this.WFTemplateName, this.WFTemplateVer, strIsvalid);
            }
        }

        public string CreateDeptID { get; set; }
        public string SignOutDeptID { get; set; }
        public string CreateUserID { get; set; }
        public string SignOutUserID { get; set; }
        public string WFTemplateData { get; set; }
        public string WFLoadXaml { get; set; }
        public string FormTemplateID { get; set; }
        public string WFBisTypeID { get; set; }
        public string WFTemplateCode { get; set; }
        /// <summary>
        /// These two values feed ShowTemplateName but raise nothing, so they should be assigned
        /// before WFTemplateName or IsValid changes if a view is to show them.
        /// </summary>
        public string OrgName { get; set; }
        public string WFTemplateVer { get; set; }
        public DateTime? CreateDT { get; set; }
        public bool IsControlBudge { get; set; }
        public Int16 WFTemplateStatus { get; set; }
        public string WFBisTypeName { get; set; }
        public string Description { get; set; }
    }
}
