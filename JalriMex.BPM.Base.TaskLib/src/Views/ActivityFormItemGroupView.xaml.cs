/*
 * Code-behind for the form item group bar; it only loads its XAML and has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace JalriMex.BPM.Base.TaskLib.Views
{
    /// <summary>
    /// ActivityFormItemGroup.xaml 的交互逻辑
    /// </summary>
    public partial class ActivityFormItemGroupView : UserControl
    {
        public ActivityFormItemGroupView()
        {
            InitializeComponent();
        }

    }
}
