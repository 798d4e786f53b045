/*
 * Code-behind that builds the login window and binds it to a LoginViewModel, which receives the
 * window instance.
 */
using System.Windows;
using JalriMex.BPM.WFDesigner.ViewModels;

namespace JalriMex.BPM.WFDesigner.Views
{
    /// <summary>
    /// 登录窗体：登录成功时 DialogResult 为 true
    /// </summary>
    public partial class LoginWindow : Window
    {
        public LoginWindow()
        {
            InitializeComponent();
            this.DataContext = new LoginViewModel(this);
        }
    }
}
