/*
 * Code-behind for the approval settings page: it loads its XAML and keeps the selected tree item
 * visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace JalriMex.BPM.Base.TaskLib.Views
{
    /// <summary>
    /// 流程审批配置文件
    /// </summary>
    public partial class ActivityApproveView : UserControl
    {
        public ActivityApproveView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Scrolls the selected TreeViewItem into view; senders of any other type are ignored.
        /// </summary>
        void TreeItemSelected(Object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = sender as TreeViewItem;
            if (tvi != null)
            {
                tvi.BringIntoView();
            }
        }
    }
}
