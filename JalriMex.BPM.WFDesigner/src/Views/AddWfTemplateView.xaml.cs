/*
 * Code-behind for a WPF window that loads its markup and binds it to a view model built in its
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using JalriMex.Utility;
using JalriMex.BPM.WFDesigner.ViewModels;

namespace JalriMex.BPM.WFDesigner.Views
{
    public partial class AddWfTemplateView : System.Windows.Window
    {

        public AddWfTemplateView()
        {
            InitializeComponent();
            // Each window creates its own new view model rather than receiving a shared one.
            this.DataContext = new AddWfTemplateViewModel();


        }
    }
}
