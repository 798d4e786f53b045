/*
 * Designer code-behind whose constructor only loads the XAML markup; no logic is added here.
 */
using System.Windows.Controls;
using JalriMex.BPM.Base.TaskLib.ViewModels;
using JalriMex.BPM.Base.TaskLib.Views;
using JalriMex.Utility;
using JalriMex.AuthorizationManager;
using JalriMex.BPM.ObjectManager;

namespace JalriMex.BPM.Base.TaskLib
{
    public partial class RootPanelDesigner
    {
        public RootPanelDesigner()
        {
            InitializeComponent();
        }
    }
}
