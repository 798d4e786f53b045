/*
 * Designer code-behind that opens the activity settings dialog for the task template named by the
 * model item's TaskTmpID property, but only after that template has been saved. A double-click
 * opens it anywhere, while a single click opens it only when it lands on a child element rather
 * than on the WrapPanel itself. The grandparent model item's type decides whether the dialog opens
 * in parallel multi-instance mode.
 */
using JalriMex.BPM.ObjectManager;
using JalriMex.BPM.Base.TaskLib.ViewModels;
using JalriMex.BPM.Base.TaskLib.Views;
using JalriMex.Utility;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JalriMex.BPMObject;
using JalriMex.FormObject;
using JalriMex.RennoVel;
using JalriMex.AuthorizationObject;
using System.Activities.Presentation.Model;
using JalriMex.AuthorizationManager;
using JalriMex.CustomExpression;
using System.Activities.Statements;
namespace JalriMex.BPM.Base.TaskLib
{
    public partial class ApproveActivity
    {
        public ApproveActivity()
        {
            InitializeComponent();
        }

        private void WrapPanel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is WrapPanel && e.ClickCount < 2)
            { return; }

            string xamlPath = ModelItem.Properties["TaskTmpID"].Value.ToString();

            //判断上级模板类型：平行还是串行
            bool isParallelMulti = false;
            // Only a ParallelForEach over Approver or WFStatus marks the activity as parallel; any
            // other grandparent type leaves it serial.
            if (ModelItem.Parent.Parent.ItemType.Equals(typeof(ParallelForEach<Approver>)) || ModelItem.Parent.Parent.ItemType.Equals(typeof(ParallelForEach<WFStatus>)))
            {
                isParallelMulti = true;
            }
            // The unsaved check comes after the path and mode are read, so an unsaved template
            // shows an info message and no dialog.
            if (!BaseViewModel.IsTaskTemplateSaved(xamlPath))
            {
                MessageBoxHelper.ShowInfoMessage("请先保存流程模板,再进行配置！");
                return;
            }
            ActivitySettingMainView activitySetting = new ActivitySettingMainView(xamlPath, isParallelMulti);
            activitySetting.ShowDialog();
        }
    }
}
