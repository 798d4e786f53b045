using System;
using System.Windows;
using JalriMex.BPM.WFDesigner.Views;

namespace JalriMex.BPM.WFDesigner
{
    /// <summary>
    /// 流程设计器程序：先登录，登录成功后打开主窗体
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main()
        {
            App app = new App();
            // The login window closes before the main window opens, so the program must not end
            // with it.
            app.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            if (new LoginWindow().ShowDialog() == true)
            {
                app.ShutdownMode = ShutdownMode.OnMainWindowClose;
                app.MainWindow = new MainWindow();
                app.Run(app.MainWindow);
            }
        }
    }
}
