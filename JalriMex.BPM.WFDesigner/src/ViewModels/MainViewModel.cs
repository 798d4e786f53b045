/*
 * Backs the main workflow designer window. It hosts one WorkflowDesigner at a time in the window's
 * panels and opens templates that arrive through Subscribe or the edit command. The undo engine
 * tracks each edit, and save, publish and delete go through BpmManager on background tasks while
 * IsBusy and BusyText drive the progress display. Saving turns the designer XAML into
 * task-template records by walking the activity tree, compares them with the stored records by ID,
 * and rewrites the template's form-template link. The window commands share isMaxSized and
 * normalRect, and InitDesignerView must run before a template loads so the undo engine and
 * handlers attach to the new designer.
 */
using Microsoft.Practices.Prism.Commands;
using System;
using System.Activities;
using System.Activities.Core.Presentation;
using System.Activities.Presentation;
using System.Activities.Presentation.Validation;
using System.Activities.Presentation.View;
using System.Activities.Statements;
using System.Activities.XamlIntegration;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using JalriMex.BPM.Base.TaskLib;
using JalriMex.BPM.Base.TaskLib.ViewModels;
using JalriMex.BPM.WFDesigner.Helper;
using JalriMex.BPM.WFDesigner.Models;
using JalriMex.BPM.WFDesigner.Views;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.AuthorizationObject;
using JalriMex.CustomTask;
using DesignerViewHelper = JalriMex.CustomExpression.Kernels.DesignerViewHelper;
using JalriMex.Shared;
using JalriMex.Utility;


namespace JalriMex.BPM.WFDesigner.ViewModels
{
    /// <summary>
    /// Uses members that are not declared in this class, such as Subscribe, Publish, Dispatcher,
    /// UserId, User and CurrentWFTemplateId, as it finds them. The window given to the constructor
    /// is used directly for its panels, its error list and its bounds.
    /// </summary>
    public class MainViewModel : BaseViewModel
    {
        #region Constructors

        /// <summary>
        /// The window whose desienerPanel, propertyPanel and WorkflowErrors list this class fills
        /// and reads. It also owns the dialogs and message boxes shown here.
        /// </summary>
        private MainWindow view;
        /// <summary>
        /// The first empty designer is built before subscribing, so a template delivered through
        /// Subscribe finds a designer whose Text can be checked.
        /// </summary>
        public MainViewModel(MainWindow view)
        {
            this.view = view;
            InitDesignerView();
            // Templates received as WFTemplateModel messages open through the same prompt-to-save
            // path as EditWFCmd.
            Subscribe<WFTemplateModel>(OpenWfTemplateAction);

            // The window starts maximised, so the first press of the maximise button restores to
            // normalRect.
            isMaxSized = true;
            var workArea = SystemParameters.WorkArea;
            // The restore size is an 820x600 window centred in the work area. For example, a
            // 1920x1040 area gives left 550 and top 220.
            normalRect = new Rect((workArea.Width - 820) / 2, (workArea.Height - 600) / 2, 820, 600);
        }

        #endregion Constructors

        #region Parameters

        /// <summary>
        /// Replaced on every ResetDesigner call. Commands and event handlers read this field when
        /// they run, so they act on whichever designer is current.
        /// </summary>
        private WorkflowDesigner designer;
        /// <summary>
        /// Taken from the designer's services each time a template loads. It stays null until the
        /// first load, so Undo and Redo do nothing before then.
        /// </summary>
        private UndoEngine undoEngine;
        /// <summary>
        /// Window bounds to return to when leaving the maximised state. MaxSizeCmd overwrites them
        /// each time it maximises.
        /// </summary>
        private Rect normalRect;
        /// <summary>
        /// Shared by MaxSizeCmd and the SizeChanged handler in LoadedCmd. It decides whether the
        /// next toggle restores or maximises.
        /// </summary>
        private bool isMaxSized = false;
        private bool isbusy = false;
        private string busytext;

        #region 进度

        /// <summary>
        /// 是否显示进度条
        /// </summary>
        public bool IsBusy
        {
            get { return isbusy; }
            set
            {
                // The change event is raised only when the value actually changes.
                if (isbusy != value)
                {
                    // IsBusy is also set from background tasks, so this change notification can be
                    // raised from a pool thread.
                    isbusy = value;
                    RaisePropertyChanged(() => IsBusy);
                }
            }
        }

        /// <summary>
        /// 进度条消息
        /// </summary>
        public string BusyText
        {
            get { return busytext; }
            set
            {
                // The change event is raised only when the value actually changes.
                if (busytext != value)
                {
                    busytext = value;
                    RaisePropertyChanged(() => BusyText);
                }
            }
        }

        #endregion 进度

        #region 是否可以删除或编辑

        /// <summary>
        /// 当前用户是否可以删除
        /// </summary>
        private bool _canDelwf;

        /// <summary>
        /// 当前用户是否可以编辑
        /// </summary>
        private bool _canEditwf;

        /// <summary>
        /// Set by SelectWFCmd, and true only when the selected template's CreateUserID equals the
        /// current UserId.
        /// </summary>
        public bool CanDelWF
        {
            get { return _canDelwf; }
            set
            {
                if (_canDelwf != value)
                {
                    _canDelwf = value;
                    RaisePropertyChanged(() => CanDelWF);
                }
            }
        }

        /// <summary>
        /// In this class it is assigned only together with CanDelWF, so the two flags hold the same
        /// value.
        /// </summary>
        public bool CanEditWF
        {
            get { return _canEditwf; }
            set
            {
                if (_canEditwf != value)
                {
                    _canEditwf = value;
                    RaisePropertyChanged(() => CanEditWF);
                }
            }
        }

        #endregion 是否可以删除或编辑

        #region 当前模板

        /// <summary>
        /// Set by the undo handler after each accepted edit and cleared at the end of a completed
        /// save. Publish reads it to decide whether to offer a save first.
        /// </summary>
        private bool IsModify { get; set; }

        /// <summary>
        /// The template open in the designer. It is null before any open and after the open
        /// template is deleted, and Save, Publish and the properties command then do nothing.
        /// </summary>
        private WFTemplateModel CurrentWFTemplate { get; set; }

        #endregion 当前模板

        #endregion Parameters


        #region Commands

        private DelegateCommand saveWFCmd;
        /// <summary>
        /// Like every command in this class, it is created on first access and then cached. The
        /// checks run on the UI thread before the background task starts, so a validation message
        /// appears without the busy indicator ever being set.
        /// </summary>
        public DelegateCommand SaveWFCmd
        {
            get
            {
                if (saveWFCmd == null)
                {
                    saveWFCmd = new DelegateCommand(() =>
                    {
                        if (CurrentWFTemplate == null)
                            return;

                        // Validation errors from the designer block saving.
                        if (view.WorkflowErrors.Items.Count > 0)
                        {
                            MessageBoxHelper.ShowInfoMessage("请检查流程中Swtich分支表达式配置错误，具体原因请看错误信息列表！");
                            return;
                        }
                        BusyText = "保存流程模板...";
                        IsBusy = true;
                        // Saving runs off the UI thread, so the busy indicator can show while the
                        // database work runs.
                        Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                SaveWfTemplateAction();

                                // The success message is shown straight from the pool thread
                                // through MessageBoxHelper. Failures go through Dispatcher.Invoke
                                // with the window as owner.
                                MessageBoxHelper.ShowInfoMessage("保存成功！");
                            }
                            catch (Exception ex)
                            {
                                // Any exception from saving, such as XAML that cannot be loaded or
                                // a failing database call, is reported only as its message text.
                                Dispatcher.Invoke(new Action(() =>
                                {
                                    MessageBox.Show(view, ex.Message, "提示");
                                }));
                            }
                            finally
                            {
                                // The finally block clears the busy state whether the save
                                // succeeds or throws.
                                IsBusy = false;
                                BusyText = string.Empty;
                            }
                        });
                    });
                }
                return saveWFCmd;
            }
        }

        private DelegateCommand publishwfcmd;
        /// <summary>
        /// Uses the same guards and busy pattern as saving, then releases the template in
        /// BpmManager by its ID.
        /// </summary>
        public DelegateCommand PublishWFCmd
        {
            get
            {
                if (publishwfcmd == null)
                {
                    publishwfcmd = new DelegateCommand(() =>
                    {
                        if (CurrentWFTemplate == null)
                            return;

                        if (view.WorkflowErrors.Items.Count > 0)
                        {
                            MessageBoxHelper.ShowInfoMessage("请检查流程中Swtich分支表达式配置错误，具体原因请看错误信息列表！");
                            return;
                        }

                        BusyText = "发布流程模板...";
                        IsBusy = true;
                        Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                // Answering No still publishes the last saved version, not the
                                // unsaved edits.
                                if (IsModify)
                                {
                                    // The confirm dialog is raised from the background task. Yes
                                    // saves first, so the released version includes the current
                                    // edits.
                                    var msg = MessageBoxHelper.ShowConfirmMessage("当前流程已更改，是否保存？");
                                    if (msg == MessageBoxResult.Yes)
                                    {
                                        SaveWfTemplateAction();
                                    }
                                }

                                // Runs only after the optional save has finished. If that save
                                // throws, the release is skipped and the error message is shown.
                                BpmManager.ReleaseWFTemplate(CurrentWFTemplate.WFTemplateID, true);
                                // Marking the template valid makes the undo handler roll back any
                                // further edit.
                                CurrentWFTemplate.IsValid = true;

                                MessageBoxHelper.ShowInfoMessage("发布成功！");
                            }
                            catch (Exception ex)
                            {
                                Dispatcher.Invoke(new Action(() =>
                                {
                                    MessageBox.Show(view, ex.Message, "提示");
                                }));
                            }
                            finally
                            {
                                IsBusy = false;
                                BusyText = string.Empty;
                            }
                        });

                    });
                }
                return publishwfcmd;
            }
        }

        private DelegateCommand undowfcmd;
        /// <summary>
        /// Undo and redo act on the engine of the most recently loaded template.
        /// </summary>
        public DelegateCommand UndoWFCmd
        {
            get
            {
                if (undowfcmd == null)
                {
                    undowfcmd = new DelegateCommand(() =>
                    {
                        if (undoEngine != null)
                        {
                            undoEngine.Undo();
                        }
                    });
                }
                return undowfcmd;
            }
        }

        private DelegateCommand redoWFCmd;
        public DelegateCommand RedoWFCmd
        {
            get
            {
                if (redoWFCmd == null)
                {
                    redoWFCmd = new DelegateCommand(() =>
                    {
                        if (undoEngine != null)
                        {
                            undoEngine.Redo();
                        }
                    });
                }
                return redoWFCmd;
            }
        }

        private DelegateCommand showPropertyWFCmd;
        /// <summary>
        /// Opens the template properties dialog modally, owned by the main window, for the template
        /// that is currently open.
        /// </summary>
        public DelegateCommand ShowPropertyWFCmd
        {
            get
            {
                if (showPropertyWFCmd == null)
                {
                    showPropertyWFCmd = new DelegateCommand(() =>
                    {
                        if (CurrentWFTemplate == null)
                            return;

                        EditWfTemplateView editWindows = new EditWfTemplateView();

                        editWindows.DataContext = new EditWfTemplateViewModel(CurrentWFTemplate);
                        editWindows.Owner = view;
                        editWindows.ShowDialog();
                    });
                }
                return showPropertyWFCmd;
            }
        }

        private DelegateCommand<Window> _minisizeCmd;
        /// <summary>
        /// The window arrives as the command parameter, so the command acts on whichever window
        /// binds it.
        /// </summary>
        public DelegateCommand<Window> MiniSizeCmd
        {
            get
            {
                if (_minisizeCmd == null)
                {
                    _minisizeCmd = new DelegateCommand<Window>((win) =>
                    {
                        win.WindowState = WindowState.Minimized;
                    });
                }
                return _minisizeCmd;
            }
        }

        private DelegateCommand<Button> _maxsizecmd;
        /// <summary>
        /// Toggles between the normalRect bounds and the full work area by setting bounds directly,
        /// not WindowState.Maximized. The button's Tag is set to the MainMenu value for the action
        /// its next press will take.
        /// </summary>
        public DelegateCommand<Button> MaxSizeCmd
        {
            get
            {
                if (_maxsizecmd == null)
                {
                    _maxsizecmd = new DelegateCommand<Button>((btn) =>
                    {
                        // Restore path: the saved bounds are applied first, then the Normal state.
                        if (isMaxSized)
                        {
                            view.Width = normalRect.Width;
                            view.Height = normalRect.Height;
                            view.Left = normalRect.Left;
                            view.Top = normalRect.Top;
                            view.WindowState = System.Windows.WindowState.Normal;
                            isMaxSized = false;
                            btn.Tag = MainWindow.MainMenu.最大化;
                        }
                        else
                        {
                            // The current bounds are remembered first so a later restore returns
                            // to them.
                            normalRect = new Rect(view.Left, view.Top, view.ActualWidth, view.ActualHeight);
                            // Maximise path: the window is sized to the work area and placed at
                            // 0,0. For example, a 1920x1040 work area gives a 1920x1040 window.
                            Rect workArea = SystemParameters.WorkArea;
                            view.Width = workArea.Width;
                            view.Height = workArea.Height;
                            view.Left = 0;
                            view.Top = 0;
                            isMaxSized = true;
                            btn.Tag = MainWindow.MainMenu.还原;
                        }
                    });
                }
                return _maxsizecmd;
            }
        }

        private DelegateCommand<Window> _closecmd;
        /// <summary>
        /// Closes the window passed as the parameter. Nothing is saved or confirmed here, even when
        /// the designer has unsaved edits.
        /// </summary>
        public DelegateCommand<Window> CloseCmd
        {
            get
            {
                if (_closecmd == null)
                {
                    _closecmd = new DelegateCommand<Window>((win) => { win.Close(); });
                }
                return _closecmd;
            }
        }

        private DelegateCommand<Window> _loaded;
        /// <summary>
        /// Sizes the window to the work area and attaches the resize clamp and the drag handler.
        /// Each run adds another pair of handlers.
        /// </summary>
        public DelegateCommand<Window> LoadedCmd
        {
            get
            {
                if (_loaded == null)
                {
                    _loaded = new DelegateCommand<Window>(win =>
                    {
                        #region 设置页面默认大小

                        // workArea is captured once here, and the SizeChanged handler below keeps
                        // comparing against this snapshot, not a later work area.
                        var workArea = SystemParameters.WorkArea;
                        win.Top = workArea.Top;
                        win.Left = workArea.Left;
                        win.Width = workArea.Width;
                        // MaxHeight is capped to the work area so the window cannot cover the
                        // taskbar.
                        win.Height = win.MaxHeight = workArea.Height;

                        #endregion 设置页面默认大小

                        #region SizeChanged事件 修正窗体边界大小不正确

                        win.SizeChanged += new SizeChangedEventHandler((s, e) =>
                        {
                            // If the window grows past the work area, it snaps back to fill it
                            // exactly and counts as maximised.
                            if (win.ActualHeight > workArea.Height || win.ActualWidth > workArea.Width)
                            {
                                // For example, with a 1920x1040 work area, a resize to 1930 wide
                                // is reset to 1920x1040 at the work area's top-left corner.
                                win.ReleaseMouseCapture();

                                win.Top = workArea.Top;
                                win.Left = workArea.Left;
                                win.Width = workArea.Width;
                                win.Height = workArea.Height;

                                isMaxSized = true; //设置窗体最大化
                            }
                        });

                        #endregion SizeChanged事件 修正窗体边界大小不正确

                        #region MouseLeftButtonDown事件 左键拖动窗体

                        win.MouseLeftButtonDown += new MouseButtonEventHandler((s, e) =>
                        {
                            // DragMove throws when the left button is no longer pressed. Here that
                            // is ignored so clicks do not fail.
                            try { win.DragMove(); }
                            catch { }
                        });
                        #endregion MouseLeftButtonDown事件 左键拖动窗体
                    });
                }
                return _loaded;
            }
        }

        private DelegateCommand<object[]> _btnNormalLoaded;
        /// <summary>
        /// Wires a title-bar double-click to MaxSizeCmd. It only adds a handler, so each call adds
        /// one more.
        /// </summary>
        public DelegateCommand<object[]> BtnNormalLoadedCmd
        {
            get
            {
                if (_btnNormalLoaded == null)
                {
                    _btnNormalLoaded = new DelegateCommand<object[]>(objs =>
                    {
                        // Expects the title bar dock panel first and the maximise button, whose
                        // content is an Image, second. Anything else is ignored.
                        var dock = objs[0] as DockPanel;
                        var btn = objs[1] as Button;
                        var img = btn == null ? null : btn.Content as Image;

                        // If either element is not of the expected type, or the button's content
                        // is not an Image, nothing is wired.
                        if (btn == null || dock == null || img == null) return;

                        dock.PreviewMouseLeftButtonDown += new MouseButtonEventHandler((s, e) =>
                        {
                            // Double-clicking the title bar toggles maximise, just like the
                            // button.
                            if (e.ClickCount >= 2)
                            {
                                MaxSizeCmd.Execute(btn);
                                img.CaptureMouse();
                            }
                        });
                    });
                }
                return _btnNormalLoaded;
            }
        }

        #region
        private DelegateCommand<object> _selectWFCmd;
        /// <summary>
        /// A parameter that is not a WFTemplateModel leaves both permission flags as they were.
        /// </summary>
        public DelegateCommand<object> SelectWFCmd
        {
            get
            {
                if (_selectWFCmd == null)
                {
                    _selectWFCmd = new DelegateCommand<object>((obj) =>
                    {
                        var wfModel = obj as WFTemplateModel;
                        if (wfModel == null)
                            return;

                        // Only the creator gets edit and delete rights. Any other user gets both
                        // turned off.
                        if (wfModel.CreateUserID != UserId)
                        {
                            CanDelWF = CanEditWF = false;
                            return;
                        }
                        CanDelWF = CanEditWF = true;
                    });
                }
                return _selectWFCmd;
            }
        }

        #endregion

        #region 新建、打开、删除、编辑流程

        private DelegateCommand addwfcmd;
        /// <summary>
        /// Shows the add-template dialog modally with the main window as owner. Nothing here opens
        /// the template afterwards.
        /// </summary>
        public DelegateCommand AddWFCmd
        {
            get
            {
                if (addwfcmd == null)
                {
                    addwfcmd = new DelegateCommand(() =>
                    {
                        AddWfTemplateView addView = new AddWfTemplateView();

                        addView.Owner = view;
                        addView.ShowDialog();

                    });
                }
                return addwfcmd;
            }
        }

        private DelegateCommand<object> editwfcmd;
        public DelegateCommand<object> EditWFCmd
        {
            get
            {
                if (editwfcmd == null)
                {
                    editwfcmd = new DelegateCommand<object>((obj) =>
                    {
                        var wfTemplate = obj as WFTemplateModel;
                        // The creator check is repeated here so the command cannot be run for
                        // another user's template.
                        if (wfTemplate == null || wfTemplate.CreateUserID != UserId)
                            return;

                        // Goes through the prompt-to-save path, so unsaved edits to the template
                        // already open are offered for saving first.
                        OpenWfTemplateAction(wfTemplate);
                    });
                }
                return editwfcmd;
            }
        }

        private DelegateCommand<object> deltewfcmd;

        /// <summary>
        /// Applies the same creator check as editing. It confirms on the UI thread, then counts
        /// waiting instances and deletes on a background task.
        /// </summary>
        public DelegateCommand<object> DelteWFCmd
        {
            get
            {
                if (deltewfcmd == null)
                {
                    deltewfcmd = new DelegateCommand<object>(obj =>
                    {
                        var wfTemplate = obj as WFTemplateModel;
                        if (wfTemplate == null || wfTemplate.CreateUserID != UserId) return;

                        var msg = MessageBox.Show(view, "您确定要删除当前选中的流程模板吗？", "提示", MessageBoxButton.YesNo);
                        if (msg == MessageBoxResult.Yes)
                        {
                            IsBusy = true;
                            BusyText = "删除流程模板...";
                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    // Deletion is allowed only while the template has no waiting
                                    // instances. A count other than zero shows a message instead.
                                    var count = BpmManager.GetWFInstanceWaitingCounts(wfTemplate.WFTemplateID);
                                    if (count == 0)
                                    {
                                        BpmManager.DeleteWFTemplates(WFTemplateHelper.ToWFTemplateWrapper(wfTemplate));
                                        // If the deleted template is the one open, the designer is
                                        // cleared so it cannot be saved back.
                                        if (CurrentWFTemplate != null && CurrentWFTemplate.WFTemplateID == wfTemplate.WFTemplateID)
                                        {
                                            CurrentWFTemplate = null;
                                            // This runs on a pool thread, so InitDesignerView
                                            // hands the reset to the UI thread and waits for it.
                                            InitDesignerView();
                                        }
                                        // The busy state is cleared before the deletion is
                                        // published. Because the setters skip unchanged values,
                                        // the repeat in finally raises no further events.
                                        IsBusy = false;
                                        BusyText = string.Empty;
                                        // Tells subscribers such as the template list that this
                                        // template was removed.
                                        Publish(new Tuple<WFTemplateModel, Operation>(wfTemplate, Operation.Del));
                                    }
                                    else
                                    {
                                        Dispatcher.Invoke(new Action(() =>
                                        {
                                            MessageBox.Show(view, "该流程模板已经有发起的流程实例，不能删除！", "提示");
                                        }));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Dispatcher.Invoke(new Action(() =>
                                    {
                                        MessageBox.Show(view, ex.Message, "提示");
                                    }));
                                }
                                finally
                                {
                                    IsBusy = false;
                                    BusyText = string.Empty;
                                }
                            });
                        }
                    });
                }
                return deltewfcmd;
            }
        }

        #region 初始化设计器

        /// <summary>
        /// Can be called from any thread. It runs ResetDesigner directly when already on the UI
        /// thread; otherwise it blocks on Dispatcher.Invoke until the reset finishes, so callers
        /// can use the new designer right after.
        /// </summary>
        private void InitDesignerView()
        {
            if (Dispatcher.CheckAccess())
            {
                ResetDesigner();
                return;
            }
            Dispatcher.Invoke(new Action(ResetDesigner));
        }

        /// <summary>
        /// Must run on the UI thread because it creates WPF controls. Each call makes a fresh
        /// designer, so earlier undo history and handlers are left behind with the old instance.
        /// </summary>
        private void ResetDesigner()
        {
            // Registers the designers of the built-in activities before the designer is created.
            // This happens again on every reset.
            new DesignerMetadata().Register();
            designer = new WorkflowDesigner();
            // Replacing the panel contents removes the old designer's views from the window.
            view.desienerPanel.Content = designer.View;
            view.propertyPanel.Content = designer.PropertyInspectorView;
            // Validation errors land in WorkflowErrors. Save, Publish and Open all refuse to save
            // while this list is non-empty.
            var errorService = new DesignerViewHelper.ValidationErrorService(view.WorkflowErrors.Items);
            designer.Context.Services.Publish<IValidationErrorService>(errorService);
        }

        #endregion 初始化设计器

        /// <summary>
        /// Acts as a gate before opening. Yes with no errors saves and then opens, No drops the
        /// unsaved edits and opens, and Cancel or closing the box opens nothing.
        /// </summary>
        private void OpenWfTemplateAction(WFTemplateModel wfTemplate)
        {
            // Non-empty designer text means a template is open. Cancel keeps it open and opens
            // nothing.
            if (!string.IsNullOrEmpty(designer.Text))
            {
                var msg = MessageBox.Show(string.Format("您当前处于编辑状态，是否需要保存当前流程模板？", Environment.NewLine), "提示",
                    MessageBoxButton.YesNoCancel);
                if (msg == MessageBoxResult.Yes)
                {
                    // Choosing Yes with validation errors aborts both the save and the open.
                    if (view.WorkflowErrors.Items.Count > 0)
                    {
                        MessageBoxHelper.ShowInfoMessage("当前编辑的流程Swtich配置有误，请把流程中的Swtich分支表达式配置完整，再点保存！");
                        return;
                    }
                    // The save runs synchronously on the UI thread without the busy indicator. An
                    // exception from it leaves this method, and the new template is not opened.
                    SaveWfTemplateAction();
                    OpenWFTemplate(wfTemplate);
                }
                else if (msg == MessageBoxResult.No)
                {
                    OpenWFTemplate(wfTemplate);
                }
            }
            else
            {
                OpenWFTemplate(wfTemplate);
            }
        }

        /// <summary>
        /// Sets the current template before anything loads, then fetches the stored record by ID on
        /// a pool thread and loads it into the designer on the UI thread.
        /// </summary>
        private void OpenWFTemplate(WFTemplateModel wfTemplate)
        {
            // A fresh designer comes first, so the undo engine fetched below belongs to this
            // template and the handler is attached only once.
            InitDesignerView();
            CurrentWFTemplate = wfTemplate;
            CurrentWFTemplateId = wfTemplate.WFTemplateID;

            BusyText = "打开流程模板...";
            IsBusy = true;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Only the first record returned for the ID is used.
                    var wftpl = BpmManager.GetWFTemplatesByID(wfTemplate.WFTemplateID).Select(f => f.OriginalWFTemplate)
                        .FirstOrDefault();
                    // If no stored record is found, the designer stays empty and the finally block
                    // still clears the busy state.
                    if (wftpl == null) return;

                    // Loading, service lookups and event wiring are WPF work, so they go through
                    // the dispatcher. Invoke is synchronous, so the finally block runs only after
                    // this finishes.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        // A template with no stored diagram opens on a blank designer instead of
                        // failing to load.
                        if (!string.IsNullOrWhiteSpace(wftpl.WFTemplateData))
                        {
                            designer.Text = wftpl.WFTemplateData;
                            // Load with no argument parses the Text assigned just above.
                            designer.Load();
                        }
                        else
                        {
                            // An empty ActivityBuilder gives a blank root, so the undo engine and
                            // DesignerView services still exist for the wiring below.
                            designer.Load(new ActivityBuilder());
                        }

                        undoEngine = designer.Context.Services.GetService<UndoEngine>();
                        // undoEngine now points at this template's history, so UndoWFCmd and
                        // RedoWFCmd act on it.
                        undoEngine.UndoUnitAdded += undoEngine_UndoUnitAdded;
                        DesignerView _designerView = designer.Context.Services.GetService<DesignerView>();
                        // Only the shell bar items combined into this mask are shown. Any item
                        // left out is hidden.
                        _designerView.WorkflowShellBarItemVisibility = ShellBarItemVisibility.Variables |
                                                                       ShellBarItemVisibility.Arguments |
                                                                       ShellBarItemVisibility.Imports |
                                                                       ShellBarItemVisibility.Zoom |
                                                                       ShellBarItemVisibility.MiniMap;
                        // ShowTemplateName is the title text reapplied to the designer view by the
                        // handlers registered here.
                        RegisterDesignerViewEvent(wfTemplate.ShowTemplateName, _designerView);

                        IsBusy = false;
                        BusyText = string.Empty;
                    }));
                }
                finally
                {
                    // Also runs when no record is found and when an exception leaves the task.
                    IsBusy = false;
                    BusyText = string.Empty;
                }
            });
        }
        #endregion

        #endregion Commands

        #region UndoEngine 事件

        /// <summary>
        /// 检测当前流程操作
        /// 操作流程后执行(不能在此UndoUnit进行流程编辑)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void undoEngine_UndoUnitAdded(object sender, UndoUnitEventArgs e)
        {
            // Receives every designer change that produces an undo unit. For a released template
            // (IsValid) the change is reverted; otherwise the change is flushed and the template
            // marked modified.
            if (CurrentWFTemplate == null)
                return;

            if (CurrentWFTemplate.IsValid)
            {
                MessageBoxHelper.ShowInfoMessage("该流程模板已经发起流程，不能修改！");
                // AutoReset is false, so the timer fires only once. The handler also stops and
                // disposes it.
                var timer = new Timer(100);
                // The undo runs on the UI thread 100 ms later, so it happens after this handler
                // has returned rather than inside it.
                timer.Elapsed += delegate(object obj, ElapsedEventArgs arg)
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        undoEngine.Undo();
                        timer.Stop();
                        timer.Close();
                        timer.Dispose();
                    }));
                };
                timer.AutoReset = false;
                timer.Start();
            }
            else
            {
                // Flush pushes the edit into designer.Text, which saving reads. IsModify makes
                // Publish ask to save first.
                designer.Flush();
                IsModify = true;
            }
        }

        #endregion UndoEngine 事件

        #region DesignerView 事件

        /// <summary>
        /// 设置designerView可视化树的显示
        /// </summary>
        /// <param name="name"></param>
        /// <param name="designerView"></param>
        private void RegisterDesignerViewEvent(string name, DesignerView designerView)
        {
            // The shown title is reapplied after load, double-click and breadcrumb clicks.
            designerView.Loaded += new RoutedEventHandler((s, e) =>
            {
                // designer.View is read when the event fires, so the handler always uses the
                // current designer's view, not the one present at registration.
                ChangeDesignerViewTitle(designer.View, name);
            });
            designerView.MouseDoubleClick += new MouseButtonEventHandler((s, e) =>
            {
                ChangeDesignerViewTitle(designer.View, name);
            });
            designerView.PreviewMouseLeftButtonDown += new MouseButtonEventHandler((s, e) =>
            {
                // OriginalSource is the element actually clicked, so the check matches clicks on
                // the breadcrumb text itself, not on its container.
                var txt = e.OriginalSource as TextBlock;
                // The name is compared in lower case, so any casing of the breadcrumb text element
                // matches.
                if (txt != null && txt.Name.ToLower() == "breadcrumbelementtext")
                {
                    ChangeDesignerViewTitle(designer.View, name);
                }
            });
        }

        /// <summary>
        /// 改变designerView可视化树的显示
        /// </summary>
        /// <param name="view"></param>
        /// <param name="text"></param>
        private void ChangeDesignerViewTitle(DependencyObject view, string text)
        {
            // The 50 ms delay lets the designer finish building its visual tree before the title
            // text is changed. The timer fires on a pool thread, hence Dispatcher.Invoke.
            var timer = new Timer(50);
            timer.Elapsed += delegate(object obj, ElapsedEventArgs arg)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    DesignerViewHelper.GetVisualTree(view, text);      //改变designerView可视化树的显示
                }));
                // Stopping and disposing inside Elapsed releases the one-shot timer after its
                // single run.
                timer.Stop();
                timer.Close();
                timer.Dispose();
            };
            timer.AutoReset = false;
            timer.Start();
        }
        #endregion

        #region 保存当前编辑的流程

        /// <summary>
        /// Writes the template fields and XAML, rebuilds TaskList from the XAML, updates the
        /// template record, rewrites its form link, then syncs the task records by ID. It assumes
        /// CurrentWFTemplate is set.
        /// </summary>
        private void SaveWfTemplateAction()
        {
            CurrentWFTemplate.WFTemplateStatus = 1;// 流程模板状态正在使用
            CurrentWFTemplate.CreateDeptID = CurrentWFTemplate.SignOutDeptID = User.OrgID;
            // Saving makes the current user the creator. Only the creator may later edit or delete
            // the template.
            CurrentWFTemplate.CreateUserID = CurrentWFTemplate.SignOutUserID = UserId;
            CurrentWFTemplate.WFTemplateData = designer.Text;
            // WFLoadXaml keeps the diagram without designer view state, while WFTemplateData keeps
            // the full designer text used to reopen it.
            CurrentWFTemplate.WFLoadXaml = FileHelper.RemoveViewState(FileHelper.ActivityBuilderFromXaml(CurrentWFTemplate.WFTemplateData));
            // The XAML is loaded as a runnable Activity so GetActivities can walk the tree. A
            // diagram that fails to load throws here, after the in-memory template fields have
            // changed but before anything is stored.
            var sr = new StringReader(CurrentWFTemplate.WFTemplateData);
            var activity = ActivityXamlServices.Load(sr);
            // TaskList is rebuilt from scratch on every save, so it always mirrors only the
            // diagram being saved.
            TaskList = new List<WFTaskTemplate>();
            GetActivities(activity);
            // The template row is updated before the form link and the task rows.
            BpmManager.UpdateWFTemplate(WFTemplateHelper.ToWFTemplateWrapper(CurrentWFTemplate));
            SaveWFtemplateFormPermission();

            //存储
            var orgdata = BpmManager.GetWFTaskTemplates(CurrentWFTemplate.WFTemplateID).Select(f => f.OriginalWFTaskTemplate).ToList();
            var delTasks = new List<WFTaskTemplateWrapper>();
            foreach (var item in orgdata)
            {
                if (!TaskList.Any(s => s.WFTaskTemplateID == item.WFTaskTemplateID))
                {
                    delTasks.Add(new WFTaskTemplateWrapper(item));
                }
            }
            var newTasks = new List<WFTaskTemplateWrapper>();
            foreach (var item in TaskList)
            {
                if (!orgdata.Any(p => p.WFTaskTemplateID == item.WFTaskTemplateID))
                {
                    newTasks.Add(new WFTaskTemplateWrapper(item));
                }
            }

            if (delTasks.Count > 0)
                BpmManager.DeleteWFTaskTemplates(delTasks);
            if (newTasks.Count > 0)
            {
                BpmManager.AddWFTaskTemplates(newTasks);

                var tasks = newTasks.Select(f => f.OriginalWFTaskTemplate);
                // Default options are stored only for tasks added in this save. Tasks kept from
                // before keep their existing option records.
                foreach (var task in tasks)
                {
                    if (task.TaskOption != null && task.TaskOption.Count > 0)
                    {
                        var list = new List<WFTaskOptionWrapper>();
                        foreach (var p in task.TaskOption)
                        {
                            // Options take the validity of their owning task.
                            p.IsValid = task.IsValid;
                            list.Add(new WFTaskOptionWrapper(p));
                        }
                        // Each new task's options are stored with a separate call keyed by that
                        // task's ID.
                        BpmManager.AddTaskOptions(task.WFTaskTemplateID, list);
                    }
                }
            }

            // Reached only when every step above succeeds, so a save that throws leaves IsModify
            // set and Publish will offer to save again.
            IsModify = false;
        }

        /// <summary>
        /// With no FormTemplateID it returns early and existing form links stay as they are.
        /// Otherwise it sends a delete for every stored link plus one add for the current form as a
        /// single batch; for example, links X and Y with form Y produce delete X, delete Y, add Y.
        /// </summary>
        private void SaveWFtemplateFormPermission()
        {
            //2.流程模板和表单模板的关系
            if (string.IsNullOrEmpty(CurrentWFTemplate.FormTemplateID)) return;
            var list = new List<RightEntity>();

            #region 关系只保存到数据库

            // Every existing form link of this template is revoked in the same batch that grants
            // the current one. This leaves exactly one linked form.
            var formTplclaims = AuthorManager.GetClaimListByResourceType(CurrentWFTemplate.WFTemplateID, IdentityType.WFTemplate, "FormTemplate")
                .Select(p => p.OriginalCYClaimList);
            foreach (var item in formTplclaims)
            {
                var entity = new RightEntity
                {
                    IdentityID = CurrentWFTemplate.WFTemplateID,
                    IdentityType = IdentityType.WFTemplate,
                    ResourceType = ResourceType.FormTemplate,
                    ResourceID = item.ResourceID,
                    ActionType = RightActionType.DeleteRight
                };
                list.Add(entity);
            }

            #endregion

            var rightEntity = new RightEntity
            {
                IdentityID = CurrentWFTemplate.WFTemplateID,
                IdentityType = IdentityType.WFTemplate,
                ResourceType = ResourceType.FormTemplate,
                ResourceID = CurrentWFTemplate.FormTemplateID,
                ClaimRight = RightType.拥有,
                ActionType = RightActionType.AddRight
            };
            // The add entry goes last in the list, after all the deletes.
            list.Add(rightEntity);

            AuthorManager.OperationRightByBatch(list);
        }

        #endregion 保存当前编辑的流程

        #region 转换XAML为DAL实体

        /// <summary>
        /// 流程活动
        /// </summary>
        private List<WFTaskTemplate> TaskList;

        /// <summary>
        /// 获取当前编辑的流程信息
        /// </summary>
        /// <param name="activity"></param>
        private void GetActivities(Activity activity)
        {
            // Each recognised task activity becomes one task record and returns at once, so its
            // children are never scanned. Any other activity is only a container, and the walk
            // recurses into it. A new task activity type that should produce a record needs its
            // own branch placed before the recursion below.
            if (activity is BookmarkActivity)
            {
                var task = activity as BookmarkActivity;
                // The activity's TaskTmpID becomes the record ID, the key that the save sync
                // matches on, and its DisplayName becomes the task name.
                var tasktemplate = CreateWFTaskTemplate(task.TaskTmpID, task.DisplayName, EnumSignCheck.简单多数,
                    EnumWFTaskInstanceType.General);
                // Only BookmarkActivity, AccreditationActivity and AdvanceholderBookMarkActivity
                // get the default options. Every other task type is stored without options.
                var options = CreateDefaultTaskOptions(tasktemplate.WFTaskTemplateID);
                // The options iterator is turned into a list here, so its GUIDs are generated
                // once. Enumerating CreateDefaultTaskOptions again would produce new IDs.
                tasktemplate.TaskOption = new List<WFTaskOption>(options);
                TaskList.Add(tasktemplate);
                return;
            }
            if (activity is SignSummaryActivity)
            {
                var task = activity as SignSummaryActivity;
                var tasktemplate = CreateWFTaskTemplate(task.TaskTmpID, task.DisplayName, EnumSignCheck.简单多数, EnumWFTaskInstanceType.SignSum);
                TaskList.Add(tasktemplate);
                return;
            }
            if (activity is CallChildFlowActivity)
            {
                var task = activity as CallChildFlowActivity;
                // CallChildFlowActivity, CreateBudgeVerActivity and CYSwitchActivity use
                // EnumSignCheck.无. The other task types use 简单多数.
                var tasktemplate = CreateWFTaskTemplate(task.TaskTmpID, task.DisplayName, EnumSignCheck.无,
                    EnumWFTaskInstanceType.CallChildFolw);
                TaskList.Add(tasktemplate);
                return;
            }

            if (activity is AccreditationActivity)
            {
                var task = activity as AccreditationActivity;
                var tasktemplate = CreateWFTaskTemplate(task.TaskTmpID, task.DisplayName, EnumSignCheck.简单多数,
                    EnumWFTaskInstanceType.Accreditation);
                var options = CreateDefaultTaskOptions(tasktemplate.WFTaskTemplateID);
                tasktemplate.TaskOption = new List<WFTaskOption>(options);
                TaskList.Add(tasktemplate);
                return;
            }

            if (activity is CreateBudgeVerActivity)
            {
                var task = activity as CreateBudgeVerActivity;
                // CreateBudgeVerActivity is stored with the Summary task type.
                var tasktemplate = CreateWFTaskTemplate(task.TaskTmpID, task.DisplayName, EnumSignCheck.无,
                        EnumWFTaskInstanceType.Summary);
                TaskList.Add(tasktemplate);
                return;
            }
            if (activity is AdvanceholderBookMarkActivity)
            {
                var task = activity as AdvanceholderBookMarkActivity;
                var tasktemplate = CreateWFTaskTemplate(task.TaskTmpID, task.DisplayName, EnumSignCheck.简单多数,
                    EnumWFTaskInstanceType.General);
                var options = CreateDefaultTaskOptions(tasktemplate.WFTaskTemplateID);
                tasktemplate.TaskOption = new List<WFTaskOption>(options);
                TaskList.Add(tasktemplate);
                return;
            }
            if (activity is CheckIsExistApplyActivity)
            {
                var task = activity as CheckIsExistApplyActivity;
                var tasktemplate = CreateWFTaskTemplate(task.TaskTmpID, task.DisplayName, EnumSignCheck.简单多数,
                    EnumWFTaskInstanceType.CheckIsExistApplyInstance);
                TaskList.Add(tasktemplate);
                return;
            }
            if (activity is CYSwitchActivity)
            {
                var task = (CYSwitchActivity)activity;
                var tasktemplate = CreateWFTaskTemplate(task.TaskTmpID, task.DisplayName, EnumSignCheck.无,
                    EnumWFTaskInstanceType.CYSwitchActivity);
                TaskList.Add(tasktemplate);
                return;
            }

            // WorkflowInspectionServices.GetActivities yields only the direct children, and the
            // recursion below reaches deeper levels.
            IEnumerator<Activity> children = WorkflowInspectionServices.GetActivities(activity).GetEnumerator();
            while (children != null && children.MoveNext())
            {
                if (children.Current != null)
                {
                    GetActivities(children.Current);
                }
            }
        }

        /// <summary>
        /// 创建默认任务办理状态选项(使用非常简单的迭代器模式实现)
        /// </summary>
        /// <param name="tasktemplateId"></param>
        /// <returns></returns>
        private IEnumerable<WFTaskOption> CreateDefaultTaskOptions(string tasktemplateId)
        {
            // Runs as a lazy iterator, so nothing is built until it is enumerated. Each
            // enumeration creates two new options with fresh GUIDs, agree first and then reject.
            WFTaskOption taskoptionagree = new WFTaskOption()
            {
                IsValid = true,
                WFTaskOptionID = Guid.NewGuid().ToString(),
                WFTaskTemplateID = tasktemplateId,
                WFTaskOptionType = "同意",
                WFTaskOptionValue = "同意"
            };
            yield return taskoptionagree;
            WFTaskOption taskoptionreject = new WFTaskOption()
            {
                IsValid = true,
                WFTaskOptionID = Guid.NewGuid().ToString(),
                WFTaskTemplateID = tasktemplateId,
                WFTaskOptionType = "驳回",
                WFTaskOptionValue = "驳回"
            };
            yield return taskoptionreject;
        }

        /// <summary>
        /// 创建活动实体
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="taskName"></param>
        /// <param name="signCheck"></param>
        /// <param name="tasktype"></param>
        /// <returns></returns>
        private WFTaskTemplate CreateWFTaskTemplate(string taskId, string taskName, EnumSignCheck signCheck, EnumWFTaskInstanceType tasktype)
        {
            // Every record starts valid, with status 1, and is tied to the open template's ID, so
            // CurrentWFTemplate must be set.
            var tasktemplate = new WFTaskTemplate()
            {
                IsValid = true,
                SignCheck = signCheck,
                WFTaskTemplateStatus = 1,
                WFTaskTemplateID = taskId,
                WFTaskTemplateName = taskName,
                WFTaskTemplateType = tasktype,
                WFTemplateID = CurrentWFTemplate.WFTemplateID
            };
            // Text fields are set to empty rather than left null before the record is stored.
            tasktemplate.DutyID = tasktemplate.OrgID = tasktemplate.UserID = tasktemplate.Tag = tasktemplate.TimeLimitUnit =
                tasktemplate.OverTimeOperate = tasktemplate.Expand = tasktemplate.WFTaskTemplateCode = string.Empty;
            return tasktemplate;
        }
        #endregion 转换XAML为DAL实体
    }
}
