/*
 * Drives a login window that also edits the service address. The shared SaveCommand branches on
 * whether the config panel is visible. When it is collapsed, the command attempts a login. When it
 * is visible, it rewrites the endpoint addresses in the application's configuration file and
 * offers a restart. Both paths use a BackgroundWorker whose DoWork only sets a busy UI state and
 * pauses, while the real work runs in RunWorkerCompleted, which BackgroundWorker raises on the
 * starting thread's synchronization context. The view model holds the window itself to animate its
 * height, drag it, set its DialogResult and close it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Threading;
using System.ComponentModel;
using Microsoft.Practices.Prism.Commands;
using JalriMex.BPM.Base.TaskLib.ViewModels;
using JalriMex.AuthorizationObject;
using JalriMex.Shared;
using System.Xml.Linq;

namespace JalriMex.BPM.WFDesigner.ViewModels
{
    public class LoginViewModel:BaseViewModel
    {
        /// <summary>
        /// The window this model animates, drags, closes and sets a DialogResult on; it comes from
        /// the constructor and every action below uses it.
        /// </summary>
        Window win;
        /// <summary>
        /// Path of the .config file whose endpoint addresses are read when the panel opens and
        /// rewritten on save; fixed at construction.
        /// </summary>
        private readonly string configPath;
        public bool IsFocus { get; set; }
        private string errorText;
        /// <summary>
        /// 错误文本信息
        /// </summary>
        public string ErrorText
        {
            get { return errorText; }
            set
            {
                // Notification is raised only on a real change, so assigning the same message
                // twice does not refresh bindings; the other setters follow the same pattern.
                if (value != errorText)
                {
                    errorText = value;
                    RaisePropertyChanged(() => ErrorText);
                }
            }
        }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 登录名
        /// </summary>
        public string LoginName { get; set; }

        private bool isLoginBtnEnable;
        /// <summary>
        /// 登录按钮是否可用
        /// </summary>
        public bool IsLoginButtonEnable
        {
            get { return isLoginBtnEnable; }
            set
            {
                if (isLoginBtnEnable != value)
                {
                    isLoginBtnEnable = value;
                    RaisePropertyChanged(() => IsLoginButtonEnable);
                }
            }
        }

        private bool isloginNameEnable;
        /// <summary>
        /// 用户名文本框是否可用
        /// </summary>
        public bool IsLoginNameEnable
        {
            get { return isloginNameEnable; }
            set
            {
                if (isloginNameEnable != value)
                {
                    isloginNameEnable = value;
                    RaisePropertyChanged(() => IsLoginNameEnable);
                }
            }
        }

        private bool ispasswordEnable;
        /// <summary>
        /// 密码框是否可用
        /// </summary>
        public bool IsPasswordEnable
        {
            get { return ispasswordEnable; }
            set
            {
                if (ispasswordEnable != value)
                {
                    ispasswordEnable = value;
                    RaisePropertyChanged(() => IsPasswordEnable);
                }
            }
        }

        private string loginBtnText;
        /// <summary>
        /// 登录按钮文本
        /// </summary>
        public string LoginButtonText
        {
            get { return loginBtnText; }
            set
            {
                if (loginBtnText != value)
                {
                    loginBtnText = value;
                    RaisePropertyChanged(() => LoginButtonText);
                }
            }
        }

        private Visibility isShowConfigPanel;
        /// <summary>
        /// 是否显示Config Panel
        /// </summary>
        public Visibility IsShowConfigPanel
        {
            get { return isShowConfigPanel; }
            set
            {
                if (isShowConfigPanel != value)
                {
                    isShowConfigPanel = value;
                    RaisePropertyChanged(() => IsShowConfigPanel);
                }
            }
        }

        private string port;
        /// <summary>
        /// IP端口
        /// </summary>
        public string IpPort
        {
            get { return port; }
            set
            {
                if (port != value)
                {
                    port = value;
                    RaisePropertyChanged(() => IpPort);
                }
            }
        }

        private string ipAddress;
        /// <summary>
        /// IP地址
        /// </summary>
        public string IPAddress
        {
            get { return ipAddress; }
            set
            {
                if (ipAddress != value)
                {
                    ipAddress = value;
                    RaisePropertyChanged(() => IPAddress);
                }
            }
        }

        public LoginViewModel(Window window)
            : base()
        {
            win = window;
            // Everything starts enabled; BeforeLogin, ProcessConfig and ConfigPanelAction later
            // switch these flags off and back on.
            IsFocus = IsLoginButtonEnable = IsLoginNameEnable = IsPasswordEnable = true;
            IsShowConfigPanel = Visibility.Collapsed;
            LoginButtonText = string.Format("登   录");
            // Read once here from the base class's Domain setup information; every later read and
            // write of endpoint addresses targets this same file.
            configPath = base.Domain.SetupInformation.ConfigurationFile;
            // Only subscribes to Loaded, so the opening animation plays when the window is shown,
            // not during construction.
            AppStartAnimation();
        }

        private DelegateCommand closeCmd;
        /// <summary>
        /// 关闭窗体
        /// </summary>
        public DelegateCommand CloseCommand
        {
            get
            {
                if (closeCmd == null)
                {
                    closeCmd = new DelegateCommand(CloseAction);
                }
                return closeCmd;
            }
        }

        private DelegateCommand<object> configCmd;
        /// <summary>
        /// 配置按钮
        /// </summary>
        public DelegateCommand<object> ConfigCommand
        {
            get
            {
                if (configCmd == null)
                {
                    configCmd = new DelegateCommand<object>(ConfigPanelAction);
                }
                return configCmd;
            }
        }

        private DelegateCommand saveCmd;
        /// <summary>
        /// 登录或保存
        /// </summary>
        public DelegateCommand SaveCommand
        {
            get
            {
                if (saveCmd == null)
                {
                    saveCmd = new DelegateCommand(() =>
                    {
                        // The same button means login or save depending on the panel:
                        // ConfigPanelAction flips the panel's visibility and relabels the button
                        // to match.
                        if (IsShowConfigPanel == Visibility.Collapsed)
                        {
                            ProcessLogin();
                        }
                        else
                        {
                            ProcessConfig();
                        }
                    });
                }
                return saveCmd;
            }
        }
        /// <summary>
        /// 启动定位
        /// </summary>
        private void AppStartAnimation()
        {
            win.Loaded += (s, e) =>
                {
                    // Grows the window from zero to its laid-out height in half a second; once
                    // done, SizeToContent.Height lets the window follow its content again, for
                    // example when the config panel expands.
                    DoubleAnimation animate = new DoubleAnimation(0, win.Height, TimeSpan.FromSeconds(0.5));

                    animate.Completed += (obj, arg) =>
                        {
                            win.SizeToContent = SizeToContent.Height;
                        };

                    win.BeginAnimation(Window.HeightProperty, animate);

                    // Registered inside Loaded so DragMove runs only on a shown window; a
                    // left-button press anywhere on it starts the drag.
                    win.MouseLeftButtonDown += (obj, arg) =>
                        {
                            win.DragMove();
                        };
                }; 
        }
        /// <summary>
        /// 登录条件
        /// </summary>
        private void BeforeLogin()
        {
            ErrorText = string.Empty;
            IsLoginButtonEnable = false;
            LoginButtonText = string.Format("登录中...");
            // BeforeLogin is called from DoWork, so this pause runs on the worker thread and
            // delays only RunWorkerCompleted while the busy label is shown.
            Thread.Sleep(200);
        }

        private void AfterLogin()
        {
            // Restores what BeforeLogin changed; it is called from a finally block, so it runs
            // after every outcome, including the early returns for empty fields.
            IsLoginButtonEnable = true;
            LoginButtonText = string.Format("登   录");
        }
        /// <summary>
        /// 登录
        /// </summary>
        private void ProcessLogin()
        {
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += (s, e) =>
            {
                BeforeLogin();
            };

            // Runs after DoWork on the thread that called RunWorkerAsync, which is the UI thread
            // when started from the command, so the checks below can touch the window directly.
            backgroundWorker.RunWorkerCompleted += (s, e) =>
            {
                try
                {
                    #region 登录
                    // Stays true only if none of the three checks below fails; each failure sets
                    // its own message.
                    bool isValidate = true;
                    if (string.IsNullOrEmpty(LoginName))
                    {
                        ErrorText = "请输入用户名.";
                        // Returning here still runs the finally block, so the button comes back
                        // enabled.
                        return;
                    }
                    if (string.IsNullOrEmpty(Password))
                    {
                        ErrorText = "请输入密码.";
                        return;
                    }

                    // Any exception from the user lookup or the hash check is caught below and
                    // shown after the 登录失败： prefix.
                    CYUser user = base.AuthorManager.GetUser(LoginName).OriginalUser;
                    if (user == null)
                    {
                        isValidate = false;
                        ErrorText = "用户名不存在.";
                    }
                    else if (!EncryptUtils.VerifyPlainTextWithHash(Password, user.Password))
                    {
                        isValidate = false;
                        ErrorText = "密码无效.";
                    }
                    else if (!user.EffDate.HasValue || ((user.ExpDate.HasValue && DateTime.Compare(user.ExpDate.Value, DateTime.Now.Date) <= 0 ||
                            ((user.EffDate.HasValue && DateTime.Compare(user.EffDate.Value, DateTime.Now.Date) > 0)))))
                    {
                        // Reached when the user has no effective date, the expiry date is today or
                        // earlier, or the effective date is after today. With today as the expiry
                        // date, Compare returns 0 and the login is refused; with tomorrow as the
                        // effective date, Compare returns 1 and it is refused too.
                        isValidate = false;
                        ErrorText = "该用户有效期失效,请与管理员联系.";
                    }
                    if (isValidate)
                    {
                        // Duties are looked up by the user's EmployeeID, not UserID, and unwrapped
                        // to their OriginalItem before the name check.
                        List<CYUserDuty> dutys = base.AuthorManager.GetUserDutyByEmployeeId(user.EmployeeID).Select(u => u.OriginalItem).ToList();
                        // Only administrators get in: any duty whose name contains 系统管理员, or a
                        // UserID equal to the literal compared here; a valid user with neither
                        // only sees the message below.
                        if ((dutys.Exists(p => p.DutyName.Contains("系统管理员")) || user.UserID == "00000000-0000-0000-0000-000000000000"))
                        {
                            // CurrentUser is assigned before the window closes, so it is already
                            // set when the dialog returns.
                            CurrentUser = user;
                            ErrorText = string.Empty;
                            // Setting DialogResult is valid only for a window shown with
                            // ShowDialog; otherwise WPF throws and the catch below reports it as a
                            // login failure.
                            win.DialogResult = isValidate;
                            win.Close();
                        }
                        else
                        {
                            ErrorText = "该用户不具备系统管理员的权限禁止登录,请与管理员联系.";
                        }
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    ErrorText = string.Format("登录失败：{0}", ex.Message);
                }
                finally
                {
                    AfterLogin();
                }

            };
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 保存配置文件
        /// </summary>
        private void ProcessConfig()
        {
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += (s, e) =>
                {
                    // Unlike the login path, the busy state is set inline here; the 200 ms pause
                    // again runs off the UI thread.
                    IsLoginButtonEnable = false;
                    ErrorText = string.Empty;
                    LoginButtonText = string.Format("保存配置...");
                    Thread.Sleep(200);
                };
            backgroundWorker.RunWorkerCompleted += (s, e) =>
                {
                    try
                    {
                        // The file is written before the restart prompt, so answering No still
                        // leaves the new addresses saved.
                        SaveConfigInfo();
                        //更改配置文件中服务地址
                        RestartApplication();
                    }
                    catch (Exception ex)
                    {
                        // A failed load or save skips the restart prompt and shows only the
                        // exception message.
                        ErrorText = string.Format(ex.Message);
                    }
                    finally
                    {
                        // Re-enables the button on every outcome, including a thrown exception.
                        IsLoginButtonEnable = true;
                    }
                };
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 保存Config文件信息
        /// </summary>
        private void SaveConfigInfo()
        {
            // Loads the whole file at save time, so the rest of its content is written back along
            // with the changed addresses.
            XElement innerConfig = XElement.Load(configPath);
            IEnumerable<XElement> endpoints = innerConfig.Descendants("endpoint");
            foreach (XElement endpoint in endpoints)
            {
                XAttribute address = endpoint.Attribute("address");
                if (address != null)
                {
                    var demo = address.Value.Split(new char[] { '/', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (demo.Length == 4)
                    {
                        var newUrl = string.Format("{0}://{1}:{2}/{3}", demo[0], IPAddress, IpPort, demo[3]);
                        address.SetValue(newUrl);
                    }
                }
            }
            // Every matching endpoint gets the same host and port, whereas ConfigPanelAction reads
            // only the first match.
            innerConfig.Save(configPath);
        }
        /// <summary>
        /// 重启应用程序
        /// </summary>
        private void RestartApplication()
        {
            // The confirmation is owned by the login window, so it appears over it.
            MessageBoxResult msgResult = MessageBox.Show(win, string.Format("设计器服务地址修改成功，需要重新启动设计器。{0}您确定要重启吗？", Environment.NewLine), "提示", MessageBoxButton.YesNo);
            if (msgResult == MessageBoxResult.Yes)
            {
                // The login window closes before the new process is started.
                win.Close();
                // The executable path is built from the base directory plus the application name
                // in Domain's setup information, and it is started directly without the shell.
                string exePath = this.Domain.BaseDirectory + this.Domain.SetupInformation.ApplicationName;
                System.Diagnostics.Process pr = new Process();
                pr.StartInfo.FileName = exePath;
                pr.StartInfo.UseShellExecute = false;
                pr.Start();
            }
        }

        /// <summary>
        /// 显示或隐藏h配置面板
        /// </summary>
        /// <param name="obj"></param>
        private void ConfigPanelAction(object obj)
        {
            ErrorText = string.Empty;
            // The command parameter must be the panel itself; anything else throws
            // InvalidCastException here.
            StackPanel panel = (StackPanel)obj;
            if (IsShowConfigPanel == Visibility.Collapsed)
            {
                LoginButtonText = string.Format("保存配置");
                // While the panel is open, the login fields are locked so the shared button can
                // only save.
                IsLoginNameEnable = IsPasswordEnable = false;
                ShowConfigPanelAnimation(panel);
                #region 根据配置文件设置服务IP地址和端口
                XElement configSettings = XElement.Load(configPath);
                IEnumerable<XElement> endpoints = configSettings.Descendants("endpoint");
                foreach (XElement endpoint in endpoints)
                {
                    XAttribute address = endpoint.Attribute("address");
                    if (address != null)
                    {
                        // Same four-part split as SaveConfigInfo; the first endpoint that matches
                        // fills both boxes and the loop stops.
                        var demo = address.Value.Split(new char[] { '/', ':' }, StringSplitOptions.RemoveEmptyEntries);
                        if (demo.Length == 4)
                        {
                            IPAddress = demo[1];
                            IpPort = demo[2];
                            break;
                        }
                    }
                }
                #endregion
            }
            else
            {
                LoginButtonText = string.Format("登   录");
                IsLoginNameEnable = IsPasswordEnable = true;
                HideCOnfigPanelAnimation(panel);
            }
        }
        /// <summary>
        /// 隐藏配置面板
        /// </summary>
        private void HideCOnfigPanelAnimation(StackPanel panel)
        {
            // panel.Height returns the current animated value, for example 75 after
            // ShowConfigPanelAnimation, so the shrink starts where the panel is. The panel
            // collapses only on Completed, so it stays visible while it shrinks.
            DoubleAnimation animate = new DoubleAnimation(panel.Height, 0, TimeSpan.FromSeconds(0.5));
            animate.Completed += (s, e) =>
                {
                    IsShowConfigPanel = Visibility.Collapsed;
                };
            panel.BeginAnimation(StackPanel.HeightProperty, animate);
        }

        private void ShowConfigPanelAnimation(StackPanel panel)
        {
            // The panel is made visible before it grows from 0 to a fixed 75 units; with the
            // default fill behaviour the animation holds that height after it ends.
            IsShowConfigPanel = Visibility.Visible;
            DoubleAnimation animate = new DoubleAnimation(0, 75, TimeSpan.FromSeconds(0.5));
            panel.BeginAnimation(StackPanel.HeightProperty, animate);
        }
        /// <summary>
        /// 关闭动画
        /// </summary>
        private void CloseAction()
        {
            // Turns off content sizing so the height animation, from the current height down to 0,
            // controls the window; Close runs only after the animation finishes.
            win.SizeToContent = SizeToContent.Manual;
            DoubleAnimation animate = new DoubleAnimation(0, TimeSpan.FromSeconds(0.5));
            animate.Completed += (a, b) =>
                {
                    win.Close();
                };
            win.BeginAnimation(Window.HeightProperty, animate);
        }
    }
}
