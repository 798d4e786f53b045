/*
 * Presents the workflow templates visible to the current user as a grouped, filterable collection
 * view, and supports refresh, keyword search and copying a template. Loading and copying run on
 * background tasks and send UI changes to the dispatcher, while IsBusy and BusyText report
 * progress. A copy reads the source template and its task templates, maps each old task ID to a
 * new GUID, and rewrites the template data and XAML with the new IDs. It then raises the version
 * and inserts the copy, its rights, task templates and route expressions. Add and delete
 * notifications, whether from the subscription or after a copy, are applied to the view on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using System.Windows.Data;
using System.Windows;

using JalriMex.BPMObject;

using Microsoft.Practices.Prism.Commands;
using JalriMex.BPM.Base.TaskLib.ViewModels;
using JalriMex.BPM.WFDesigner.Models;
using JalriMex.AuthorizationObject;
using JalriMex.BPM.WFDesigner.Helper;

namespace JalriMex.BPM.WFDesigner.ViewModels
{
    public class WFTemplateListViewModel : BaseViewModel
    {

        #region fields
        private bool _isBusy;
        private string busytext;
        /// <summary>
        /// Change notification is raised only when the value actually differs, so repeated sets
        /// from background tasks do not notify again.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set 
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    base.RaisePropertyChanged(() => IsBusy);
                }
            }
        }
        public string BusyText
        {
            get { return busytext; }
            set 
            {
                if (busytext != value)
                {
                    busytext = value;
                    base.RaisePropertyChanged(() => BusyText);
                }
            }
        }

        /// <summary>
        /// Backing list of the collection view. It is replaced on every load, and GetMaxVersion
        /// searches it for sibling versions.
        /// </summary>
        public List<WFTemplateModel> wfTemplateList;
        private ListCollectionView _wftemplateListView;
        /// <summary>
        /// 流程模板集合视图
        /// </summary>
        public ListCollectionView WFTemplateListView
        {
            get { return _wftemplateListView; }
            set
            {
                if (_wftemplateListView != value)
                {
                    _wftemplateListView = value;
                    base.RaisePropertyChanged(() => WFTemplateListView);
                }
            }
        }

        private DelegateCommand _refreshCmd;
        private DelegateCommand _copyWFTemplateCmd;
        private DelegateCommand<string> _searchCmd;

        #endregion

        #region ctor
        public WFTemplateListViewModel()
        {
            // 1.获取所有流程模板 
            GetWFTemplateListAction();
            // 2.订阅设计器操作 添加|删除 (设计器先保存到数据库再通知右侧流程列表更新)
            Subscribe<Tuple<WFTemplateModel, Operation>>(WFTemplateOption);
        }

        #endregion

        #region commands
        /// <summary>
        /// 刷新流程
        /// </summary>
        public DelegateCommand RefreshCmd
        {
            // Each refresh builds a new list and a new view, so a search filter set on the former
            // view is no longer applied.
            get { return _refreshCmd ?? (_refreshCmd = new DelegateCommand(() => { GetWFTemplateListAction(); })); }
        }

        /// <summary>
        /// 复制流程命令
        /// </summary>
        public DelegateCommand CopyWFTemplateCmd
        {
            get
            {
                return _copyWFTemplateCmd ??
                    (_copyWFTemplateCmd = new DelegateCommand(() =>
                        {
                            // The view's current item is the copy source; with nothing selected
                            // the command does nothing.
                            var oldWFtpl = WFTemplateListView.CurrentItem as WFTemplateModel;
                            if (oldWFtpl == null) { return; }

                            BusyText = "复制流程模板...";
                            IsBusy = true;

                            Task.Factory.StartNew(() =>
                            {
                                try
                                {
                                    string oldTemplateID = oldWFtpl.WFTemplateID;
                                    // The copy gets a fresh GUID as its template ID.
                                    string newTemplateID = Guid.NewGuid().ToString();

                                    string removedTaskIds = string.Empty;
                                    string createdTaskIds = string.Empty;
                                    // 老ID->新ID 字典
                                    Dictionary<string, string> taskIdDict = new Dictionary<string, string>();

                                    var wfTaskTemplateList = BpmManager.GetWFTaskTemplates(oldTemplateID).Select(s => s.OriginalWFTaskTemplate);

                                    // Every source task ID is mapped to a new GUID; a repeated
                                    // task ID would make Dictionary.Add throw, and the copy would
                                    // end in the catch block.
                                    wfTaskTemplateList.Select(f => f.WFTaskTemplateID).ToList().ForEach(key => taskIdDict.Add(key, Guid.NewGuid().ToString()));

                                    // 拷贝任务模板
                                    var wfTaskTemplateListCopy = TaskTemplateHelper.ToWFTaskTemplateWrapper(wfTaskTemplateList, newTemplateID, taskIdDict);

                                    // Aggregate throws on an empty sequence, hence the count
                                    // check; with no tasks both strings stay empty. For keys a, b,
                                    // c it yields "a,b,c". Keys and Values enumerate in matching
                                    // order, so the nth removed ID pairs with the nth created ID.
                                    if (taskIdDict.Count > 0)
                                    {
                                        // 拼接删除的任务
                                        removedTaskIds = taskIdDict.Keys.Aggregate((a, b) => string.Format("{0},{1}", a, b));
                                        // 拼接新建的任务
                                        createdTaskIds = taskIdDict.Values.Aggregate((a, b) => string.Format("{0},{1}", a, b));
                                    }

                                    // The copy starts from a fresh read of the source template
                                    // from storage, not from the selected list item. If that read
                                    // finds nothing, the task returns without saving and the
                                    // finally block clears the busy state.
                                    var newWFtpl = BpmManager.GetWFTemplatesByID(oldTemplateID).Select(f => f.OriginalWFTemplate).Select(f => new WFTemplateModel(f)).FirstOrDefault();

                                    if (newWFtpl == null) { return; }

                                    // The copy is saved as not valid, created and signed out by
                                    // the current user and department, and keeps the source's
                                    // business type name.
                                    newWFtpl.IsValid = false;
                                    newWFtpl.WFTemplateID = newTemplateID;
                                    newWFtpl.OrgName = GetLegalOrgName();
                                    newWFtpl.WFBisTypeName = oldWFtpl.WFBisTypeName;
                                    newWFtpl.CreateUserID = newWFtpl.SignOutUserID = UserId;
                                    newWFtpl.SignOutDeptID = newWFtpl.CreateDeptID = User.OrgID;
                                    
                                    // 替换任务模板主键
                                    newWFtpl.WFTemplateData = TaskTemplateHelper.ReplaceTaskTemplateId(newWFtpl.WFTemplateData,taskIdDict);
                                    newWFtpl.WFLoadXaml = TaskTemplateHelper.ReplaceTaskTemplateId(newWFtpl.WFLoadXaml,taskIdDict);
                                    // 生成版本
                                    newWFtpl.WFTemplateVer = GetMaxVersion(newWFtpl).IncreaseVersion().ToString();

                                    /* 授权对象主键|权限编码|父权限编码 */
                                    string rightPara = string.Empty;
                                    // 全局权限查询主键
                                    var oldActualFormIds = AuthorManager.GetClaimListByResourceType(oldTemplateID, IdentityType.WFTemplate, "FormTemplate").Select(p=> p.OriginalCYClaimList).Select(f=> f.ResourceID);
                                    // 拼接全局权限查询主键
                                    if (oldActualFormIds.Count() > 0)
                                    {
                                        rightPara = oldActualFormIds.Aggregate((a, b) => string.Format("{0},{1}", a, b));
                                    }
                                    
                                    /* 流转 */
                                    
                                    // 条件分支任务
                                    var customeSwtchTaskIds = wfTaskTemplateList.Where(f => f.WFTaskTemplateName.Contains("分支判断")).Select(f => f.WFTaskTemplateID);
                                    // 转换跳转表达式
                                    var wfRouteExpressions = CopyTaskTemplateRoutedExpression(customeSwtchTaskIds,taskIdDict);

                                    /* 操作 */
                                    
                                    #region 插入新数据库

                                    // 插入流程模板
                                    this.BpmManager.AddWFTemplates(newWFtpl.ToWFTemplateWrapper());
                                    // 插入授予权限
                                    this.AuthorManager.AddRight(IdentityType.WFTemplate, newWFtpl.WFTemplateID, ResourceType.WorkFlowTemplate, rightPara, RightType.拥有);
                                    // 插入任务模板
                                    BpmManager.AddWFTaskTemplates(wfTaskTemplateListCopy);
                                    // 插入跳转逻辑
                                    BpmManager.UpdateWFRouteExpressions(wfRouteExpressions);
                                    // 授权共享
                                    AuthorManager.CopyTaskTemplateRights(createdTaskIds, removedTaskIds);

                                    #endregion

                                    // Busy state is cleared before the success message blocks the
                                    // task; the finally block clears it again.
                                    IsBusy = false;
                                    BusyText = string.Empty;

                                    Dispatcher.Invoke(new Action(() =>
                                    {
                                        MessageBox.Show(Application.Current.MainWindow,"复制成功！");
                                    }));

                                    // The new template enters the view by the same path as
                                    // subscription notifications, which runs on the UI thread and
                                    // selects it.
                                    WFTemplateOption(new Tuple<WFTemplateModel, Operation>(newWFtpl, Operation.Add));
                                }
                                catch(Exception e)
                                {
                                    Dispatcher.Invoke(new Action(() =>
                                    {
                                        MessageBox.Show(Application.Current.MainWindow, e.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    }));
                                }
                                finally
                                {
                                    IsBusy = false;
                                    BusyText = string.Empty;
                                }
                                
                            });                            
                        }));
            }
        }

        public DelegateCommand<string> SearchCmd
        {
            get
            {
                return _searchCmd ??
                       (_searchCmd = new DelegateCommand<string>((keyWord) =>
                       {
                           // A blank keyword removes the filter so all templates show. Otherwise a
                           // template is kept when its name contains the keyword, compared
                           // case-sensitively.
                           if (string.IsNullOrWhiteSpace(keyWord))
                           {
                               WFTemplateListView.Filter = null;
                               return;
                           }

                           WFTemplateListView.Filter = p =>
                           {
                               var wftpl = p as WFTemplateModel;
                               if (wftpl == null) { return false; }
                               return wftpl.WFTemplateName.Contains(keyWord);
                           };
                       }));
            }
        }
        #endregion

        private void WFTemplateOption(Tuple<WFTemplateModel, Operation> obj)
        {
            // The change is applied directly when already on the UI thread; otherwise the calling
            // thread waits until the dispatcher has applied it.
            if (Dispatcher.CheckAccess())
            {
                ChangeWFTemplateList(obj);
            }
            else
            {
                Dispatcher.Invoke(new Action(() =>ChangeWFTemplateList(obj)));
            }
        }

        private void ChangeWFTemplateList(Tuple<WFTemplateModel, Operation> obj)
        {
            if (obj.Item1 == null) { return; }
            // 添加
            if(obj.Item2 == Operation.Add)
            {
                // AddNewItem with CommitNew adds the template to the view and its source list.
                // Refresh then re-applies grouping and filter before the new item is selected.
                WFTemplateListView.AddNewItem(obj.Item1);
                WFTemplateListView.CommitNew();
                WFTemplateListView.Refresh();
                WFTemplateListView.MoveCurrentTo(obj.Item1);  
            }
            else if(obj.Item2 == Operation.Del)
            {

                // Selection moves to the item before the removed one, and index 0 stays 0 so the
                // following item takes its place. Removing index 3 selects index 2 of what
                // remains. A template absent from the view gives -1, which moves the current
                // position before the first item.
                int current = WFTemplateListView.IndexOf(obj.Item1);
                if (current > 0)
                {
                    --current;
                }
                WFTemplateListView.Remove(obj.Item1);
                WFTemplateListView.MoveCurrentToPosition(current);
            }
            
        }

        private void GetWFTemplateListAction()
        {
            IsBusy = true;
            BusyText = "加载流程模板...";
            Task.Factory.StartNew(() =>
            {
                try
                {
                   // Templates are ordered by their version string compared as text, descending,
                   // rather than by numeric Version order.
                   wfTemplateList = BpmManager.GetWFTemplatesByUserID(this.UserId).Select(f => f.OriginalWFTemplate).
                        Select(f => new WFTemplateModel(f)).OrderByDescending(s => s.WFTemplateVer).ToList();

                   // The view is created on the background task, while the grouping by
                   // WFBisTypeName is added through the dispatcher; the list then shows one group
                   // per business type.
                   WFTemplateListView = new ListCollectionView(wfTemplateList);

                   Dispatcher.Invoke(new Action(() =>
                   {
                       WFTemplateListView.GroupDescriptions.Add(new PropertyGroupDescription("WFBisTypeName"));
                   }));
                }
                catch (Exception e)
                {
                    // A load failure is shown to the user; if nothing was loaded yet, an empty
                    // list is kept so the view is never null.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        if (WFTemplateListView == null)
                        {
                            wfTemplateList = new List<WFTemplateModel>();
                            WFTemplateListView = new ListCollectionView(wfTemplateList);
                        }
                        MessageBox.Show(Application.Current.MainWindow, e.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }));
                }
                finally
                {
                    // Runs after success and after failure alike, so the busy indicator never
                    // stays on.
                    IsBusy = false;
                    BusyText = string.Empty;
                }
            });
        }
        
        /// <summary>
        /// 找出当前流程模板，业务类别下的最高版本号
        /// </summary>
        /// <param name="wfTemplateModel"></param>
        /// <returns></returns>
        private Version GetMaxVersion(WFTemplateModel wfTemplateModel)
        {
            // The search starts from the template's own version, so with no matching loaded
            // template that version is returned unchanged. A version string that Version cannot
            // parse throws, and the copy ends in its catch block.
            Version maxVersion = new Version(wfTemplateModel.WFTemplateVer);
            if (wfTemplateList.Count > 0)
            {
                // Takes the highest version among loaded templates with the same code, business type
                // and creating department. Given 1.0.2 and 1.0.5, the copy gets 1.0.5 with its version increased.
                var finderTemplateModelList = wfTemplateList.FindAll(s => s.WFTemplateCode == wfTemplateModel.WFTemplateCode
                && s.WFBisTypeID == wfTemplateModel.WFBisTypeID && s.CreateDeptID == wfTemplateModel.CreateDeptID);

                foreach (var f in finderTemplateModelList)
                {
                    var version = new Version(f.WFTemplateVer);
                    if (maxVersion < version)
                    {
                        maxVersion = version;
                    }
                }
                return maxVersion;
            }
            return maxVersion;
        }

        /// <summary>
        /// 复制新的任务模板跳转表达式
        /// </summary>
        /// <param name="customeSwtchTaskIds">自定义选择任务模板主键集合</param>
        /// <param name="taskIdDict">原始任务模板主键，克隆任务模板主键字典集合</param>
        /// <returns></returns>
        private IEnumerable<WFRouteExpression> CopyTaskTemplateRoutedExpression(IEnumerable<string> customeSwtchTaskIds, Dictionary<string, string> taskIdDict)
        {
            // Each route expression of a switch task is re-pointed to that task's copy and given a
            // new GUID. The objects returned by GetWFRouteExpressions are changed in place. A task
            // ID missing from the dictionary throws KeyNotFoundException while the caller
            // enumerates.
            foreach (string taskId in customeSwtchTaskIds)
            {
                var expressions = this.BpmManager.GetWFRouteExpressions(taskId);
                foreach (var exp in expressions)
                {
                    exp.WFTaskTemplateID = taskIdDict[exp.WFTaskTemplateID];
                    exp.RouteExpressionID = Guid.NewGuid().ToString();
                    yield return exp;
                }
            }
        }
    }
}
