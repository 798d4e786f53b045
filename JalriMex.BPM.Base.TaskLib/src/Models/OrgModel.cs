/*
 * View model for an organization tree node, built either from a CYOrg or empty, whose children sit
 * in an ObservableCollection so bound tree views track additions and removals. IsExpanded,
 * IsSelected and Children raise change notification only when the new value differs. Name, Id,
 * POrgID and IsLowest are plain properties that raise no notification.
 */
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.ViewModel;
using JalriMex.AuthorizationObject;
using JalriMex.RennoVel;

namespace JalriMex.BPM.Base.TaskLib.Models
{
    public class OrgModel : NotificationObject
    {
        private bool _isExpanded;
        private bool _isSelected;
        private ObservableCollection<OrgModel> _children;

        public string Name { get; set; }
        public string Id { get; set; }
        public string POrgID { get; set; }
        public bool IsLowest { get; set; }
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    this.RaisePropertyChanged(() => this.IsExpanded);
                }

            }
        }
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
        /// <summary>
        /// Not created automatically, so a node from either constructor has null Children until a
        /// collection is assigned.
        /// </summary>
        public ObservableCollection<OrgModel> Children
        {
            get { return _children; }
            set
            {
                if (_children != value)
                {
                    _children = value;
                    this.RaisePropertyChanged(() => this.Children);
                }
            }
        }

        /// <summary>
        /// Copies four fields from the source and leaves Children null and both flags false.
        /// </summary>
        public OrgModel(CYOrg org)
        {
            this.Name = org.OrgName;
            this.IsLowest = org.IsLowest;
            this.Id = org.OrgID;
            this.POrgID = org.POrgID;
        }
        public OrgModel()
        { }
    }
}
