/*
 * Designer code-behind that only loads its XAML content; it declares no handlers or state.
 */
using System.Windows.Controls;
using JalriMex.AuthorizationManager;
using JalriMex.BPM.Base.TaskLib.ViewModels;
using JalriMex.BPM.Base.TaskLib.Views;
using JalriMex.Utility;

namespace JalriMex.BPM.Base.TaskLib
{
    public partial class EndChildActivityDesigner
    {
        public EndChildActivityDesigner()
        {
            InitializeComponent();
        }
    }
}
