/*
 * Request object carrying a workflow instance ID, a title, an object ID and a flag for creating a
 * batch record.
 */
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// The class has no DataContract attribute, so DataContractSerializer treats it as a plain type
    /// and writes its public properties regardless of DataMember.
    /// </summary>
    public class ObjectVchGet
    {
        /// <summary>
        /// 业务编码，如果有归档记录则是修改，如果没有则是新增
        /// </summary>
        [DataMember]
        public string WFInstanceID { get; set; }

        /// <summary>
        /// 业务名称，用于批次号管理
        /// </summary>
        [DataMember]
        public string TitleName { get; set; }

        /// <summary>
        /// 应用ID，如果IsCreateVch=false，则此参数可以忽略或者填0
        /// </summary>
        [DataMember]
        public string ObjectID { get; set; }

        /// <summary>
        /// 是否生成批次记录，如果是正式操作则为true。如果是模拟操作：则为false
        /// </summary>
        [DataMember]
        public bool IsCreateVch { get; set; }

    }
}
