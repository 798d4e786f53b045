/*
 * Opens the activity settings dialog for this activity's task template from the workflow designer
 * surface. A preview left-click handler reads the template ID from the model item and checks
 * whether the template has been saved. It also works out whether the activity sits directly inside
 * a ParallelForEach over approvers or workflow statuses, and passes that flag to the modal dialog.
 */
using System.Activities.Presentation;
using System.Windows.Controls;
using System;
using System.Windows.Input;
using JalriMex.BPM.Base.TaskLib.Views;
using JalriMex.Utility;

namespace JalriMex.BPM.Base.TaskLib
{
    /// <summary>
    /// 说明：环节权限及动态调整设计器
    /// </summary>
    public partial class AccreditationActivityDesigner : WorkflowViewElement
    {
        #region 初始化
        public AccreditationActivityDesigner()
        {
            this.InitializeComponent();  
        }
        #endregion

        #region 事件

        private void WrapPanel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click landing on the bare WrapPanel opens the dialog only on a double-click;
            // clicks on its child elements open it on a single click.
            if (e.OriginalSource is WrapPanel && e.ClickCount < 2)
            {
                return;
            }
            string taskTmpId = ModelItem.Properties["TaskTmpID"].Value.ToString();
            bool isIterationVisibility = false;
            // Parent.Parent is the grandparent model item, which is assumed to exist, so the flag
            // is true only when that grandparent is a ParallelForEach of Approver or of WFStatus.
            if (ModelItem.Parent.Parent.ItemType.Equals(typeof(System.Activities.Statements.ParallelForEach<FormObject.Approver>))
                || ModelItem.Parent.Parent.ItemType.Equals(typeof(System.Activities.Statements.ParallelForEach<BPMObject.WFStatus>)))
            { isIterationVisibility = true; }
            // An unsaved template is not configured; the user gets an info message and no dialog
            // opens.
            if (!ViewModels.BaseViewModel.IsTaskTemplateSaved(taskTmpId))  
            {
                MessageBoxHelper.ShowInfoMessage("请先保存流程模板,再进行配置！");
                return;
            }
            ActivitySettingMainView que = new ActivitySettingMainView(taskTmpId, isIterationVisibility);
            que.ShowDialog();      
        }
        #endregion
    }
}
