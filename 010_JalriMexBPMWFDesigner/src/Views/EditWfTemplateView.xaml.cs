using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using JalriMex.BPM.Services.API;
using JalriMex.FormObject.Interface;
using JalriMex.Shared.IToolBar;
using JalriMex.Service.UI;
using JalriMex.BPM.Model;
using System.Activities.Presentation;
using System.Activities.Presentation.Services;
using System.Activities.Presentation.Model;
using JalriMex.Utility;
using JalriMex.BPM.WFDesigner.ViewModels;
using JalriMex.BPM.Model.Interface;
using JalriMex.CustomTask;
using JalriMex.BPM.BPManager;
using Microsoft.Win32;
using Microsoft.CSharp;

namespace JalriMex.BPM.WFDesigner.Views
{
    public partial class EditWfTemplateView : System.Windows.Window
    {
        public EditWfTemplateView()
        {
            // This call creates named elements such as tblError, which are null before it. No
            // DataContext is set here, unlike in the add dialog.
            InitializeComponent();
            

        }
    }
}
