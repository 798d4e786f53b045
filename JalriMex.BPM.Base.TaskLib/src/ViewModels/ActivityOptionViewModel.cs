/*
 * Maintains the list of submit options for the parent's task template. The list is fetched from
 * BpmManager on a worker thread; the user can then add options locally or delete them on the
 * server at once, and SaveTaskOptionsAction later sends the whole list. Adding goes through an
 * inline panel shown by IsShowAddOption, with ErrorMsg and IsShowError for validation. IsFocus is
 * pulsed false then true on a short timer. The busy indicator belongs to the parent, and changes
 * to UI-bound state from background threads go through Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using JalriMex.BPMObject;
using Microsoft.Practices.Prism.Commands;
using System.Timers;
using JalriMex.Utility;
using System.Windows;

namespace JalriMex.BPM.Base.TaskLib.ViewModels
{
    public class ActivityOptionViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// Owner view model; it provides TaskTemplateID and the busy indicator.
        /// </summary>
        private readonly ActivitySettingMainViewModel ParentVm;
        private string _freshOptionName;
        private string _error;
        private bool _isShowError;
        private bool _isFocus;
        private bool _isShowAddOption;
        private ObservableCollection<WFTaskOption> _taskOptionList;
        #endregion

        #region ctor
        public ActivityOptionViewModel(ActivitySettingMainViewModel parentVm)
        {
            ParentVm = parentVm;
            // Options load on a worker thread; the list fills through the dispatcher. A failed
            // load ends the busy state and shows its message.
            Task.Factory.StartNew(() => LoadTaskOptions()).ContinueWith(task =>
            {
                this.ParentVm.StopBusy();
                // GetBaseException unwraps the AggregateException, so the user sees the innermost
                // error's message rather than the wrapper's.
                Dispatcher.Invoke(new Action(() => MessageBoxHelper.ShowErrorMessage(task.Exception.GetBaseException().Message)));
            }, TaskContinuationOptions.OnlyOnFaulted);
        }
        #endregion

        #region Property
        public string FreshOptionName
        {
            get
            {
                return _freshOptionName;
            }
            set
            {
                if (_freshOptionName != value)
                {
                    _freshOptionName = value;
                    RaisePropertyChanged(() => FreshOptionName);
                }
            }
        }
        public string ErrorMsg
        {
            get
            {
                return _error;
            }
            set
            {
                if (_error != value)
                {
                    _error = value;
                    RaisePropertyChanged(() => ErrorMsg);
                }
                // IsShowError is recomputed on every set, even when the text is unchanged: null or
                // empty hides the message, and any text shows it.
                IsShowError = string.IsNullOrEmpty(value) ? false : true;
            }
        }
        public bool IsShowError
        {
            get
            {
                return _isShowError;
            }
            set
            {
                if (_isShowError != value)
                {
                    _isShowError = value;
                    RaisePropertyChanged(() => IsShowError);
                }
            }
        }
        public bool IsFocus
        {
            get
            {
                return _isFocus;
            }
            set
            {
                if (_isFocus != value)
                {
                    _isFocus = value;
                    RaisePropertyChanged(() => IsFocus);
                }
            }
        }
        public bool IsShowAddOption
        {
            get
            {
                return _isShowAddOption;
            }
            set
            {
                if (_isShowAddOption != value)
                {
                    _isShowAddOption = value;
                    RaisePropertyChanged(() => IsShowAddOption);
                }
            }
        }
        /// <summary>
        /// Plain auto-property: setting it from code raises no PropertyChanged, so a view bound to
        /// it is not told when the commands change it.
        /// </summary>
        public WFTaskOption SelectedOption { get; set; }
        public ObservableCollection<WFTaskOption> TaskOptionList
        {
            get
            {
                if (_taskOptionList == null)
                {
                    _taskOptionList = new ObservableCollection<WFTaskOption>();
                }
                return _taskOptionList;
            }
        }
        #endregion

        #region Command
        private DelegateCommand _addOptionCmd;
        public DelegateCommand AddOptionCmd
        {
            get
            {
                if (_addOptionCmd == null)
                {
                    _addOptionCmd = new DelegateCommand(() =>
                    {
                        // Clearing ErrorMsg also hides the error, so each opening of the panel
                        // starts blank.
                        this.FreshOptionName = ErrorMsg = string.Empty;
                        this.IsShowAddOption = true;
                        SetFreshOptionBoxFocus();
                    });
                }
                return _addOptionCmd;
            }
        }

        private DelegateCommand _delOptionCmd;
        public DelegateCommand DelOptionCmd
        {
            get
            {
                if (_delOptionCmd == null)
                {
                    _delOptionCmd = new DelegateCommand(() =>
                    {                  
                        // With nothing selected there is nothing to delete.
                        if (this.SelectedOption == null)
                            return;
                        if (MessageBoxHelper.ShowConfirmMessage("您确定要删除改选项吗？") == MessageBoxResult.Yes)
                        {
                            try
                            {
                                this.ParentVm.StartBusy("正在删除选项...");                              
                                // The server delete runs before the local removal, so if it
                                // throws, the option stays in the list and its error message is
                                // shown. StopBusy in finally ends the busy state either way.
                                BpmManager.DeleteWFTaskOptions(new[] { new BPMObjectWrapper.WFTaskOptionWrapper(this.SelectedOption)});
                                this.TaskOptionList.Remove(this.SelectedOption);
                                this.SelectedOption = null;
                                this.ParentVm.StopBusy();
                                MessageBoxHelper.ShowInfoMessage("删除成功！");
                             }
                            catch (Exception exp)
                            {
                                MessageBoxHelper.ShowErrorMessage(exp.Message);
                            }
                            finally
                            {
                                 this.ParentVm.StopBusy();
                            }
                        }
                    });
                }
                return _delOptionCmd;
            }
        }

        private DelegateCommand _acceptAddCmd;
        public DelegateCommand AcceptAddCmd
        {
            get
            {
                if (_acceptAddCmd == null)
                {
                    _acceptAddCmd = new DelegateCommand(() =>
                    {
                        // Clearing first makes an earlier error disappear once a valid name is
                        // entered.
                        this.ErrorMsg = string.Empty;
                        // Only null or empty text is rejected; whitespace-only names and names
                        // that repeat existing options are accepted.
                        if (string.IsNullOrEmpty(this.FreshOptionName))
                        {
                            this.ErrorMsg = "请输入选项名称";
                            SetFreshOptionBoxFocus();
                            return;
                        }

                        // The option is built locally with a new GUID and the entered name as both
                        // value and type. It is not stored until SaveTaskOptionsAction runs. It
                        // also becomes the selection, so DelOptionCmd would next act on it.
                        this.SelectedOption = new WFTaskOption
                        {
                            IsValid = true,
                            IsChecked = true,
                            WFTaskTemplateID = this.ParentVm.TaskTemplateID,
                            WFTaskOptionID = Guid.NewGuid().ToString(),
                            WFTaskOptionValue = this.FreshOptionName,
                            WFTaskOptionType = this.FreshOptionName
                        };
                        this.TaskOptionList.Add(this.SelectedOption);
                        this.IsShowAddOption = false;
                    });
                }
                return _acceptAddCmd;
            }
        }

        private DelegateCommand _cancelAddCmd;
        public DelegateCommand CancelAddCmd
        {
            get
            {
                if (_cancelAddCmd == null)
                {
                    _cancelAddCmd = new DelegateCommand(() =>
                    {
                        // Hides the panel without clearing FreshOptionName; AddOptionCmd clears it
                        // on the next opening.
                        this.IsShowAddOption = false;
                    });
                }
                return _cancelAddCmd;
            }
        }
        #endregion

        #region Function
        private void LoadTaskOptions()
        {
            this.ParentVm.StartBusy("加载提交选项...");
            // Select is lazy, so the results are mapped while the loop runs. Dispatcher.Invoke
            // waits for each add on the UI thread, which keeps the list in the order returned.
            var options = BpmManager.GetTaskOptions(this.ParentVm.TaskTemplateID).Select(f => f.OriginalWFTaskOption);
            foreach (var item in options)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    this.TaskOptionList.Add(item);
                }));
            }
            // Reached only on success; when anything above throws, the constructor's fault
            // continuation ends the busy state.
            this.ParentVm.StopBusy();
        }
        private void SetFreshOptionBoxFocus()
        {
            // Setting false first makes the later true a real change, so PropertyChanged fires
            // even when IsFocus was already true.
            IsFocus = false;
            // One-shot 100 ms timer (AutoReset is false). Elapsed runs on a thread-pool thread,
            // hence the Dispatcher call that sets the flag.
            System.Timers.Timer timer = new System.Timers.Timer(100);
            timer.Elapsed += (s, e) =>
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    IsFocus = true;
                }));
            };
            timer.AutoReset = false;
            timer.Enabled = true;
        }
        /// <summary>
        /// Builds a new command on every read instead of caching one like the other commands.
        /// </summary>
        public DelegateCommand FreshOptionBoxFocusCmd
        {
            get
            {
                return new DelegateCommand(() =>
                 {
                     SetFreshOptionBoxFocus();
                 });
            }
        }
        public void SaveTaskOptionsAction()
        {
            // Every option in the list is sent, including loaded ones, not only those added since
            // loading.
            List<BPMObjectWrapper.WFTaskOptionWrapper> addFieldsObjectList = new List<BPMObjectWrapper.WFTaskOptionWrapper>();
            foreach (var optionItem in this.TaskOptionList)
            {
                addFieldsObjectList.Add(new BPMObjectWrapper.WFTaskOptionWrapper(optionItem));
            }
            this.BpmManager.AddTaskOptions(this.ParentVm.TaskTemplateID, addFieldsObjectList);
        }
        #endregion
    }
}
