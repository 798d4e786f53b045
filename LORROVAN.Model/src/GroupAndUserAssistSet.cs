using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// 资金计划参与机构设置表entity
    /// </summary>
    [DataContract, XmlRoot("AssistSet")]
    public class GroupAndUserAssistSet
    {
        /// <summary>
        /// 辅助设置ID
        /// </summary>
        [DataMember]
        public string AssistSetID { get; set; }

        /// <summary>
        /// 来自哪里，mGroup：按用户组，user：按用户
        /// </summary>
        [DataMember]
        public string DataFrom { get; set; }

        /// <summary>
        /// 预算分类ID
        /// </summary>
        [DataMember]
        public string BudgeItemSortID { get; set; }

        /// <summary>
        /// 预算分类编号
        /// </summary>
        [DataMember]
        public string BudgeItemSortNO { get; set; }

        /// <summary>
        /// 预算分类名称
        /// </summary>
        [DataMember]
        public string BudgeItemSortName { get; set; }

        /// <summary>
        /// 预算科目ID
        /// </summary>
        [DataMember]
        public string BudgeItemID { get; set; }

        /// <summary>
        /// 预算科目编号
        /// </summary>
        [DataMember]
        public string BudgeItemNO { get; set; }

        /// <summary>
        /// 预算科目名称
        /// </summary>
        [DataMember]
        public string BudgeItemName { get; set; }

        /// <summary>
        /// 辅助核算分类ID
        /// </summary>
        [DataMember]
        public string AsstSortID { get; set; }

        /// <summary>
        /// 辅助核算分类编号
        /// </summary>
        [DataMember]
        public string AsstSortNO { get; set; }

        /// <summary>
        /// 辅助核算分类名称
        /// </summary>
        [DataMember]
        public string AsstSortName { get; set; }

        /// <summary>
        /// Sort order for the auxiliary accounting category; it has no description like the other
        /// members.
        /// </summary>
        [DataMember]
        public int AsstSortListOrder { get; set; }

        /// <summary>
        /// 辅助核算项目ID
        /// </summary>
        [DataMember]
        public string AsstItemID { get; set; }

        /// <summary>
        /// 辅助核算项目编号
        /// </summary>
        [DataMember]
        public string AsstItemNO { get; set; }

        /// <summary>
        /// 辅助核算项目名称
        /// </summary>
        [DataMember]
        public string AsstItemName { get; set; }

        /// <summary>
        /// 年份
        /// </summary>
        [DataMember]
        public int FiscalYear { get; set; }

        /// <summary>
        /// 机构ID
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// 辅助核算表的编号
        /// </summary>
        [DataMember]
        public string ContrastSysNO { get; set; }

        /// <summary>
        /// 辅助核算表的名称
        /// </summary>
        [DataMember]
        public string ContrastSysName { get; set; }
    }
}
