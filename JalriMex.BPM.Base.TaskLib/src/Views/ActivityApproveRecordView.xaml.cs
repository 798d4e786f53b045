/*
 * Code-behind for the approval record page; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace JalriMex.BPM.Base.TaskLib.Views
{
    /// <summary>
    /// 流程审批配置文件
    /// </summary>
    public partial class ActivityApproveRecordView : UserControl
    {
        public ActivityApproveRecordView()
        {
            InitializeComponent();
        }
    }
}
