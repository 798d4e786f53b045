using System.Windows.Controls;

namespace JalriMex.CustomExpression.Views
{
    /// <summary>
    /// Interaction logic for ExpressionGrid.xaml
    /// </summary>
    public partial class ExpressionGrid : UserControl
    {
        /// <summary>
        /// Only loads the XAML; no behaviour of its own.
        /// </summary>
        public ExpressionGrid()
        {
            InitializeComponent();
        }
    }
}
