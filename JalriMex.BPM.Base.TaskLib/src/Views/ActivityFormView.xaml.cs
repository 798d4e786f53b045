/*
 * Code-behind for the node form item page; it only loads its XAML, which is bound to FormVM.
 */
using System.Windows;
using System.Windows.Controls;
using JalriMex.BPM.Base.TaskLib.ViewModels;

namespace JalriMex.BPM.Base.TaskLib.Views
{
    /// <summary>
    /// 节点表单项信息维护页面
    /// </summary>
    public partial class ActivityFormView : UserControl
    {
        public ActivityFormView()
        {
            InitializeComponent();
        }
    }
}
