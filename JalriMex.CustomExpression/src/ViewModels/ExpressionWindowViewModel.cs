/*
 * Maintains the ordered list of route expressions (an expression text plus a route name) for one
 * workflow task, together with the form items those expressions can refer to. The constructor
 * stores the task id and starts a background load through BPMManager that fills ExpressionList,
 * sorted by ListOrder, and FormItems on the dispatcher. Commands switch between a grid view and an
 * editor view through ShowEditExpression, and editing an existing item works on a deep clone until
 * it is accepted. Add, delete and reorder set each touched item's ListOrder to its position in the
 * list. Accept, delete (when later items were renumbered) and SaveExpressionCmd send the whole
 * list back through SaveExpressionAction, while IsBusy and BusyText report progress.
 */
using JalriMex.CustomExpression.Kernels;
using JalriMex.CustomExpression.Models;
using JalriMex.FormObject;
using JalriMex.DraviTec;
using JalriMex.BPMObject;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace JalriMex.CustomExpression.ViewModels
{
    public class ExpressionWindowViewModel : Notification
    {
        /// <summary>
        /// The grid view is shown first. GetFormItems returns as soon as its task starts, so both
        /// lists may still be empty when construction finishes.
        /// </summary>
        public ExpressionWindowViewModel(string taskId)
        {
            this.taskId = taskId;
            IsShowExpressionGrid = true;
            GetFormItems();
        }

        /// <summary>
        /// Identifies the workflow task template; it selects what GetFormItems loads and is written
        /// as WFTaskTemplateID on every expression SaveExpressionAction sends.
        /// </summary>
        private string taskId;

        private bool _isShowExpressionEditor;
        /// <summary>
        /// 是否显示表达式编辑界面
        /// </summary>
        public bool IsShowExpressionEditor
        {
            get { return _isShowExpressionEditor; }
            // Title is set to the editor title on any change, to true or to false. Because
            // ShowEditExpression changes IsShowExpressionGrid right after this property, the grid
            // setter is the one that writes Title last when both change.
            set
            {
                if (_isShowExpressionEditor != value)
                {
                    _isShowExpressionEditor = value;
                    Title = "编辑表达式";
                    RaisePropertyChanged(() => IsShowExpressionEditor);
                }
            }
        }

        private bool _isShowExpressionGrid;
        /// <summary>
        /// 是否显示表达式列表
        /// </summary>
        public bool IsShowExpressionGrid
        {
            get { return _isShowExpressionGrid; }
            set
            {
                if (_isShowExpressionGrid != value)
                {
                    _isShowExpressionGrid = value;
                    Title = "表达式列表";
                    RaisePropertyChanged(() => IsShowExpressionGrid);
                }
            }
        }

        private RouteExpression _currentItem;
        /// <summary>
        /// 当前被选中项
        /// </summary>
        public RouteExpression CurrentItem
        {
            get { return _currentItem; }
            set
            {
                // Comparison is by reference. Raising CanExecuteChanged lets the Edit and Delete
                // commands re-run IsCurrentItemNotNull, so they follow the selection.
                if (_currentItem != value)
                {
                    _currentItem = value;
                    RaisePropertyChanged(() => CurrentItem);
                    DelExpressionCmd.RaiseCanExecuteChanged();
                    EditExpressionCmd.RaiseCanExecuteChanged();
                }
            }
        }

        private string _error;
        /// <summary>
        /// 输入的表达式的错误信息
        /// </summary>
        public string Error
        {
            get { return _error; }
            set
            {
                if (_error != value)
                {
                    _error = value;
                    RaisePropertyChanged(() => Error);
                }
            }
        }

        private ObservableCollection<RouteExpression> _expressionList;
        /// <summary>
        /// 表达式列表
        /// </summary>
        public ObservableCollection<RouteExpression> ExpressionList
        {
            // Lazily created and without a setter, so bindings keep one instance; GetFormItems
            // adds the loaded items to it on the UI thread.
            get
            {
                if (_expressionList == null)
                {
                    _expressionList = new ObservableCollection<RouteExpression>();
                }
                return _expressionList;
            }
        }

        private ObservableCollection<FormTemplateItem> _formItems;
        /// <summary>
        /// 当前步骤的输入信息表单
        /// </summary>
        public ObservableCollection<FormTemplateItem> FormItems
        {
            get
            {
                if (_formItems == null)
                {
                    _formItems = new ObservableCollection<FormTemplateItem>();
                }
                return _formItems;
            }
        }

        private bool _isBusy;

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    RaisePropertyChanged(() => IsBusy);
                }
            }
        }

        private string _busyText;

        public string BusyText
        {
            get { return _busyText; }
            set
            {
                if (_busyText != value)
                {
                    _busyText = value;
                    RaisePropertyChanged(() => BusyText);
                }
            }
        }

        private string _title;
        /// <summary>
        /// 当前界面的Title
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        private DelegateCommand<object> addExpressionCmd;
        /// <summary>
        /// 添加表达式命令
        /// </summary>
        public DelegateCommand<object> AddExpressionCmd
        {
            get
            {
                if (addExpressionCmd == null)
                {
                    // The editor is shown first, which also clears Error. The new item's ListOrder
                    // is the current count: with 3 items it gets 3, the index it will take when
                    // Accept appends it.
                    addExpressionCmd = new DelegateCommand<object>(obj =>
                    {
                        ShowEditExpression();
                        CurrentItem = new RouteExpression(null) { ListOrder = ExpressionList.Count };
                    });
                }
                return addExpressionCmd;
            }
        }

        private DelegateCommand _editExpressionCmd;
        /// <summary>
        /// 编辑命令
        /// </summary>
        public DelegateCommand EditExpressionCmd
        {
            get
            {
                if (_editExpressionCmd == null)
                {
                    _editExpressionCmd =
                       new DelegateCommand(() =>
                           {
                               ShowEditExpression();
                               // Only the clone is edited, so the listed item stays untouched
                               // until Accept copies Expression and Route back; Accept and Cancel
                               // find the listed original by matching Id.
                               CurrentItem = CurrentItem.DeepClone();
                           }, IsCurrentItemNotNull);
                }
                return _editExpressionCmd;
            }
        }

        private DelegateCommand _delExpressionCmd;
        /// <summary>
        /// 删除表达式命令
        /// </summary>
        public DelegateCommand DelExpressionCmd
        {
            get
            {
                if (_delExpressionCmd == null)
                {
                    _delExpressionCmd = new DelegateCommand(() =>
                    {
                        // The index is computed before removal. flag is true only when the deleted
                        // item was not the last one: with 4 items, deleting index 1 renumbers the
                        // remaining three to 0, 1, 2 and saves; deleting index 3 leaves 0 to 2
                        // unchanged and saves nothing.
                        if (CurrentItem != null && MessageBox.Show("你确定要删除选中的表达式吗？", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {
                            IsBusy = true;
                            BusyText = "保存表达式...";
                            var routeExpression = ExpressionList.FirstOrDefault(f => f.Id == CurrentItem.Id);
                            int index = ExpressionList.IndexOf(routeExpression);
                            bool flag = index < ExpressionList.Count - 1;
                            try
                            {
                                // The server delete runs before the local Remove, so if it throws,
                                // the item stays in the list and the message is shown.
                                BPMManager.Manager.DeleteWFRouteExpressions(routeExpression.Id.ToString());
                                ExpressionList.Remove(routeExpression);
                                if (flag)
                                {
                                    for (int i = 0, l = ExpressionList.Count; i < l; i++)
                                    {
                                        ExpressionList[i].ListOrder = i;
                                    }
                                    SaveExpressionAction();
                                }
                                // Selection moves to the first remaining item, or to null on an
                                // empty list, which disables Edit and Delete again.
                                CurrentItem = ExpressionList.FirstOrDefault();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                            finally
                            {
                                IsBusy = false;
                                BusyText = string.Empty;
                            }
                        }

                    }, IsCurrentItemNotNull);
                }
                return _delExpressionCmd;
            }
        }

        private ICommand _cancelAddExpressionCmd;
        /// <summary>
        /// 取消添加表达式命令
        /// </summary>
        public ICommand CancelAddExpressionCmd
        {
            get
            {
                if (_cancelAddExpressionCmd == null)
                {
                    _cancelAddExpressionCmd = new DelegateCommand(() =>
                        {
                            // A blank working item closes the editor without asking. Otherwise the
                            // user confirms, and declining returns with the editor still open and
                            // CurrentItem still the working copy.
                            if (string.IsNullOrWhiteSpace(CurrentItem.Expression) && string.IsNullOrWhiteSpace(CurrentItem.Route))
                            {
                                ShowEditExpression(false);
                            }
                            else if (MessageBox.Show("取消操作会放弃当前编辑的表达式\r\n你确定要取消吗？", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                            {
                                ShowEditExpression(false);
                            }
                            else
                            {
                                return;
                            }
                            // After closing, selection goes back to the listed item with the same
                            // Id. A new, never accepted item has no match, so the first item (or
                            // null) is selected.
                            var routeExpression = ExpressionList.FirstOrDefault(f => f.Id == CurrentItem.Id);
                            if (routeExpression == null)
                            {
                                CurrentItem = ExpressionList.FirstOrDefault();
                            }
                            else
                            {
                                CurrentItem = routeExpression;
                            }
                        });
                }
                return _cancelAddExpressionCmd;
            }
        }

        private ICommand _acceptAddExpressionCmd;
        /// <summary>
        /// 接受添加的表达式
        /// </summary>
        public ICommand AcceptAddExpressionCmd
        {
            get
            {
                if (_acceptAddExpressionCmd == null)
                {
                    _acceptAddExpressionCmd = new DelegateCommand(() =>
                        {
                            // Checks run in order (empty expression, empty route, RPN validation);
                            // the first failure sets Error and returns with the editor still open
                            // and nothing saved.
                            if (string.IsNullOrWhiteSpace(CurrentItem.Expression))
                            {
                                Error = string.Format("表达式不能为空。");
                                return;
                            }
                            if (string.IsNullOrWhiteSpace(CurrentItem.Route))
                            {
                                Error = string.Format("分支名称不能为空。");
                                return;
                            }
                            var resValidate = RPN.Instance.ValidateExpression(CurrentItem.Expression);
                            if (!resValidate)
                            {
                                Error = string.Format("输入的表达式有误，请重新输入！");
                                return;
                            }
                            // A new item is appended as the same object. For an existing one only
                            // Expression and Route are copied from the clone, and CurrentItem
                            // switches to the listed instance so the selection refers to a list
                            // member.
                            var curItem = ExpressionList.FirstOrDefault(f => f.Id == CurrentItem.Id);
                            if (curItem == null)
                            {
                                ExpressionList.Add(CurrentItem);
                            }
                            else
                            {
                                curItem.Expression = CurrentItem.Expression;
                                curItem.Route = CurrentItem.Route;
                                CurrentItem = curItem;
                            }
                            // Saving also closes the editor, but only after the server update
                            // succeeds.
                            SaveExpressionAction();
                        });
                }
                return _acceptAddExpressionCmd;
            }
        }

        private DelegateCommand _save;
        /// <summary>
        /// 保存表达式命令
        /// </summary>
        public DelegateCommand SaveExpressionCmd
        {
            get
            {
                if (_save == null)
                {
                    _save = new DelegateCommand(() =>
                    {
                        SaveExpressionAction();
                    });
                }
                return _save;
            }
        }

        private DelegateCommand<RouteExpression> _upmove;

        public DelegateCommand<RouteExpression> UpMoveCmd
        {
            get
            {
                if (_upmove == null)
                {
                    _upmove = new DelegateCommand<RouteExpression>(item =>
                    {
                        // Swaps with the previous item: for an item at index 2, the previous one
                        // gets ListOrder 2 and the item gets 1, then it is removed and reinserted
                        // at 1. Index 0 (or -1 for an item not in the list) does nothing. The new
                        // order is not saved here; it waits for a save command or a later accept
                        // or delete.
                        int index = ExpressionList.IndexOf(item);
                        if (index > 0)
                        {
                            var upitem = ExpressionList[index - 1];
                            upitem.ListOrder = index;
                            item.ListOrder = index - 1;
                            ExpressionList.Remove(item);
                            ExpressionList.Insert(item.ListOrder, item);
                            CurrentItem = item;
                        }
                    });
                }
                return _upmove;
            }
        }

        private DelegateCommand<RouteExpression> _downmove;

        public DelegateCommand<RouteExpression> DownMoveCmd
        {
            get
            {
                if (_downmove == null)
                {
                    _downmove = new DelegateCommand<RouteExpression>(item =>
                    {
                        int count = ExpressionList.Count;
                        int index = ExpressionList.IndexOf(item);
                        // The last rule cannot move down. An item not in the list gives -1, which
                        // this check rejects.
                        if (index >= 0 && index < (count - 1))
                        {
                            // ListOrder must be set before Insert, which uses it as the target
                            // index. With 4 items and index 1, the item gets 2 and its neighbour
                            // 1, and reinserting at 2 places it after that neighbour.
                            item.ListOrder = index + 1;
                            ExpressionList[index + 1].ListOrder = index;
                            ExpressionList.Remove(item);
                            ExpressionList.Insert(item.ListOrder, item);
                            CurrentItem = item;
                        }
                    });
                }
                return _downmove;
            }
        }

        /// <summary>
        /// 获取表达式模版
        /// </summary>
        private void GetFormItems()
        {
            // The busy flags are set on the calling thread and both server calls run on a worker.
            // Results are added through Dispatcher.Invoke, which runs the adding on the UI thread
            // that owns the bound collections.
            IsBusy = true;
            BusyText = "获取表达式...";
            Task.Factory.StartNew(() =>
            {
              try
              {
                // Sorting by ListOrder gives the list its display order; the stored ListOrder
                // values are kept as loaded and are not renumbered here.
                var expressions = BPMManager.Manager.GetWFRouteExpressions(taskId).OrderBy(f=>f.ListOrder).ToList();
                var inputWFItems = BPMManager.Manager.GetFormTemplateItemsByWFTaskTemplateID(taskId,true);
                // Adding happens only after both calls return, so a failure in either call leaves
                // both lists empty.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        foreach (var routeExp in expressions)
                        {
                            // The server's RouteExpressionID becomes the item's Id, so later Id
                            // matches in Accept, Cancel and Delete identify saved items.
                            ExpressionList.Add(new RouteExpression(routeExp.RouteExpressionID) { Expression = routeExp.RouteExpression, Route = routeExp.RouteValue,ListOrder=routeExp.ListOrder});
                        }
                        foreach (var item in inputWFItems)
                        {
                            FormItems.Add(item);
                        }
                    }));
              }
              catch (Exception ex)
              {
                  MessageBox.Show(ex.Message);
              }
              finally
              {
                // Runs after loading finishes or fails, ending the busy state either way.
                IsBusy = false;
                BusyText = string.Empty;
              }
            });
        }

        /// <summary>
        /// 模拟表达式数据
        /// </summary>
        private void MockExpression()
        {
            foreach (var item in Enumerable.Range(1, 10))
            {
                FormItems.Add(new FormTemplateItem() { DataValue = item.ToString(), DisplayName = string.Format("FormItem{0}", item) });
            }
        }

        /// <summary>
        /// 是否显示编辑表达式界面
        /// </summary>
        /// <param name="flag"></param>
        private void ShowEditExpression(bool flag = true)
        {
            // The two views are mutually exclusive. Error is cleared on every switch so a
            // validation message does not carry over to the next edit.
            IsShowExpressionEditor = flag;
            IsShowExpressionGrid = !flag;
            Error = string.Empty;
        }

        /// <summary>
        /// 当前被选中项是否不为null
        /// </summary>
        /// <returns></returns>
        private bool IsCurrentItemNotNull()
        {
            // Serves as CanExecute for Edit and Delete, re-evaluated whenever the CurrentItem
            // setter raises CanExecuteChanged.
            if (CurrentItem != null) return true;
            return false;
        }

        /// <summary>
        /// 保存表达式列表
        /// </summary>
        private void SaveExpressionAction()
        {
            // Returns as soon as the task starts; the busy state is cleared in the task's finally
            // block.
            IsBusy = true;
            BusyText = "保存表达式...";
            Task.Factory.StartNew(() =>
                {
                    // Every item is sent, each with its Id as a string, its ListOrder and the task
                    // id, so the server receives the entire ordered list and not only the changed
                    // items.
                    List<WFRouteExpression> routeExps = new List<WFRouteExpression>();
                    foreach (var item in ExpressionList)
                    {
                        routeExps.Add(new WFRouteExpression() {RouteExpressionID=item.Id.ToString(),RouteExpression=item.Expression,RouteValue=item.Route,WFTaskTemplateID=taskId,ListOrder=item.ListOrder });
                    }
                    try
                    {
                        // The editor closes only after this update succeeds. On an exception it
                        // stays open and the message is shown.
                        BPMManager.Manager.UpdateWFRouteExpressions(routeExps);
                        ShowEditExpression(false);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    finally {
                        IsBusy = false;
                        BusyText = string.Empty;
                    }
                });
        }
    }
}
