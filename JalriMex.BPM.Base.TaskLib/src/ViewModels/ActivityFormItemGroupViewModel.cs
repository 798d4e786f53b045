/*
 * Receives a form template ID through a subscribed event and loads that template's card-type item
 * groups from BpmManager, sorted by GroupOrder. If fewer than two such groups come back, the group
 * bar is hidden. Otherwise, groups carrying a parent ID are moved into their parent's Children and
 * dropped from the top-level list. The remaining groups are numbered from 1 and published through
 * FormItemGroup.
 */
using JalriMex.BPM.ObjectManager;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using JalriMex.BPM.Base.TaskLib.Core;
using JalriMex.BPM.Base.TaskLib.Models;
using JalriMex.BPM.Base.TaskLib.Views;

namespace JalriMex.BPM.Base.TaskLib.ViewModels
{
    public class ActivityFormItemGroupViewModel : BaseViewModel
    {
        #region  绑定属性
        /// <summary>
        /// 组件是否可见
        /// </summary>
        private bool _isItemGroupVisible;
        /// <summary>
        /// Bound visibility of the group bar; the setter raises change notification only when the
        /// value actually differs.
        /// </summary>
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
        /// 栏目
        /// </summary>
        private List<FormItemGroupModel> _itemGroup;
        public List<FormItemGroupModel> FormItemGroup
        {
            get { return _itemGroup; }
            set
            {
                // Compares list references, so replacing the list notifies the view but adding to
                // or removing from the same list does not.
                if (_itemGroup != value)
                {
                    _itemGroup = value;
                    RaisePropertyChanged(() => FormItemGroup);
                }
            }
        }
        #endregion
        public ActivityFormItemGroupViewModel()
        {
            // Each FormTemplateIDEvent reloads and replaces the group list for the new template.
            Subscribe<FormTemplateIDEvent, string>(ReceiFormItemIdEvent);
        }

        /// <summary>
        /// 接收表单模板的Id
        /// </summary>
        /// <param name="formTemplateID"></param>
        private void ReceiFormItemIdEvent(string formTemplateID)
        {
            //找到所有组元素的列表
            var groups = BpmManager.GetFormItemGroupsByFormTemplateId(formTemplateID).Where(f => f.GroupType == FormObject_V2.GroupType.Card)
                .Select(f => new FormItemGroupModel()
                {
                    Id = f.FormItemGroupID,
                    Name = f.GroupName,
                    Type = f.GroupType.ToString(),
                    GroupOrder = f.GroupOrder,
                    ParentId = f.ParentGroupID,
                    FormTemplateID = f.FormTemplateID
                })
                .OrderBy(f => f.GroupOrder).ToList();
            //考虑表单不是从第一个组元素开始
            if (groups.Count < 2)
            {
                // The count is taken before nesting, so two groups where one is the other's child
                // still pass this check and show a single top-level item.
                IsItemGroupVisible = false;
                return;
            }
            IsItemGroupVisible = true;
            FindGroupChildForms(groups);
        }

        /// <summary>
        /// 移除掉假的ItemGroup并找到父ItemGroup
        /// </summary>
        /// <param name="groups"></param>
        private void FindGroupChildForms(List<FormItemGroupModel> groups)
        {
            //根据假的ItemGroup的父Id可得知假的ItemGroup标签对应的父ItemGroup,然后将把该假的ItemGroup添加到父ItemGroup的children中去
            //先将假的组元素装入到一个字段中去
            Dictionary<string, List<FormItemGroupModel>> list = groups.Where(g => !string.IsNullOrWhiteSpace(g.ParentId))
                .GroupBy(g => g.ParentId).ToDictionary(g => g.Key, g => g.ToList());
            //移除假的组元素
            var removeList = list.SelectMany(g => g.Value);
            // Ids are matched only within this template's card groups; a child whose parent is
            // absent is skipped here but still removed below, so it disappears from the result.
            foreach (var group in list)
            {
                //拿到父元素
                FormItemGroupModel parent = groups.FirstOrDefault(g => g.Id == group.Key);
                if (parent == null)
                {
                    continue;
                }
                parent.Children.AddRange(group.Value);
            }
            // removeList is a lazy query over the dictionary, enumerated here after the nesting
            // loop; it covers every group with a non-blank ParentId.
            foreach (var remove in removeList)
            {
                groups.Remove(remove);
            }
            //真正的表单组元素 
            foreach (var item in groups)
            {
                // Numbers the remaining top-level groups in GroupOrder order, for example three
                // groups get 1, 2 and 3.
                item.Index = groups.IndexOf(item) + 1;
            }
            FormItemGroup = groups;
        }

    }
}
