/*
 * Shows the expression editor in a dialog without its own taskbar entry, owned by the
 * application's main window and bound to a view model built from the task id.
 */
using System.Windows;
using JalriMex.CustomExpression.ViewModels;

namespace JalriMex.CustomExpression
{
    /// <summary>
    /// Interaction logic for ExpressionWindow.xaml
    /// </summary>
    public partial class ExpressionWindow : Window
    {
        public ExpressionWindow(string taskId)
        {
            InitializeComponent();
            ShowInTaskbar = false;
            Owner = Application.Current.MainWindow;
            this.DataContext = new ExpressionWindowViewModel(taskId);
        }
    }
}
