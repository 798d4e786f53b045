/*
 * Bindable wrapper that copies a permission node's checked flag, template ID and template name
 * once at construction. Only IsChecked raises change notification, so later changes to TaskName or
 * TaskId won't refresh bound views.
 */
using Microsoft.Practices.Prism.ViewModel;
using JalriMex.AuthorizationObject;

namespace JalriMex.BPM.Base.TaskLib.Models
{
    public class ApproveNodeModel : NotificationObject
    {
        private bool _isCheckd;

        public bool IsChecked
        {
            get
            {
                return _isCheckd;
            }
            set
            {
                if (_isCheckd != value)
                {
                    _isCheckd = value;
                    this.RaisePropertyChanged(() => this.IsChecked);
                }
            }
        }

        public string TaskName { get; set; }
        public string TaskId { get; set; }

        /// <summary>
        /// Changing IsChecked afterwards does not write back to the source node.
        /// </summary>
        public ApproveNodeModel(ApproveIdeaPermission node)
        {
            IsChecked = node.IsChecked;
            TaskId = node.WFTaskTemplateID;
            TaskName = node.WFTaskTemplateName;
        }
    }
}
