/*
 * Designer code-behind whose constructor only loads the XAML markup; no handlers or model logic
 * are declared here, so any behaviour lives in the markup itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xaml;
using JalriMex.BPM.Base.TaskLib.ViewModels;
using JalriMex.BPM.Base.TaskLib.Views;
using JalriMex.Utility;
using JalriMex.AuthorizationManager;
using System.Activities.Presentation.Model;
using System.Activities.Statements;
using JalriMex.BPMObject;
using JalriMex.AuthorizationObject;
using JalriMex.RennoVel;

namespace JalriMex.BPM.Base.TaskLib
{
    public partial class EndActivityDesigner
    {
        public EndActivityDesigner()
        {
            InitializeComponent();
        }
    }
}
