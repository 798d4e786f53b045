/*
 * Base dialog window: it is fixed-size, hidden from the taskbar, owned by and centred over the
 * application's main window, and uses the library's icon.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace JalriMex.BPM.Base.TaskLib.Views
{
    public class BaseWindow:Window
    {
        public BaseWindow()
        {
            this.MinHeight = 100;
            this.MinWidth = 100;
            ShowInTaskbar = false;
            ResizeMode = ResizeMode.NoResize;
            WindowState = System.Windows.WindowState.Normal;
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            WindowStyle = System.Windows.WindowStyle.ThreeDBorderWindow;
            // The owner must be set because CenterOwner positions the window relative to it.
            this.Owner = Application.Current.MainWindow;

            // Pack URI loading app.ico from this assembly's Resource folder.
            Uri uri = new Uri("pack://application:,,,/JalriMex.BPM.Base.TaskLib;component/Resource/app.ico");
            this.Icon = new BitmapImage(uri);
        }
    }
}
