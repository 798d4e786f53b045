using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using JalriMex.BPM.Services.API;
using JalriMex.FormObject.Interface;
using JalriMex.Shared.IToolBar;
using JalriMex.Service.UI;
using JalriMex.BPM.Model;
using JalriMex.Utility;
using JalriMex.BPM.WFDesigner.ViewModels;
using JalriMex.BPM.Model.Interface;

namespace JalriMex.BPM.WFDesigner.Views
{
    public partial class AddWfTemplateView : System.Windows.Window
    {

        public AddWfTemplateView()
        {
            InitializeComponent();
            // Each dialog instance gets a fresh view model, and child elements such as tblError
            // inherit it as their DataContext.
            this.DataContext = new AddWfTemplateViewModel();


        }
    }
}
