/*
 * Code-behind for a WPF window that only loads its XAML markup and sets no DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using System.Activities.Presentation;
using System.Activities.Presentation.Services;
using System.Activities.Presentation.Model;
using JalriMex.Utility;
using JalriMex.BPM.WFDesigner.ViewModels;
using JalriMex.CustomTask;
using Microsoft.Win32;
using Microsoft.CSharp;

namespace JalriMex.BPM.WFDesigner.Views
{
    public partial class EditWfTemplateView : System.Windows.Window
    {
        public EditWfTemplateView()
        {
            // With no DataContext set here, any binding source must come from the markup or from
            // whoever opens the window.
            InitializeComponent();
            

        }
    }
}
