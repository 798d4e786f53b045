/*
 * Code-behind for the basic info page; it only loads its XAML, bound to ActivityInfoVM.
 */
using System.Windows;
using System.Windows.Controls;

namespace JalriMex.BPM.Base.TaskLib.Views
{
    /// <summary>
    /// 基本信息视图
    /// </summary>
    public partial class ActivityInfoView : UserControl
    {
        public ActivityInfoView()
        {
            InitializeComponent();
        }
    }
}
