/*
 * Parameters for a budget dimension request: DimParameter carries business date, indicator,
 * organisation, form instance and the used-detail mode, plus a list of Dim pairs mapping form
 * template item IDs to values. IgnoreDataMember keeps Dims out of DataContractSerializer output,
 * but XmlSerializer still writes it under the Parameters root because it is a public read-write
 * property.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// The explicit contract namespace fixes the wire element names, so changing this string
    /// changes the serialized contract.
    /// </summary>
    [XmlRoot("Parameters")]
    [DataContract(Namespace = "http://JalriMex.Services/ModelObject")]
    public class DimParameter
    {
        /// <summary>
        /// 业务日期
        /// </summary>
        [DataMember]
        public string BisDate { get; set; }

        /// <summary>
        /// 预算指标ID
        /// </summary>
        [DataMember]
        public string BudgeIndicatorID { get; set; }

        /// <summary>
        /// 组织ID
        /// </summary>
        [DataMember]
        public string OrgID { get; set; }

        /// <summary>
        /// 当前表单流程实例ID
        /// </summary>
        [DataMember]
        public string SelfFormInstanceID { get; set; }

        /// <summary>
        /// 预算使用明细0按照当前表单不区分，1按照业务日期+预算指标，2按照表单实例编号+预算指标
        /// </summary>
        [DataMember]
        public int BudgeUsedDetail { get; set; }
        
        /// <summary>
        /// 是否透传（模拟预占时可能用到）
        /// </summary>
        [DataMember]
        public bool IsReturnOriginal { get; set; }

        /// <summary>
        /// 维度
        /// </summary>
        [IgnoreDataMember]
        public List<Dim> Dims { get; set; }
    }

    /// <summary>
    /// Dim uses the same contract namespace as DimParameter, so both serialize under one namespace.
    /// </summary>
    [XmlRoot("Dim")]
    [DataContract(Namespace = "http://JalriMex.Services/ModelObject")]
    public class Dim
    {
        /// <summary>
        /// 表单模版项ID
        /// </summary>
        [DataMember]
        public string FormTemplateItemID { get; set; }

        /// <summary>
        /// 表单值
        /// </summary>
        [DataMember]
        public string Value { get; set; }
    }
}
