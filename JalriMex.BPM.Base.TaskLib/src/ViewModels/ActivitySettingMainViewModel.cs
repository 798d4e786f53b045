/*
 * View model for a task node's settings window, created with the task template ID and the model
 * type flag. It lazily builds one child view model per settings page. When a menu item is clicked,
 * it hands the matching child to that page as its DataContext and checks only the clicked item. On
 * save, it runs the save action of each child created so far on a background task, in a fixed
 * order. It shows a busy state while doing so, then asks on the UI thread whether to close the
 * window.
 */
using JalriMex.BPM.Base.TaskLib.Core;
using JalriMex.BPM.Base.TaskLib.Views;
using JalriMex.BPM.ObjectManager;
using JalriMex.Utility;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace JalriMex.BPM.Base.TaskLib.ViewModels
{
    public class ActivitySettingMainViewModel : BaseViewModel
    {
        public string TaskTemplateID { get; private set; }
        public bool ModelTypeFlag { get; private set; }//模型类型标识，正式：true；仿真：false

        bool isbusy;
        /// <summary>
        /// Busy flag and text for a busy indicator; both setters notify only on change, so repeated
        /// StopBusy calls are harmless.
        /// </summary>
        public bool IsBusy { get { return isbusy; } set { if (isbusy != value) { isbusy = value; RaisePropertyChanged(() => IsBusy); } } }

        string busytext;
        public string BusyText { get { return busytext; } set { if (busytext != value) { busytext = value; RaisePropertyChanged(() => BusyText); } } }

        /// <summary>
        /// Backing fields stay null until their page's property is first read; SaveCmd checks these
        /// fields rather than the properties, so pages never opened are not saved.
        /// </summary>
        private ActivityInfoViewModel _activityInfoVM;
        private ActivityApproveViewModel _activityApproveVm;
        private ActivityApproveRecordViewModel _approveRecordVm;
        private ActivityCertificationViewModel _certifiVm;
        private ActivityFormViewModel _formVm;
        private ActivityOptionViewModel _optionVm;

        /// <summary>
        /// Most child view models are created with this instance as their parent, giving them
        /// access to TaskTemplateID and ModelTypeFlag.
        /// </summary>
        public ActivityInfoViewModel ActivityInfoVM
        {
            get
            {
                if (_activityInfoVM == null)
                {
                    _activityInfoVM = new ActivityInfoViewModel(this);
                }
                return _activityInfoVM;
            }
        }

        public ActivityApproveViewModel ActivityApproveVM
        {
            get
            {
                if (_activityApproveVm == null)
                {
                    _activityApproveVm = new ActivityApproveViewModel(this);
                }
                return _activityApproveVm;
            }
        }

        public ActivityApproveRecordViewModel ApproveRecordVM
        {
            get
            {
                if (_approveRecordVm == null)
                {
                    _approveRecordVm = new ActivityApproveRecordViewModel(this);
                }
                return _approveRecordVm;
            }
        }

        public ActivityCertificationViewModel CertificationVM
        {
            get
            {
                if (_certifiVm == null)
                {
                    // Unlike the other children, the certification view model is created without a
                    // reference to this instance.
                    _certifiVm = new ActivityCertificationViewModel();
                }
                return _certifiVm;
            }
        }

        public ActivityFormViewModel FormVM
        {
            get
            {
                if (_formVm == null)
                {
                    _formVm = new ActivityFormViewModel(this);
                }
                return _formVm;
            }
        }

        public ActivityOptionViewModel OptionVM
        {
            get
            {
                if (_optionVm == null)
                {
                    _optionVm = new ActivityOptionViewModel(this);
                }
                return _optionVm;
            }
        }

        /// <summary>
        /// Plain auto-properties with no change notification, so a bound view only sees values set
        /// before binding.
        /// </summary>
        public Boolean IsShowInfoMenu { get; set; }
        public Boolean IsShowApproveMenu { get; set; }
        public Boolean IsShowApproveRecordMenu { get; set; }
        public Boolean IsShowCertificationMenu { get; set; }
        public Boolean IsShowFormMenu { get; set; }
        public Boolean IsShowOptionenu { get; set; }

        public ActivitySettingMainViewModel(String taskTemplateId, Boolean modelTypeflag)
        {
            // Every menu starts visible except certification.
            this.IsShowInfoMenu = this.IsShowApproveMenu = this.IsShowApproveRecordMenu = this.IsShowFormMenu = this.IsShowOptionenu = true;
            this.IsShowCertificationMenu = false;
            this.ModelTypeFlag = modelTypeflag;
            this.TaskTemplateID = taskTemplateId;
        }

        private DelegateCommand<Object[]> menucmd;
        public DelegateCommand<Object[]> MenuCmd
        {
            get
            {
                if (menucmd == null)
                {
                    // objs is expected to carry the page UserControl at index 0 and the clicked
                    // MenuItem at index 1.
                    menucmd = new DelegateCommand<Object[]>((objs) =>
                    {
                        // The page's DataContext is assigned before the menu check state is
                        // touched.
                        SetViewDataContext(objs);
                        MenuItem mi = objs[1] as MenuItem;
                        if (mi == null) return;
                        mi.IsChecked = true;

                        // Unchecking every other MenuItem in the same panel makes the menu behave
                        // like a radio group.
                        Panel panel = mi.Parent as Panel;
                        if (panel == null) return;
                        foreach (MenuItem m in panel.Children)
                        {
                            if (m != null && m != mi)
                            {
                                m.IsChecked = false;
                            }
                        }
                    });
                }
                return menucmd;
            }
        }

        private void SetViewDataContext(Object[] objs)
        {
            UserControl uc = objs[0] as UserControl;
            if (uc == null) return;

            // The swap happens only while the page still carries this main view model type, so a
            // page is given its child view model once and keeps it afterwards.
            Boolean ispai = uc.DataContext.GetType() == this.GetType();
            if (ispai)
            {
                // For example, an ActivityFormView gets FormVM, while any unmatched type,
                // including ActivityInfoView, falls through to ActivityInfoVM.
                Type t = uc.GetType();
                if (t == typeof(ActivityApproveRecordView))
                {
                    uc.DataContext = this.ApproveRecordVM;
                }
                else if (t == typeof(ActivityApproveView))
                {
                    uc.DataContext = this.ActivityApproveVM;
                }
                else if (t == typeof(ActivityCertificationView))
                {
                    uc.DataContext = this.CertificationVM;
                }
                else if (t == typeof(ActivityFormView))
                {
                    uc.DataContext = this.FormVM;
                }
                else if (t == typeof(ActivityOptionView))
                {
                    uc.DataContext = this.OptionVM;
                }
                else
                {
                    uc.DataContext = this.ActivityInfoVM;
                }
            }
        }

        private DelegateCommand<Object> saveCmd;
        public DelegateCommand<Object> SaveCmd
        {
            get
            {
                if (saveCmd == null)
                {
                    saveCmd = new DelegateCommand<Object>((obj) =>
                    {
                        // The command parameter is the settings window; without one, nothing is
                        // saved.
                        Window win = obj as Window;
                        if (win == null) return;

                        // Busy is set on the calling thread before the work moves to a background
                        // task.
                        StartBusy("保存节点信息");
                        Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                // Saves run in the order info, approve, approval record, form,
                                // option; an exception stops the remaining saves, while earlier
                                // ones have already run.
                                if (_activityInfoVM != null)
                                {
                                    _activityInfoVM.SaveTaskTemplateInfoAction();
                                }
                                if (_activityApproveVm != null)
                                {
                                    _activityApproveVm.SaveTaskApproveAction();
                                }
                                if (_approveRecordVm != null)
                                {
                                    _approveRecordVm.SaveTaskApproveNodesAction();
                                }
                                if (_formVm != null)
                                {
                                    _formVm.SaveNodeFormItemsPermissionAction();
                                }
                                if (_optionVm != null)
                                {
                                    _optionVm.SaveTaskOptionsAction();
                                }
                                // Busy is cleared before the prompt, so the indicator is gone
                                // while the user answers.
                                this.StopBusy();
                                // Dispatcher.Invoke marshals the message box and win.Close onto
                                // the UI thread, since they cannot run on the background task.
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    MessageBoxResult r = MessageBox.Show(Application.Current.MainWindow, "保存成功！是否关闭窗口？",
                                         "提示", MessageBoxButton.YesNo,
                                         MessageBoxImage.Question, MessageBoxResult.Yes);
                                    if (MessageBoxResult.Yes == r)
                                    {
                                        win.Close();
                                    }
                                }));
                            }
                            catch (Exception ex)
                            {
                                // On failure the error message is shown and the window stays open.
                                this.Dispatcher.Invoke(new Action(() =>
                                  {
                                      MessageBox.Show(Application.Current.MainWindow, ex.Message,
                                      "提示", MessageBoxButton.OK,
                                      MessageBoxImage.Error);
                                  }));
                            }
                            finally
                            {
                                // Guarantees busy is cleared on both the success and the failure
                                // path.
                                this.StopBusy();
                            }
                        });
                    });
                }
                return saveCmd;
            }
        }

        private DelegateCommand<Object> cancelCmd;
        public DelegateCommand<Object> CancelCmd
        {
            get
            {
                if (cancelCmd == null)
                {
                    // Closes the window after confirmation, without saving any page.
                    cancelCmd = new DelegateCommand<Object>((obj) =>
                    {
                        Window win = obj as Window;
                        if (win == null) return;

                        MessageBoxResult r = MessageBoxHelper.ShowConfirmMessage("您确定要取消吗？");
                        if (MessageBoxResult.Yes == r)
                        {
                            win.Close();
                        }
                    });
                }
                return cancelCmd;
            }
        }

        public void StartBusy(string busyText)
        {
            this.IsBusy = true;
            this.BusyText = busyText;
        }

        public void StopBusy()
        {
            this.IsBusy = false;
            this.BusyText = string.Empty;
        }
    }
}
