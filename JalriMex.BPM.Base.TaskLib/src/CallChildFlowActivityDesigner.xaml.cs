/*
 * Designer code-behind that opens the activity settings dialog for the task template in the model
 * item's TaskTmpID property, once that template has been saved. A double-click opens it anywhere,
 * and a single click opens it unless it lands on the WrapPanel itself. The grandparent item's type
 * selects parallel multi-instance mode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xaml;
using JalriMex.BPM.Base.TaskLib.ViewModels;
using JalriMex.BPM.Base.TaskLib.Views;
using JalriMex.Utility;
using JalriMex.AuthorizationManager;
using System.Activities.Presentation.Model;
using System.Activities.Statements;
using JalriMex.BPMObject;
using JalriMex.FormObject;
using JalriMex.AuthorizationObject;
using JalriMex.RennoVel;

namespace JalriMex.BPM.Base.TaskLib
{
    public partial class CallChildFlowActivityDesigner
    {
        public CallChildFlowActivityDesigner()
        {
            InitializeComponent();
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is WrapPanel && e.ClickCount < 2)
            { return; }

            string xamlPath = ModelItem.Properties["TaskTmpID"].Value.ToString();

            //判断上级模板类型：平行还是串行
            bool isParallelMulti = false;
            // Parallel only when the grandparent is a ParallelForEach over Approver or WFStatus;
            // otherwise serial.
            if (ModelItem.Parent.Parent.ItemType.Equals(typeof(ParallelForEach<Approver>)) || ModelItem.Parent.Parent.ItemType.Equals(typeof(ParallelForEach<WFStatus>)))
            {
                isParallelMulti = true;
            }
            if (!BaseViewModel.IsTaskTemplateSaved(xamlPath))
            {
                MessageBoxHelper.ShowInfoMessage("请先保存流程模板,再进行配置！");
                return;
            }
            // This opens the same dialog as the approve and sign designers, but with three extra
            // true arguments.
            ActivitySettingMainView activitySetting = new ActivitySettingMainView(xamlPath, isParallelMulti, true, true, true);
            activitySetting.ShowDialog();
        }
    }
}
