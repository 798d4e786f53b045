/*
 * Code-behind for the node option page; it only loads its XAML, bound to OptionVM.
 */
using System.Windows;
using System.Windows.Controls;

namespace JalriMex.BPM.Base.TaskLib.Views
{
    /// <summary>
    /// 节点选项信息维护管理页面
    /// </summary>
    public partial class ActivityOptionView : UserControl
    {
        public ActivityOptionView()
        {
            InitializeComponent();
        }
    }
}
