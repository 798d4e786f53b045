/*
 * Designer code-behind that, on a double-click of its image, opens the expression window for the
 * task template in the model item's TaskTmpID property, once that template has been saved.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xaml;
using JalriMex.BPM.Base.TaskLib.ViewModels;
using JalriMex.BPM.Base.TaskLib.Views;
using JalriMex.Utility;
using JalriMex.AuthorizationManager;
using JalriMex.CustomExpression;

namespace JalriMex.BPM.Base.TaskLib
{
    public partial class CYSwitchDesigner
    {
        public CYSwitchDesigner()
        {
            InitializeComponent();
        }

        private void Image_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Every single click is ignored, whichever element received it.
            if (e.ClickCount < 2)
            { return; }

            string taskXamlPath = ModelItem.Properties["TaskTmpID"].Value.ToString();
            // An unsaved template only gets an info message, and the window is not opened.
            if (!BaseViewModel.IsTaskTemplateSaved(taskXamlPath))
            {
                MessageBoxHelper.ShowInfoMessage("请先保存流程模板,再进行配置！");
                return;
            }
            ExpressionWindow w = new ExpressionWindow(taskXamlPath);
            w.ShowDialog();

        }
    }
}
