/*
 * Code-behind for the certification page; it only loads its XAML, which receives CertificationVM
 * as its DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace JalriMex.BPM.Base.TaskLib.Views
{
    /// <summary>
    /// ActivityCertification.xaml 的交互逻辑
    /// </summary>
    public partial class ActivityCertificationView : UserControl
    {
        public ActivityCertificationView()
        {
            InitializeComponent();
        }
    }
}
