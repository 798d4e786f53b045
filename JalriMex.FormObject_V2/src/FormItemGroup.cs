/*
 * Describes a serializable group of form template items within a template. The group's items sit
 * in ChildItems, and nested groups sit in ChildForms, so groups form a tree. ParentGroupID and
 * ParentTableGroupID link back by id string rather than by reference. GroupType picks a card,
 * table or mixed layout, and GroupTypeName exposes that choice as its enum member name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JalriMex.FormObject_V2
{
    [DataContract]
    public class FormItemGroup
    {
        /// <summary>
        /// Backing store for ChildItems, left null until the getter first reads it.
        /// </summary>
        private List<FormTemplateItem> childItems;

        /// <summary>
        /// 表单模板Id
        /// </summary>
        [DataMember]
        public string FormTemplateID { get; set; }

        /// <summary>
        /// 表单组Id
        /// </summary>
        [DataMember]
        public string FormItemGroupID { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [DataMember]
        public int GroupOrder { get; set; }
        /// <summary>
        /// 显示排布列数
        /// </summary>
        [DataMember]
        public int GroupCols { get; set; }
        /// <summary>
        /// 组名称
        /// </summary>
        [DataMember]
        public string GroupName { get; set; }

        /// <summary>
        /// 组类型
        /// </summary>
        [DataMember]
        public GroupType GroupType { get; set; }

        /// <summary>
        /// 父组
        /// </summary>
        [DataMember]
        public string ParentGroupID { get; set; }

        /// <summary>
        /// 子表
        /// </summary>
        [DataMember]
        public string ObjectTableID { get; set; }

        /// <summary>
        /// 业务对象
        /// </summary>
        [DataMember]
        public string ObjectID { get; set; }

        /// <summary>
        /// 公共组
        /// </summary>
        [DataMember]
        public int IsGlbGroup { get; set; }

        /// <summary>
        /// 表单项
        /// </summary>
        [DataMember]
        public List<FormTemplateItem> ChildItems {
            get {
                // Creating the list on first read lets callers add items without a null check,
                // even on an instance built without running the constructor, as
                // DataContractSerializer does.
                if (childItems == null)
                {
                    childItems = new List<FormTemplateItem>();
                }
                return childItems;
            }
        }
        /// <summary>
        /// 子表单
        /// </summary>
        [DataMember]
        public List<FormItemGroup> ChildForms { get; set; }
        /// <summary>
        /// 显示组名称
        /// </summary>
        [DataMember]
        public bool IsShowGroupName { get; set; }
        /// <summary>
        /// 显示表边框
        /// </summary>
        [DataMember]
        public bool IsShowBorder { get; set; }
        /// <summary>
        /// Returns the enum member name, for example "Table" when GroupType is GroupType.Table; it
        /// has no DataMember attribute, so data contract serialization leaves it out.
        /// </summary>
        public string GroupTypeName { get { return GroupType.ToString(); } }
        public FormItemGroup()
        {
            // New groups lay items out in four columns unless GroupCols is set later.
            GroupCols = 4;
            // ChildForms starts as an empty list so nested groups can be added directly; the
            // public setter can still replace it.
            ChildForms = new List<FormItemGroup>();
        }
        /// <summary>
        /// 父类父表Id
        /// </summary>
        [DataMember]
        public string ParentTableGroupID { get; set; }

        /// <summary>
        /// 业务对象关联主键项Id
        /// </summary>
        [DataMember]
        public string IDFTItemID { get; set; }
        /// <summary>
        /// 子表引用父类主键关联项Id
        /// </summary>
        [DataMember]
        public string SIDFTItemID { get; set; }
    }

    /// <summary>
    /// 组类型
    /// </summary>
    public enum GroupType { Card, Table, Mixed }

}
