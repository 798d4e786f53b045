/*
 * Loads and saves the approver setting of one workflow task template: an org or relative org
 * level, plus either a duty or an employee, or a duty and a set of department fields from the
 * process form. The constructor runs a chain of background tasks that fills OrgList, then
 * DutyList, then reads the stored approver and preselects its org in the tree. Tree commands then
 * react to user choices, loading employees, child orgs or the dynamic department list on
 * background tasks, and every collection change is marshalled onto the UI thread with
 * Dispatcher.Invoke. SelectedOrg and approver are shared by the loaders, the commands and
 * SaveTaskApproveAction, which writes the result back through BpmManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using System.Collections.ObjectModel;
using JalriMex.AuthorizationObject;
using System.Configuration;
using JalriMex.BPM.ObjectManager;
using JalriMex.AuthorizationManager;
using System.Threading.Tasks;
using JalriMex.BPM.Base.TaskLib.TreeCore;
using JalriMex.BPM.Base.TaskLib.Models;
using JalriMex.RennoVel;
using JalriMex.FormObject;
using JalriMex.BPMObject;

namespace JalriMex.BPM.Base.TaskLib.ViewModels
{
    public class ActivityApproveViewModel : BaseViewModel
    {
        /// <summary>
        /// Id of the "process department" pseudo-entry; the selection handler and the save compare
        /// SelectedOrg.Id against it by value to switch into dynamic-org mode.
        /// </summary>
        public const string dynamicOrgId = "dynamicOrg";
        public const string dynamicOrgName = "流程部门";

        /// <summary>
        /// Supplies TaskTemplateID and the StartBusy/StopBusy indicator that every loader brackets
        /// its work with.
        /// </summary>
        private readonly ActivitySettingMainViewModel ParentVm = null;
        /// <summary>
        /// Set by tree selection, tree expansion and LoadApproveInfo, and read by the save; it
        /// raises no change notification.
        /// </summary>
        private OrgModel SelectedOrg;


        /// <summary>
        /// First stored approver of the task template, filled by LoadApproveInfo; it stays null
        /// until that task finishes or when nothing is stored, and the commands use it only to
        /// preselect values.
        /// </summary>
        private Approver approver = null;


        /// <summary>
        /// Used by the save only when SelectedOrg is the dynamic entry; SelectDuty covers every
        /// other org.
        /// </summary>
        private CYDuty _dyDuty;
        /// <summary>
        /// 动态机构审批人职责
        /// </summary>
        public CYDuty DyDuty
        {
            get { return _dyDuty; }
            set
            {
                if (_dyDuty != value)
                {
                    _dyDuty = value;
                    this.RaisePropertyChanged(() => this.DyDuty);
                }
            }
        }

        private CYDuty _selectDuty;
        /// <summary>
        /// 审批人职责
        /// </summary>
        public CYDuty SelectDuty
        {
            get { return _selectDuty; }
            set
            {
                if (_selectDuty != value)
                {
                    _selectDuty = value;
                    this.RaisePropertyChanged(() => this.SelectDuty);
                }
            }
        }
        private CYEmployee _selectEmployee;
        /// <summary>
        /// 审批人人员
        /// </summary>
        public CYEmployee SelectEmployee
        {
            get { return _selectEmployee; }
            set
            {
                if (_selectEmployee != value)
                {
                    _selectEmployee = value;
                    this.RaisePropertyChanged(() => this.SelectEmployee);
                }
            }
        }





        /// <summary>
        /// Built lazily on first access; LoadOrgTreeSource appends relative upward and downward
        /// levels and the user's own orgs after these fixed entries.
        /// </summary>
        private ObservableCollection<OrgModel> _orgList;
        public ObservableCollection<OrgModel> OrgList
        {
            get
            {
                if (_orgList == null)
                {
                    _orgList = new ObservableCollection<OrgModel>();
                    // The IsProject setting must exist and parse as a boolean, or this getter
                    // throws; with "false" the dynamic entry is added first.
                    if (!Boolean.Parse(ConfigurationManager.AppSettings["IsProject"].ToString()))
                    {
                        _orgList.Add(new OrgModel { Id = dynamicOrgId, Name = dynamicOrgName });
                    }
                    // Relative entries use numeric ids, and the selection handler relies on this:
                    // ids that parse as an int are treated as relative levels, and all others are
                    // looked up as real orgs.
                    _orgList.Add(new OrgModel { Id = string.Format("0"), Name = string.Format("本部门") });
                    _orgList.Add(new OrgModel { Id = string.Format("1"), Name = string.Format("本机构") });
                }
                return _orgList;
            }
        }
        /// <summary>
        /// Filled by GetDynamicOrgListInFormTemplate; the IsSelected flags of its items become the
        /// comma-joined OrgFormItems on save.
        /// </summary>
        private ObservableCollection<OrgModel> _dynamicOrgList;
        /// <summary>
        /// 动态机构列表
        /// </summary>
        public ObservableCollection<OrgModel> DynamicOrgList
        {
            get
            {
                if (_dynamicOrgList == null)
                {
                    _dynamicOrgList = new ObservableCollection<OrgModel>();
                }
                return _dynamicOrgList;
            }
        }


        /// <summary>
        /// After ResetEmployeeList the first item is always the "-1" placeholder, and employees of
        /// an org are appended after it.
        /// </summary>
        private ObservableCollection<CYEmployee> _employeList;
        public ObservableCollection<CYEmployee> EmployeeList
        {
            get
            {
                if (_employeList == null)
                {
                    _employeList = new ObservableCollection<CYEmployee>();
                }
                return _employeList;
            }
        }
        private ObservableCollection<CYDuty> _dutyList;
        public ObservableCollection<CYDuty> DutyList
        {
            get
            {
                if (_dutyList == null)
                {
                    _dutyList = new ObservableCollection<CYDuty>();
                }
                return _dutyList;
            }
        }

        /// <summary>
        /// The save checks this flag before IsEmployeRadioChecked, so if both are true the duty is
        /// stored and the employee is ignored.
        /// </summary>
        private bool _isDutyRadioChecked;
        /// <summary>
        /// 指定职责选中
        /// </summary>
        public bool IsDutyRadioChecked
        {
            get { return _isDutyRadioChecked; }
            set
            {
                if (_isDutyRadioChecked != value)
                {
                    _isDutyRadioChecked = value;
                    this.RaisePropertyChanged(() => this.IsDutyRadioChecked);
                }
            }
        }

        private bool _isEmployeRadioChecked;
        /// <summary>
        /// 指定员工选中
        /// </summary>
        public bool IsEmployeRadioChecked
        {
            get { return _isEmployeRadioChecked; }
            set
            {
                if (_isEmployeRadioChecked != value)
                {
                    _isEmployeRadioChecked = value;
                    this.RaisePropertyChanged(() => this.IsEmployeRadioChecked);
                }
            }
        }


        /// <summary>
        /// 动态部门
        /// </summary>
        private bool _isShowDynamicPanel;
        /// <summary>
        /// 是否显示动态信息面板
        /// </summary>
        public bool IsShowDynamicInfoPanel
        {
            get { return _isShowDynamicPanel; }
            set
            {
                if (_isShowDynamicPanel != value)
                {
                    _isShowDynamicPanel = value;
                    this.RaisePropertyChanged(() => this.IsShowDynamicInfoPanel);
                }
            }
        }
        /// <summary>
        /// 全选动态部门
        /// </summary>
        private bool _isdySelectAll;
        /// <summary>
        /// 全选动态部门
        /// </summary>
        public bool IsDySelectAll
        {
            get { return _isdySelectAll; }
            set
            {
                if (_isdySelectAll != value)
                {
                    _isdySelectAll = value;
                    this.RaisePropertyChanged(() => this.IsDySelectAll);
                }
            }
        }



        /// <summary>
        /// The three loaders run one after another on the thread pool, because LoadApproveInfo
        /// looks up OrgList and DutyList. Each continuation runs once the previous task completes,
        /// whether or not that task threw.
        /// </summary>
        public ActivityApproveViewModel(ActivitySettingMainViewModel parentVm)
        {
            ParentVm = parentVm;
            // The duty option is the default until a stored approver with only a user id switches
            // the radio in the selection handler.
            IsDutyRadioChecked = true;

            Task.Factory.StartNew(() =>
            {
                LoadOrgTreeSource();

            }).ContinueWith((task) =>
            {
                LoadDutySource();

            }).ContinueWith((task) =>
            {
                LoadApproveInfo();
            });


        }


        /// <summary>
        /// 选中树节点事件
        /// </summary>
        private DelegateCommand<Tree> _selectedTreeNode;

        /// <summary>
        /// 选中树节点事件
        /// </summary>
        public DelegateCommand<Tree> TreeNodeSelectedCmd
        {

            get
            {

                if (_selectedTreeNode == null)
                {
                    _selectedTreeNode = new DelegateCommand<Tree>(
                        (tree) =>
                        {


                            // The tree's SelectedItem must be an OrgModel; anything else ends the
                            // handler without changing state.
                            if (tree == null)
                            {
                                return;
                            }
                            SelectedOrg = tree.SelectedItem as OrgModel;
                            // For the dynamic entry, the handler shows the dynamic panel, loads
                            // the form's department fields and skips the employee logic entirely.
                            if (SelectedOrg == null)
                                return;
                            //判断是否为动态机构处理
                            if (SelectedOrg.Id == dynamicOrgId)
                            {
                                //显示动态控制面板
                                IsShowDynamicInfoPanel = true;
                                //获取流程中机构
                                GetDynamicOrgListInFormTemplate();
                                return;
                            }
                            // For a stored approver, a duty id wins over a user id when restoring
                            // which radio is checked.
                            IsShowDynamicInfoPanel = false;
                            if (approver != null)
                            {
                                if (!string.IsNullOrEmpty(approver.DutyID))
                                {
                                    IsDutyRadioChecked = true;
                                    SelectDuty = DutyList.FirstOrDefault(p => p.DutyID == approver.DutyID);
                                }
                                else if (!string.IsNullOrEmpty(approver.UserID))
                                {
                                    IsEmployeRadioChecked = true;
                                }
                            }
                            // Non-numeric ids are real orgs, so their employees are loaded and the
                            // stored user is preselected. Of the numeric ids, only "0" resets the
                            // list to the placeholder and selects it; any other level, such as
                            // "1", leaves EmployeeList as it was.
                            int id = 0;
                            bool flag = int.TryParse(SelectedOrg.Id, out id);
                            if (!flag)
                            {
                                GetEmployeeByOrg(SelectedOrg.Id, approver?.UserID);
                            }
                            else
                            {
                                if (int.Parse(SelectedOrg.Id) == 0)
                                {
                                    ResetEmployeeList();
                                    SelectEmployee = EmployeeList.FirstOrDefault(f => f.UserID == "-1");
                                }
                            }

                        });
                }
                return _selectedTreeNode;
            }
        }

        /// <summary>
        /// 展开树节点
        /// </summary>
        private DelegateCommand<object> _expandTreeNode;
        /// <summary>
        /// 展开树节点
        /// </summary>
        public DelegateCommand<object> TreeNodeExpanded
        {
            get
            {
                if (_expandTreeNode == null)
                {
                    _expandTreeNode = new DelegateCommand<object>((obj) =>
                     {


                         // The view passes an object[] whose first element is the expanded
                         // OrgModel; any other shape is ignored.
                         if (obj.GetType() != typeof(object[]))
                         {
                             return;
                         }
                         object[] objs = (object[])obj;
                         OrgModel orgModel = objs[0] as OrgModel;
                         if (orgModel == null)
                             return;
                         //避免事件传参中SelectedOrg比实际选中节点值小的问题
                         if (SelectedOrg != orgModel)
                         {
                             SelectedOrg = orgModel;
                         }
                         //展开时只加载一级
                         if (orgModel.Children == null || orgModel.Children.Count > 1)
                         {
                             // Children is null for lowest orgs. A count above one means children
                             // are already loaded. Exactly one child, which is what the
                             // placeholder leaves, triggers a fetch, so a node whose only real
                             // child is loaded is fetched again on each expand.
                             return;
                         }
                         GetOrgChildren(orgModel);
                     });
                }
                return _expandTreeNode;
            }
        }

        /// <summary>
        /// 全选动态树形结构
        /// </summary>
        private DelegateCommand<bool?> _selectAllDyOrgCmd;
        /// <summary>
        /// 全选动态树形结构
        /// </summary>
        public DelegateCommand<bool?> SelectAllDyOrgCmd
        {
            get
            {
                if (_selectAllDyOrgCmd == null)
                {
                    _selectAllDyOrgCmd = new DelegateCommand<bool?>((obj) =>
                    {


                        if (obj == null)
                            return;
                        // A null (indeterminate) check state is ignored. Otherwise each dynamic
                        // org gets the same flag, and IsDySelectAll itself is not touched here.
                        DynamicOrgList.AsParallel().ForAll(f =>
                        {
                            f.IsSelected = obj.Value;
                        });

                    });
                }
                return _selectAllDyOrgCmd;
            }
        }

        /// <summary>
        /// 加载机构树
        /// </summary>
        private void LoadOrgTreeSource()
        {
            // Runs on a pool thread, so each OrgList change goes through Dispatcher.Invoke. Invoke
            // is synchronous, so each lambda reads the loop's i before the next iteration changes
            // it.
            ParentVm.StartBusy("获取机构列表...");

            int orgLevelPeak; //机构高度
            // A missing or unparseable setting leaves 0, and the loop then adds nothing. For
            // example, peak 3 adds Id "2" (up 1 level) and Id "3" (up 2 levels), while valley -2
            // adds "-1" and "-2" (down 1 and 2 levels).
            int.TryParse(ConfigurationManager.AppSettings["OrgLevelPeak"], out orgLevelPeak);

            int orgLevelValley;//机构低度
            int.TryParse(ConfigurationManager.AppSettings["OrgLevelValley"], out orgLevelValley);

            for (int i = 2; i <= orgLevelPeak; i++)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    OrgList.Add(new OrgModel { Id = i.ToString(), Name = string.Format("上{0}级机构", i - 1) });
                }));

            }
            for (int i = -1; i >= orgLevelValley; i--)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    OrgList.Add(new OrgModel { Id = i.ToString(), Name = string.Format("下{0}级机构", Math.Abs(i)) });
                }));

            }
            // Each non-lowest org gets one empty placeholder child, so the tree shows an expander;
            // TreeNodeExpanded replaces it with the real children.
            var orgModelList = AuthorManager.GetUserOrgs(UserId).Select(f => f.OriginalOrg).Select(f => new OrgModel(f));
            foreach (var item in orgModelList)
            {
                if (!item.IsLowest)
                {
                    item.Children = new ObservableCollection<OrgModel>();
                    item.Children.Add(new OrgModel());
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    OrgList.Add(item);
                }));
            }
            ParentVm.StopBusy();

        }
        /// <summary>
        /// 加载职责
        /// </summary>
        private void LoadDutySource()
        {
            ParentVm.StartBusy("获取职责列表...");
            // Duties are added one at a time on the UI thread, and they must be in place before
            // LoadApproveInfo matches the stored DutyID.
            var list = AuthorManager.GetDutyByUser(UserId).Select(f => f.OriginalDuty);
            foreach (var dy in list)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    DutyList.Add(dy);
                }));
            }
            ParentVm.StopBusy();
        }
        /// <summary>
        /// 加载审批信息
        /// </summary>
        private void LoadApproveInfo()
        {
            // Only the first approver of the "WFTaskTemplate" resource is used.
            approver = BpmManager.GetApproverList(ParentVm.TaskTemplateID, "WFTaskTemplate").Select(f => f.OriginalApprover).FirstOrDefault();
            if (approver != null && !string.IsNullOrEmpty(approver.OrgID))
            {
                // A stored id that matches an OrgList entry, such as a relative level, the dynamic
                // entry or a top org, is selected directly. Any other org is found by building its
                // ancestor path into the tree.
                var org = OrgList.FirstOrDefault(f => f.Id == approver.OrgID);
                if (org == null)
                {
                    SelectedOrg = GetParentAndSiblingOrgs(approver.OrgID);
                }
                else
                {
                    SelectedOrg = org;
                }
                if (SelectedOrg != null)
                {
                    SelectedOrg.IsSelected = true;
                }

                // Radio flags are not set here; only the selection handler restores them from
                // approver.
                SelectDuty = DutyList.FirstOrDefault(p => p.DutyID == approver.DutyID);

                int id = 0;
                // Employees are loaded only for a real org, with the stored user preselected once
                // they arrive.
                bool flag = int.TryParse(SelectedOrg.Id, out id);
                if (!flag)
                {
                    GetEmployeeByOrg(SelectedOrg.Id, approver?.UserID);
                }
            }
        }

        /// <summary>
        /// Fetches the list holding orgId and its parent and siblings, then walks upward. Example:
        /// C under B under A, with A in OrgList. C's call removes B from its list and recurses on
        /// B. That call finds A in OrgList, sets A.Children to B and its siblings, expands A and
        /// returns that B instance. C's call then sets B.Children to C and its siblings, and the
        /// method returns C.
        /// </summary>
        private OrgModel GetParentAndSiblingOrgs(string orgId)
        {
            var cyOrgList = AuthorManager.GetParentAllChildOrgs(orgId).Select(f => f.OriginalOrg);
            // ToList materialises the models once, so the instance returned as currentOrg is the
            // same one placed into its parent's Children.
            var parentAndSiblingOrgList = ConvertCYOrg2OrgModel(cyOrgList).ToList();
            var currentOrg = parentAndSiblingOrgList.FirstOrDefault(p => p.Id == orgId);
            var parentOrg = parentAndSiblingOrgList.FirstOrDefault(p => p.Id == currentOrg.POrgID);
            ExpandAndSelectOrg(currentOrg);
            // Recursion stops when there is no parent, the parent has no POrgID, or the parent
            // already sits at the top of OrgList.
            if (parentOrg != null && !string.IsNullOrEmpty(parentOrg.POrgID) && !OrgList.Any(f => f.Id == parentOrg.Id))
            {

                parentAndSiblingOrgList.Remove(parentOrg);
                parentOrg = GetParentAndSiblingOrgs(parentOrg.Id);
                SetChildrenOfParentOrg(parentAndSiblingOrgList, parentOrg);
            }
            else
            {
                parentAndSiblingOrgList.Remove(parentOrg);
                parentOrg = OrgList.FirstOrDefault(f => f.Id == currentOrg.POrgID);
                SetChildrenOfParentOrg(parentAndSiblingOrgList, parentOrg);
            }
            return currentOrg;
        }

        /// <summary>
        /// Lazy: new OrgModel instances are created on each enumeration. Non-lowest orgs get the
        /// same placeholder child as in LoadOrgTreeSource.
        /// </summary>
        private IEnumerable<OrgModel> ConvertCYOrg2OrgModel(IEnumerable<CYOrg> cyOrgList)
        {
            foreach (var cyOrg in cyOrgList)
            {
                var orgModel = new OrgModel(cyOrg);
                if (!orgModel.IsLowest)
                {
                    orgModel.Children = new ObservableCollection<OrgModel>();
                    orgModel.Children.Add(new OrgModel());
                }
                yield return orgModel;
            }
        }

        /// <summary>
        /// Replaces any placeholder or earlier children with the given list and expands the parent;
        /// a null parent leaves the list unattached.
        /// </summary>
        private void SetChildrenOfParentOrg(IEnumerable<OrgModel> parentAndSiblingOrgList, OrgModel porg)
        {
            if (porg != null)
            {
                porg.Children = new ObservableCollection<OrgModel>(parentAndSiblingOrgList);
                ExpandAndSelectOrg(porg);
            }
        }

        /// <summary>
        /// Only expands; lowest orgs are left alone because they have no children to show.
        /// </summary>
        private void ExpandAndSelectOrg(OrgModel org)
        {
            if (org != null)
            {
                if (org.IsLowest)
                {
                    return;
                }
                org.IsExpanded = true;
            }
        }

        private void GetOrgChildren(OrgModel currentOrg)
        {
            // Busy starts on the calling thread and stops on the pool thread after the UI update
            // has run.
            ParentVm.StartBusy("获取子级机构...");
            Task.Factory.StartNew(() =>
            {
                var cyOrgList = AuthorManager.GetOrgChildren(currentOrg.Id, "", "").Select(f => f.OriginalOrg);
                var chilren = ConvertCYOrg2OrgModel(cyOrgList);
                // The lazy conversion is enumerated inside this call, so the new models are built
                // on the UI thread.
                Dispatcher.Invoke(new Action(() =>
                {
                    currentOrg.Children.Clear();
                    currentOrg.Children = new ObservableCollection<OrgModel>(chilren);
                }));
                ParentVm.StopBusy();
            });
        }


        /// <summary>
        /// The list is reset synchronously before the task, so the "-1" placeholder is already
        /// present when employees are appended.
        /// </summary>
        private void GetEmployeeByOrg(string orgId, string userId = null)
        {
            ParentVm.StartBusy("获取员工列表...");
            ResetEmployeeList();
            Task.Factory.StartNew(() =>
            {
                var employes = AuthorManager.GetEmployeesByOrg(orgId).Select(f => f.OriginalEmployee);
                Dispatcher.Invoke(new Action(() =>
               {
                   foreach (var employee in employes)
                   {
                       EmployeeList.Add(employee);
                   }
               }));
                // This runs after Invoke has returned, so the loaded employees can be matched; a
                // userId of "-1" selects the placeholder.
                if (!string.IsNullOrEmpty(userId))
                {
                    SelectEmployee = EmployeeList.FirstOrDefault(f => f.UserID == userId);
                }
                ParentVm.StopBusy();
            });
        }

        private void ResetEmployeeList()
        {
            // Called both from the UI-thread selection handler and from background loaders, so
            // Invoke is used only off the UI thread.
            if (Dispatcher.CheckAccess())
            {
                EmployeeList.Clear();
                EmployeeList.Add(new CYEmployee { UserID = "-1", EmployeeName = "流程发起人" });
            }
            else
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    EmployeeList.Clear();
                    EmployeeList.Add(new CYEmployee { UserID = "-1", EmployeeName = "流程发起人" });
                }));
            }
        }

        /// <summary>
        /// 获取流程中机构
        /// </summary>
        private void GetDynamicOrgListInFormTemplate()
        {
            // The list is cleared on the calling thread before the background lookup refills it.
            ParentVm.StartBusy("获取流程部门信息...");
            DynamicOrgList.Clear();
            Task.Factory.StartNew(() =>
            {
                // Takes the first form-template claim of the workflow template; with none, the
                // list stays empty.
                var cyClaimList = AuthorManager.GetClaimListByResourceType(WFTemplateId, IdentityType.WFTemplate, "FormTemplate")
                   .Select(f => f.OriginalCYClaimList)
                   .FirstOrDefault();
                if (cyClaimList == null)
                {
                    ParentVm.StopBusy();
                    return;
                }

                FormTemplate formTemplate = BpmManager.GetFormTemplateByID(cyClaimList.ResourceID).Select(f => f.OriginalFormTemplate).FirstOrDefault();
                // Permissions are read through approver.Resources, so without a stored approver no
                // dynamic orgs are listed.
                if (formTemplate == null || approver == null)
                {
                    ParentVm.StopBusy();
                    return;
                }
                // Only department-type form items become entries, with the form item id as Id and
                // the item name as Name.
                var orgIfoList = BpmManager.GetIndicatorPermission(formTemplate.FormTemplateID, approver.Resources, "WFTaskTemplate")
                    .Select(f => f.OriginalIndicatorPermission)
                    .Where(f => f.IsDept)
                    .Select(f => new OrgModel { Name = f.ItemName, Id = f.FormTemplateItemID });
                foreach (var org in orgIfoList)
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        DynamicOrgList.Add(org);
                    }));
                }

                // Restores the stored duty for dynamic mode, or null if it is not in DutyList.
                DyDuty = DutyList.FirstOrDefault(f => f.DutyID == approver.DutyID);
                //数据库中缓存的表单项id
                if (!string.IsNullOrEmpty(approver.OrgFormItems))
                {
                    // OrgFormItems holds the comma-joined ids written by GetSelectedDynamicOrgIds;
                    // each item whose id occurs in that string is marked selected.
                    DynamicOrgList.Where(f => approver.OrgFormItems.Contains(f.Id))
                        .ToList().ForEach(f => f.IsSelected = true);
                    // Select-all is true only when every listed item ended up selected. With no
                    // stored items, the flag keeps its previous value.
                    IsDySelectAll = false;
                    if (DynamicOrgList.All(f => f.IsSelected))
                        IsDySelectAll = true;
                }
                ParentVm.StopBusy();
            });
        }

        /// <summary>
        /// Joins the selected ids with commas, so "a", "b" and "c" give "a,b,c". Null means none is
        /// selected.
        /// </summary>
        private string GetSelectedDynamicOrgIds()
        {
            var selectedClist = DynamicOrgList.Where(f => f.IsSelected).Select(f => f.Id);

            if (selectedClist.Count() > 0)
            {
                return selectedClist.Aggregate<string>((a, b) => string.Format("{0},{1}", a, b));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the template record from the current choices; only one of DutyID or UserID is
        /// filled. Example: "0" (own department) with the employee radio and the placeholder gives
        /// OrgID "0" and UserID "-1".
        /// </summary>
        public void SaveTaskApproveAction()
        {
            var wfTaskTemplate = new WFTaskTemplate { WFTaskTemplateID = ParentVm.TaskTemplateID };
            if (SelectedOrg != null)
            {
                wfTaskTemplate.OrgID = SelectedOrg.Id;
                wfTaskTemplate.OrgName = SelectedOrg.Name;
            }
            //动态机构审批人
            if (SelectedOrg != null && SelectedOrg.Id == dynamicOrgId)
            {
                // With no dynamic duty chosen, an empty CYDuty is used, so a null or default duty
                // id is written.
                var duty = DyDuty == null ? new CYDuty() : DyDuty;
                wfTaskTemplate.DutyID = duty.DutyID;
                wfTaskTemplate.DutyName = duty.DutyName;
                wfTaskTemplate.OrgFormItems = GetSelectedDynamicOrgIds();
            }
            else if (IsDutyRadioChecked && SelectDuty != null)
            {
                wfTaskTemplate.DutyID = SelectDuty.DutyID;
                wfTaskTemplate.DutyName = SelectDuty.DutyName;
            }
            else if (IsEmployeRadioChecked && SelectEmployee != null)
            {
                wfTaskTemplate.UserID = SelectEmployee.UserID;
                wfTaskTemplate.EmployeeName = SelectEmployee.EmployeeName;
            }
            // The IsProject setting chooses the update call; only the non-project call also stores
            // OrgFormItems.
            if (!Boolean.Parse(ConfigurationManager.AppSettings["IsProject"].ToString()))
            {
                BpmManager.UpdateNewWFTaskTemplateByID(wfTaskTemplate.WFTaskTemplateID, wfTaskTemplate.OrgID, wfTaskTemplate.DutyID, wfTaskTemplate.UserID, wfTaskTemplate.OrgFormItems);
            }
            else
            {
                BpmManager.UpdateWFTaskTemplateByID(wfTaskTemplate.WFTaskTemplateID, wfTaskTemplate.OrgID, wfTaskTemplate.DutyID, wfTaskTemplate.UserID);
            }

        }
    }
}
