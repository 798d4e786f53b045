/*
 * Serializable record linking a node, given by ID, code, name, type, order and level code, to an
 * AsstSort category and an AsstItem item within a fiscal year and organization. On
 * IAuthorizationManager, GetExistAuxiliarySort and GetAuxiliaryList return lists of it, and
 * SaveAuxiliaryBudgetMapping takes such a list back.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// XmlRoot names the XML root element SubsidiarySet, so XmlSerializer writes and expects that
    /// name rather than AssistSet. DataContract, with DataMember on every property, makes
    /// DataContractSerializer carry all of the properties.
    /// </summary>
    [DataContract]
    [XmlRoot("SubsidiarySet")]
    public class AssistSet
    {
       /// <summary>
       /// Direction defaults to 0, which matches no MoneyFlowDirection member because those members
       /// start at 1.
       /// </summary>
       [DataMember]
       //ID
        public string NodeID { get; set; }
       //编码
       [DataMember]
       public string NodeCode { get; set; }
       //名称
       [DataMember]
       public string NodeName { get; set; }
       //类型
       [DataMember]
       public string NodeType { get; set; }
       //顺序号
       [DataMember]
       public int MasterOrder { get; set; }
       //层次码
       [DataMember]
       public string LevelCode { get; set; }
       //数据走向标记
       [DataMember]
       public MoneyFlowDirection Direction { get; set; }
       //会计科目辅助核算设定ID
       [DataMember]
       public string SubsidiarySetID { get; set; }
       //条件定义表ID
       [DataMember]
       public string BudgeAccountSetID { get; set; }
       //是否明细指标
       [DataMember]
       public bool IsLowest { get; set; }
       //辅助核算类别id
       [DataMember]
       public string AsstSortID { get; set; }
       //辅助核算类别编号
       [DataMember]
       public string AsstSortNO { get; set; }
       //辅助核算类别名称
       [DataMember]
       public string AsstSortName { get; set; }
       //辅助核算类别顺序
       [DataMember]
       public int AsstSortListOrder { get; set; }
       //辅助核算项
       [DataMember]
       public string AsstItemID { get; set; }
       //辅助核算项编号
       [DataMember]
       public string AsstItemNO { get; set; }
       //辅助核算项名称
       [DataMember]
       public string AsstItemName { get; set; }
       //会计年ID
       [DataMember]
       public string FiscalYearID { get; set; }
       //会计年
       [DataMember]
       public int FiscalYear { get; set; }
       //隶属机构
       [DataMember]
       public string OrgID { get; set; }
       //备注
       [DataMember]
       public string Description { get; set; }
    }
}
