/*
 * Bindable tree node for a form item group, holding its identity, parent ID, type, form template,
 * ordering, selection and claim right, with its child nodes kept in a plain list. IsSelected and
 * ClaimRight raise change notification only when the new value differs from the current one. All
 * other properties are auto-properties that notify nothing, so views bound to them only see the
 * values present at binding time.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.ViewModel;
using JalriMex.AuthorizationObject;
using JalriMex.BPMObject;
using JalriMex.RennoVel;
using JalriMex.BPM.ObjectManager;

namespace JalriMex.BPM.Base.TaskLib.Models
{
    public class FormItemGroupModel : NotificationObject
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string FormTemplateID { get; set; }
        public int GroupOrder { get; set; }
        public int Index { get; set; }
        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    this.RaisePropertyChanged(() => this.IsSelected);
                }
            }
        }
        private RightType _claimRight;
        public RightType ClaimRight
        {
            get
            {
                return _claimRight;
            }
            set
            {
                if (_claimRight != value)
                {
                    _claimRight = value;
                    this.RaisePropertyChanged(() => this.ClaimRight);
                }
            }
        }

        /// <summary>
        /// Created lazily on first read so callers can add to it without a null check; if it is set
        /// to null, the next read replaces it with a new empty list.
        /// </summary>
        private List<FormItemGroupModel> _children;
        /// <summary>
        /// As a List with a setter that raises nothing, bound views see neither added items nor a
        /// replaced list.
        /// </summary>
        public List<FormItemGroupModel> Children
        {
            get
            {
                if (_children == null)
                    _children = new List<FormItemGroupModel>();
                return _children;
            }
            set
            {
                _children = value;
            }
        }
    }
}
