/*
 * View model for a template's property dialog. The constructor copies the editable fields into its
 * own properties and loads business types on a background task, selecting the one that matches the
 * model. Selecting a type then loads that type's form templates on another task. Edits stay in the
 * view-model until SaveCmd validates them, writes them onto the shared model and calls the
 * overridable Save; by default Save updates the template. The dialog closes with DialogResult true
 * only when Save does not throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using JalriMex.BPM.Base.TaskLib.ViewModels;
using JalriMex.BPM.WFDesigner.Models;
using JalriMex.BPMObject;
using JalriMex.FormObject;

namespace JalriMex.BPM.WFDesigner.ViewModels
{
    /// <summary>
    /// 流程模板属性（名称、编码、业务类别、表单模板、说明）的编辑；确定时写回模板并保存
    /// </summary>
    public class EditWfTemplateViewModel : BaseViewModel
    {
        /// <summary>
        /// This model is shared with the caller. SaveCmd writes the fields onto it before Save
        /// runs, so the model already holds the edits even if Save then throws.
        /// </summary>
        protected readonly WFTemplateModel wfTemplate;
        private string error;
        private WFBisType selectedBisType;
        private List<WFBisType> bisTypeList;
        private List<FormTemplate> formTemplateList;

        public EditWfTemplateViewModel(WFTemplateModel wfTemplate)
        {
            this.wfTemplate = wfTemplate;
            WFTemplateName = wfTemplate.WFTemplateName;
            WFTemplateCode = wfTemplate.WFTemplateCode;
            Description = wfTemplate.Description;
            FormTemplateID = wfTemplate.FormTemplateID;
            // Until this task finishes, BisTypeList and SelectedBisType stay null, and SaveCmd
            // reports a missing business type.
            Task.Factory.StartNew(() =>
            {
                BisTypeList = BpmManager.GetAllWFBisTypes().Select(f => f.OriginalWFBusinessType).ToList();
                // FirstOrDefault gives null when no loaded type has the model's WFBisTypeID, as
                // for a new template; the user must then pick one.
                SelectedBisType = BisTypeList.FirstOrDefault(f => f.WFBisTypeID == wfTemplate.WFBisTypeID);
            });
        }

        public string WFTemplateName { get; set; }
        public string WFTemplateCode { get; set; }
        public string Description { get; set; }
        public string FormTemplateID { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string Error
        {
            get { return error; }
            set { error = value; RaisePropertyChanged(() => Error); }
        }

        public List<WFBisType> BisTypeList
        {
            get { return bisTypeList; }
            set { bisTypeList = value; RaisePropertyChanged(() => BisTypeList); }
        }

        /// <summary>
        /// 选中的业务类别；改变时重新加载该类别的表单模板
        /// </summary>
        public WFBisType SelectedBisType
        {
            get { return selectedBisType; }
            set
            {
                selectedBisType = value;
                RaisePropertyChanged(() => SelectedBisType);
                // A null selection skips the reload and leaves the previous FormTemplateList in
                // place.
                if (value != null)
                {
                    Task.Factory.StartNew(() =>
                    {
                        FormTemplateList = BpmManager.GetFormTemplateByBisTypeID(value.WFBisTypeID).Select(f => f.OriginalFormTemplate).ToList();
                        // FormTemplateID is raised again after the new list arrives, so a bound
                        // selector can match the kept id against the new items.
                        RaisePropertyChanged(() => FormTemplateID);
                    });
                }
            }
        }

        public List<FormTemplate> FormTemplateList
        {
            get { return formTemplateList; }
            set { formTemplateList = value; RaisePropertyChanged(() => FormTemplateList); }
        }

        private DelegateCommand<Window> saveCmd;
        /// <summary>
        /// 确定：名称和业务类别必填
        /// </summary>
        public DelegateCommand<Window> SaveCmd
        {
            get
            {
                // The command is created on first access and cached. Checks run in order, name
                // first, and only the first failure is shown in Error.
                return saveCmd ?? (saveCmd = new DelegateCommand<Window>(win =>
                {
                    if (string.IsNullOrWhiteSpace(WFTemplateName))
                    {
                        Error = "请输入流程模板名称。";
                        return;
                    }
                    if (SelectedBisType == null)
                    {
                        Error = "请选择业务类别。";
                        return;
                    }
                    wfTemplate.WFTemplateName = WFTemplateName;
                    wfTemplate.WFTemplateCode = WFTemplateCode;
                    wfTemplate.Description = Description;
                    wfTemplate.FormTemplateID = FormTemplateID;
                    wfTemplate.WFBisTypeID = SelectedBisType.WFBisTypeID;
                    wfTemplate.WFBisTypeName = SelectedBisType.WFBisTypeName;
                    try
                    {
                        Save();
                        // Setting DialogResult closes a window shown with ShowDialog and hands
                        // true back to the caller.
                        win.DialogResult = true;
                    }
                    catch (Exception ex)
                    {
                        // On failure the message is shown and the dialog stays open for another
                        // try.
                        Error = ex.Message;
                    }
                }));
            }
        }

        private DelegateCommand<Window> cancelCmd;
        public DelegateCommand<Window> CancelCmd
        {
            // Cancel closes without writing any edits to the model.
            get { return cancelCmd ?? (cancelCmd = new DelegateCommand<Window>(win => win.Close())); }
        }

        /// <summary>
        /// AddWfTemplateViewModel overrides this to insert the template instead of updating it.
        /// </summary>
        protected virtual void Save()
        {
            BpmManager.UpdateWFTemplate(wfTemplate.ToWFTemplateWrapper());
        }
    }
}
