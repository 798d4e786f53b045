/*
 * Designer code-behind whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace JalriMex.BPM.Base.TaskLib
{
    public partial class CreateBudgeVerActivityDesigner
    {
        public CreateBudgeVerActivityDesigner()
        {
            InitializeComponent();
        }
    }
}
