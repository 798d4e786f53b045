/*
 * Backs a WPF screen that shows and saves field-level and region-level rights for one workflow
 * task's approver. The constructor starts a task chain. LoadFormItemPermission finds the form
 * template and approver. GetFormItemGroup and GetFormItemsPermission then fill the region list and
 * field rows, and GetBatchOperatorSource fills the batch-right choices, with faults shown in a
 * message box. The approver field set while loading is read by the later loading steps and by
 * SaveNodeFormItemsPermissionAction. The commands check grid rows and apply one right to every
 * checked row, and saving replaces the approver's stored rights with what the grids hold.
 */
using JalriMex.AuthorizationObject;
using JalriMex.AuthorizationObjectWrapper;
using JalriMex.BPM.Base.TaskLib.Models;
using JalriMex.BPM.ObjectManager;
using JalriMex.BPMObject;
using JalriMex.BPMObjectWrapper;
using JalriMex.FormObject;
using JalriMex.ApplicationServices;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GroupType = JalriMex.FormObject_V2.GroupType;

namespace JalriMex.BPM.Base.TaskLib.ViewModels
{
    public class ActivityFormViewModel : BaseViewModel
    {
        /// <summary>
        /// True only when the IsEnable app setting parses as boolean true; a missing or unparseable
        /// value leaves it false. It is copied onto every loaded row as IsInWFEnable.
        /// </summary>
        readonly bool isInWfEnabel;
        readonly ActivitySettingMainViewModel ParentVm;
        /// <summary>
        /// Approver of ParentVm.TaskTemplateID, set during loading. Its Resources value is the
        /// identity id used both to read and to save rights, so saving does nothing while this is
        /// null.
        /// </summary>
        Approver approver;

        /// <summary>
        /// 节点名称
        /// </summary>
        string _nodeName;
        public string NodeName
        {
            get { return _nodeName; }
            set
            {
                if (_nodeName != value)
                {
                    _nodeName = value;
                    RaisePropertyChanged(() => NodeName);
                }
            }
        }
        /// <summary>
        /// 节点身份表
        /// </summary>
        string _nodeIdentity;
        public string NodeIdentity
        {
            get { return _nodeIdentity; }
            set
            {
                if (_nodeIdentity != value)
                {
                    _nodeIdentity = value;
                    RaisePropertyChanged(() => NodeIdentity);
                }
            }
        }
        /// <summary>
        /// 权限和表单项数据源
        /// </summary>
        ObservableCollection<IndicatorPermission> _permissionItems;
        public ObservableCollection<IndicatorPermission> PermissionItems
        {
            get
            {
                if (_permissionItems == null)
                    _permissionItems = new ObservableCollection<IndicatorPermission>();

                return _permissionItems;
            }
        }
        /// <summary>
        /// 批量操作数据源
        /// </summary>
        ObservableCollection<RightType> _batchOp;
        public ObservableCollection<RightType> BatchOperationList
        {
            get
            {
                if (_batchOp == null)
                    _batchOp = new ObservableCollection<RightType>();

                return _batchOp;
            }
        }

        /// <summary>
        /// 初始化表单项权限展现界面实例的新实例
        /// </summary>
        /// <param name="parentVm"></param>
        public ActivityFormViewModel(ActivitySettingMainViewModel parentVm)
            : base()
        {
            // A missing setting becomes an empty string, which TryParse rejects, so isInWfEnabel
            // stays false.
            string wfEnable = ConfigurationManager.AppSettings["IsEnable"] ?? string.Empty;
            bool.TryParse(wfEnable, out isInWfEnabel);

            ParentVm = parentVm;
            // Each step of the chain starts only after the previous one ends. Loading must finish
            // first because it sets the approver that the region and field queries use.
            Task.Factory.StartNew(() =>
            {
                return LoadFormItemPermission();
            }).ContinueWith(task =>
            {
                // Reading Result rethrows any fault from the loading step, which faults this
                // continuation. Regions are loaded before field rows, and both need a non-null
                // template.
                if (task.Result != null)
                {
                    GetFormItemGroup(task.Result);
                    GetFormItemsPermission(task.Result);
                }
            }).ContinueWith(task =>
            {
                // Reports a fault from either earlier step, but the batch choices are filled
                // either way.
                if (task.IsFaulted)
                {
                    ReportLoadError(task.Exception);
                }
                GetBatchOperatorSource();
            }).ContinueWith(task =>
            {
                // Runs only when the step above itself faults, for example while filling the batch
                // choices.
                ReportLoadError(task.Exception);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Stops the parent's busy indicator and shows the innermost exception's message through
        /// the dispatcher.
        /// </summary>
        void ReportLoadError(AggregateException ex)
        {
            ParentVm.StopBusy();
            Dispatcher.Invoke(new Action(() =>
            {
                MessageBox.Show(ex.GetBaseException().Message);
            }));
        }

        /// <summary>
        /// 表单项全选
        /// </summary>
        DelegateCommand<object[]> _selectAllCmd;
        public DelegateCommand<object[]> SelectAllCmd
        {
            get
            {
                if (_selectAllCmd == null)
                {
                    // Expects objs[0] to be the field grid and objs[1] a bool. Any other shape
                    // does nothing.
                    _selectAllCmd = new DelegateCommand<object[]>(objs =>
                    {
                        var grid = objs[0] as System.Windows.Controls.DataGrid;
                        if (grid != null && objs[1] is bool)
                        {
                            bool status = (bool)objs[1];

                            PermissionItems.AsParallel().ForAll(f =>
                            {
                                f.IsChecked = status;
                            });
                            // Refreshes the grid so the rows redraw with the new check state.
                            grid.Items.Refresh();
                        }
                    });
                }
                return _selectAllCmd;
            }
        }

        /// <summary>
        /// 表单项批量设置权限
        /// </summary>
        DelegateCommand<object[]> _batchOpCmd;
        public DelegateCommand<object[]> BatchOpCmd
        {
            get
            {
                if (_batchOpCmd == null)
                {
                    // objs[1] is cast to RightType, so it must hold a RightType value. Only
                    // checked rows change.
                    _batchOpCmd = new DelegateCommand<object[]>(objs =>
                    {
                        var grid = objs[0] as System.Windows.Controls.DataGrid;
                        if (grid != null && objs[1] != null)
                        {
                            PermissionItems.Where(f => f.IsChecked).AsParallel().ForAll(f =>
                            {
                                f.ClaimRight = (RightType)objs[1];
                            });
                            grid.Items.Refresh();
                        }
                    });
                }
                return _batchOpCmd;
            }
        }

        /// <summary>
        /// 加载表单权限界面动作逻辑
        /// </summary>
        /// <returns></returns>
        FormTemplate LoadFormItemPermission()
        {
            // When loading succeeds this busy indicator is left on, and the later steps restart
            // and stop it. It is stopped here only on the null path.
            ParentVm.StartBusy("获取节点名称及身份...");
            // Takes the first FormTemplate claim of the workflow template. Each lookup below needs
            // the one before it, and a miss at any stage falls through to return null.
            CYClaimList claimList = AuthorManager.GetClaimListByResourceType(WFTemplateId, IdentityType.WFTemplate, "FormTemplate")
                .Select(p => p.OriginalCYClaimList).FirstOrDefault();
            if (claimList != null)
            {
                FormTemplate formTemplate = BpmManager.GetFormTemplateByID(claimList.ResourceID)
                    .Select(s => s.OriginalFormTemplate).FirstOrDefault();
                if (formTemplate != null)
                {
                    NodeName = formTemplate.FormTemplateName; //得到节点名称
                    approver = BpmManager.GetApproverList(ParentVm.TaskTemplateID, "WFTaskTemplate")
                        .Select(f => f.OriginalApprover).FirstOrDefault();
                    if (approver != null)
                    {
                        // The placeholder dynamicOrg is replaced with a display label before the
                        // identity text is built.
                        if (approver.OrgName == "dynamicOrg")
                        {
                            approver.OrgName = "流程部门";
                        }
                        // For example, org A, duty B and user C give "A-B-C".
                        NodeIdentity = string.Format("{0}-{1}-{2}", approver.OrgName, approver.DutyName, approver.UserName); //得到节点身份
                        return formTemplate;
                    }
                }
            }
            ParentVm.StopBusy();
            return null;
        }

        /// <summary>
        /// 加载页面逻辑
        /// </summary>
        void GetFormItemsPermission(FormTemplate ftp)
        {
            ParentVm.StartBusy("获取节点表单项权限...");
            List<IndicatorPermission> indicatorPermissionList = BpmManager.GetIndicatorPermission(ftp.FormTemplateID, approver.Resources,
                "WFTaskTemplate").Select(f => f.OriginalIndicatorPermission).ToList();
            foreach (var item in indicatorPermissionList)
            {
                item.IsInWFEnable = isInWfEnabel; //设置是否启用工作流设置
                // Numbers the rows from 1 by list position, so the third row gets "3".
                item.IndicatorName = (indicatorPermissionList.IndexOf(item) + 1).ToString();
                // Each row is added through the dispatcher, one call per row, because this runs
                // inside the task chain.
                Dispatcher.Invoke(new Action(() =>
                {
                    PermissionItems.Add(item);
                }));
            }
            ParentVm.StopBusy();
        }

        /// <summary>
        /// 获取批量操作数据源
        /// </summary>
        void GetBatchOperatorSource()
        {
            ParentVm.StartBusy("获取批量操作数据源...");
            // Lists every RightType value except the one named 拥有. An enum value's ToString gives
            // its member name, which is what the test compares.
            Array array = Enum.GetValues(typeof(RightType));
            foreach (var op in array)
            {
                if (op.ToString() != "拥有")
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        BatchOperationList.Add((RightType)op);
                    }));
                }
            }
            ParentVm.StopBusy();
        }

        /// <summary>
        /// 保存修改的页面权限设置数据
        /// </summary>
        public void SaveNodeFormItemsPermissionAction()
        {
            // The approver is null until loading succeeds, so saving before that or after a failed
            // load changes nothing.
            if (approver == null)
                return;
            List<RightEntity> rigthlist = new List<RightEntity>();
            List<FormTemplateItemWrapper> formtemplateitemlist = new List<FormTemplateItemWrapper>();
            // Builds one right and one item-setting entry per row, in row order.
            foreach (var item in PermissionItems)
            {
                rigthlist.Add(new RightEntity()
                {
                    IdentityType = IdentityType.TaskTemplate,
                    IdentityID = approver.Resources,
                    ResourceType = ResourceType.FormIndicator,
                    ResourceID = item.FormTemplateItemID,
                    ClaimRight = item.ClaimRight,
                    ActionType = RightActionType.AddRight
                });
                formtemplateitemlist.Add(new FormTemplateItemWrapper(new FormTemplateItem()
                {
                    FormTemplateItemID = item.FormTemplateItemID,
                    IsFill = item.IsFill,
                    IsInWF = item.IsInWF
                }));
            }

            // FormItemGroup stays null for single-region templates or after a failed procedure
            // call, and region rights are then left out.
            if (FormItemGroup != null && FormItemGroup.Count > 0)
            {
                // AddRange enumerates the iterator at once, so region rights reflect the grid at
                // save time.
                rigthlist.AddRange(SaveFormItemGroupPermission());
            }

            // Both rights sets held by this approver identity are wiped before the batch add. The
            // list below must therefore hold every field and every region, because anything left
            // out loses its right. Every entry uses RightActionType.AddRight.
            AuthorManager.DeleteAllRightByResource(approver.Resources, IdentityType.TaskTemplate, ResourceType.FormItemGroup);
            AuthorManager.DeleteAllRightByResource(approver.Resources, IdentityType.TaskTemplate, ResourceType.FormIndicator);
            AuthorManager.OperationRightByBatch(rigthlist); //批量操作权限
            // The field settings IsFill and IsInWF are written after the rights.
            BpmManager.UpdateFormTemplateItemPermission(formtemplateitemlist);  //修改表单项设置信息
        }

        /// <summary>
        /// 是否显示由多个物理区域组成的逻辑区域
        /// </summary>
        bool _isItemGroupVisible;
        public bool IsItemGroupVisible
        {
            get { return _isItemGroupVisible; }
            set
            {
                if (_isItemGroupVisible != value)
                {
                    _isItemGroupVisible = value;
                    RaisePropertyChanged(() => IsItemGroupVisible);
                }
            }
        }

        /// <summary>
        /// 由多个物理区域组成的逻辑区域集合。
        /// </summary>
        List<FormItemGroupModel> _itemGroup;
        /// <summary>
        /// Null until GetFormItemGroup loads a multi-region template. The setter raises a change
        /// only when a different list is assigned.
        /// </summary>
        public List<FormItemGroupModel> FormItemGroup
        {
            get { return _itemGroup; }
            set
            {
                if (_itemGroup != value)
                {
                    _itemGroup = value;
                    RaisePropertyChanged(() => FormItemGroup);
                }
            }
        }

        /// <summary>
        /// 逻辑区域拥有的权限集合
        /// 2:只读方式; 4:隐藏方式。
        /// </summary>
        ObservableCollection<RightType> _itemGroupOp;
        public ObservableCollection<RightType> ItemGroupOPList
        {
            get
            {
                if (_itemGroupOp == null)
                {
                    _itemGroupOp = new ObservableCollection<RightType>();
                    _itemGroupOp.Add(RightType.只读);
                    _itemGroupOp.Add(RightType.隐藏);
                }
                return _itemGroupOp;
            }
        }

        /// <summary>
        /// 逻辑区域权限设置
        /// </summary>
        DelegateCommand<object[]> _selectAllFormItemGroupCmd;
        public DelegateCommand<object[]> SelectAllFormItemGroupCmd
        {
            get
            {
                if (_selectAllFormItemGroupCmd == null)
                {
                    _selectAllFormItemGroupCmd = new DelegateCommand<object[]>(objs =>
                    {
                        var grid = objs[0] as System.Windows.Controls.DataGrid;
                        if (grid != null && objs[1] is bool)
                        {
                            bool status = (bool)objs[1];

                            // Unlike the field-grid command, no grid refresh follows; objs[0] is
                            // only checked for being a DataGrid.
                            FormItemGroup.AsParallel().ForAll(f =>
                            {
                                f.IsSelected = status;
                            });
                        }
                    });
                }
                return _selectAllFormItemGroupCmd;
            }
        }

        DelegateCommand<object> _batchItemGroupOpCmd;
        public DelegateCommand<object> BatchItemGroupOpCmd
        {
            get
            {
                if (_batchItemGroupOpCmd == null)
                {
                    // Takes the RightType itself as the parameter and applies it only to selected
                    // regions.
                    _batchItemGroupOpCmd = new DelegateCommand<object>(obj =>
                    {
                        if (obj != null)
                        {
                            FormItemGroup.Where(f => f.IsSelected).AsParallel().ForAll(f =>
                            {
                                f.ClaimRight = (RightType)obj;
                            });
                        }
                    });
                }
                return _batchItemGroupOpCmd;
            }
        }

        /// <summary>
        /// 获取逻辑区域数据。
        /// </summary>
        void GetFormItemGroup(FormTemplate ftp)
        {
            //1、确定是否是多个物理区域组成的逻辑表单。
            var isMulti = IsMultiFormTemplate(ftp.ObjectList);
            //2、如果是非显示逻辑表单的权限设置，则区域控件不显示；反之显示。
            if (!isMulti)
            {
                // Single-region templates hide the region grid and skip the lookup, leaving
                // FormItemGroup as it was.
                IsItemGroupVisible = false;
                return;
            }

            ParentVm.StartBusy("获取表单区域信息...");

            IsItemGroupVisible = true;
            Dictionary<string, string> proc = new Dictionary<string, string>();
            proc.Add("p_FormTemplateID", ftp.FormTemplateID);
            proc.Add("p_IdentityID", approver.Resources);
            proc.Add("p_IdentityType", "WFTaskTemplate");

            // The procedure receives the template id and the approver identity, and its rows carry
            // a ClaimRight column read below.
            var r = BpmManager.ExecuteProcedure("P1GetGroupByFormTemplateID", proc);
            if (!r.success)
            {
                // On failure the method returns with the region list unset.
                return;
            }

            // Keeps only top-level rows, those with an empty ParentGroupID, whose GroupType is
            // Card. A stored right equal to hidden maps to 隐藏, and any other value maps to 只读,
            // which matches the two choices in ItemGroupOPList.
            var ftgs = from p in r.Data.AsEnumerable()
                       where string.IsNullOrEmpty(p.Field<string>("ParentGroupID")) && p.Field<string>("GroupType") == GroupType.Card.ToString()
                       select new FormItemGroupModel
                       {
                           Id = p.Field<string>("FormItemGroupID"),
                           Name = p.Field<string>("GroupName"),
                           Type = p.Field<string>("GroupType"),
                           ParentId = p.Field<string>("ParentGroupID"),
                           FormTemplateID = p.Field<string>("FormTemplateID"),
                           ClaimRight = p.Field<short>("ClaimRight") == (short)RightType.隐藏 ? RightType.隐藏 : RightType.只读
                       };
            FormItemGroup = ftgs.ToList();
            ParentVm.StopBusy();
        }

        /// <summary>
        /// 确定表单模板是否是多个区域组成的逻辑表单。
        /// </summary>
        bool IsMultiFormTemplate(string objectList)
        {
            // Splits on ASCII and full-width commas and keeps empty parts. "A,B" and "A," both
            // give two parts and count as multi-region, while "A" gives one.
            if (string.IsNullOrEmpty(objectList) || objectList.Split(new char[] { ',', '，' }).Length < 2)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 保存逻辑区域拥有的权限。
        /// </summary>
        IEnumerable<RightEntity> SaveFormItemGroupPermission()
        {
            // A lazy iterator that yields one AddRight entry per region with its chosen right. The
            // approver must be set when it is enumerated.
            foreach (var item in FormItemGroup)
            {
                yield return new RightEntity
                {
                    IdentityType = IdentityType.TaskTemplate,
                    IdentityID = approver.Resources,
                    ResourceType = ResourceType.FormItemGroup,
                    ResourceID = item.Id,
                    ClaimRight = item.ClaimRight,
                    ActionType = RightActionType.AddRight
                };
            }
        }
    }
}
