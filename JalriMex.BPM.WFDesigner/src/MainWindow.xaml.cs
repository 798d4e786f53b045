/*
 * Builds the designer's main window. It binds a MainViewModel that is given the window itself,
 * fills the toolbox panel through a ToolBoxViewModel, and runs the load commands once the window
 * has loaded.
 */
using System.Windows;
using JalriMex.BPM.WFDesigner.ViewModels;

namespace JalriMex.BPM.WFDesigner
{
    /// <summary>
    /// 流程设计器主窗体：设计器、属性、错误列表、工具箱和流程模板列表
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// 最大化按钮的状态（按钮的Tag）
        /// </summary>
        public enum MainMenu
        {
            最大化,
            还原
        }

        public MainWindow()
        {
            InitializeComponent();
            // The window opens maximised, so the button first offers to restore.
            btnMax.Tag = MainMenu.还原;
            MainViewModel viewModel = new MainViewModel(this);
            this.DataContext = viewModel;
            new ToolBoxViewModel(toolBoxPanel);
            Loaded += (s, e) =>
            {
                viewModel.LoadedCmd.Execute(this);
                // Runs after LoadedCmd and receives the title bar and the maximise button together
                // as one object array.
                viewModel.BtnNormalLoadedCmd.Execute(new object[] { titleBar, btnMax });
            };
        }
    }
}
