/*
 * Lists the approval-idea permissions of the parent's task template as a checklist and writes the
 * user's choices back as rights. The constructor starts a background load that adds each node on
 * the UI dispatcher while the parent shows a busy state. SelectAllCmd toggles every node's check
 * mark. SaveTaskApproveNodesAction grants the checked nodes and revokes the unchecked ones, one
 * batched call each.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Threading.Tasks;
using JalriMex.BPM.Base.TaskLib.Models;
using Microsoft.Practices.Prism.Commands;
using JalriMex.AuthorizationObject;

namespace JalriMex.BPM.Base.TaskLib.ViewModels
{
    public class ActivityApproveRecordViewModel : BaseViewModel
    {
        /// <summary>
        /// Static, so the select-all lock is shared by every instance of this view model.
        /// </summary>
        static readonly object syncObj = new object();

        private readonly ActivitySettingMainViewModel ParentVm;
        private ObservableCollection<ApproveNodeModel> _approveNodes;
        private DelegateCommand<object> _selectAllCmd;

        public ObservableCollection<ApproveNodeModel> ApproveNodes
        {
            get
            {
                if (_approveNodes == null)
                {
                    _approveNodes = new ObservableCollection<ApproveNodeModel>();
                }
                return _approveNodes;
            }
        }
        public bool IsSelectAll { get; set; }
        public ActivityApproveRecordViewModel(ActivitySettingMainViewModel parentVm)
        {
            this.ParentVm = parentVm;
            // Loading runs off the UI thread, so ApproveNodes may still be empty or partly filled
            // when it is first read.
            Task.Factory.StartNew(() =>
            {
                LoadTaskOtherApproveNodes();
            });
        }

        public DelegateCommand<object> SelectAllCmd
        {
            get
            {
                if (_selectAllCmd == null)
                {
                    _selectAllCmd = new DelegateCommand<object>((obj) =>
                    {
                        // The command parameter must be a Button, which stays disabled while the
                        // toggle runs; any other parameter makes the command do nothing.
                        var btn = obj as Button;
                        if (btn == null)
                        {
                            return;
                        }
                        lock (syncObj)
                        {
                            btn.IsEnabled = false;
                            IsSelectAll = !IsSelectAll;
                            // The flag is flipped before the loop, so the first run checks all
                            // nodes and the next run unchecks them all.
                            ApproveNodes.AsParallel().ForAll(f => f.IsChecked = IsSelectAll);
                            btn.IsEnabled = true;
                        }
                    });
                }
                return _selectAllCmd;
            }
        }

        #region 私有方法
        private void LoadTaskOtherApproveNodes()
        {
            ParentVm.StartBusy("加载审批节点...");

            var aips = AuthorManager.GetApproveIdeaPermissions(ParentVm.TaskTemplateID).Select(f => f.OriginalApproveIdeaPermission);
            foreach (var item in aips)
            {
                // This method runs on the task started in the constructor, and WPF expects changes
                // to an observed ObservableCollection on the dispatcher thread, so each add is
                // invoked there.
                Dispatcher.Invoke(new Action(() =>
                {
                    ApproveNodes.Add(new ApproveNodeModel(item));
                }));
            }

            ParentVm.StopBusy();
        }

        public void SaveTaskApproveNodesAction()
        {
            var checkedNodes = ApproveNodes.Where(f => f.IsChecked).Select(f => f.TaskId);
            var notCheckedNodes = ApproveNodes.Where(f => f.IsChecked == false).Select(f => f.TaskId);

            // Aggregate throws on an empty sequence, so each call is made only when its side has
            // at least one id; ids are joined with commas, e.g. A, B, C become "A,B,C".
            if (checkedNodes.Count() > 0)
            {
                var rTaskId = checkedNodes.Aggregate((a, b) => string.Format("{0},{1}", a, b));
                AuthorManager.AddRight(IdentityType.TaskTemplate, ParentVm.TaskTemplateID, ResourceType.ApproveIdea, rTaskId, RightType.拥有);
            }
            if (notCheckedNodes.Count() > 0)
            {
                var rTaskId = notCheckedNodes.Aggregate((a, b) => string.Format("{0},{1}", a, b));
                AuthorManager.DeleteRight(ParentVm.TaskTemplateID, IdentityType.TaskTemplate, ResourceType.ApproveIdea, rTaskId);
            }
        } 
        #endregion
    }
}
