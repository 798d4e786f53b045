/*
 * Holds one routing entry of a task template: an expression, a display value and a sort position.
 * All members are string or int auto-properties exchanged as a WCF data contract under the shared
 * BPMObject namespace.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    [DataContract(Namespace = "http://JalriMex.Services/BPMObject")]
    public class WFRouteExpression
    {
        /// <summary>
        /// 流程路由ID
        /// </summary>
        [DataMember]
        public string RouteExpressionID
        {
            get;
            set;
        }

        /// <summary>
        /// 工作流
        /// </summary>
        [DataMember]
        public string WFTaskTemplateID
        {
            get;
            set;
        }

        /// <summary>
        /// 变量名
        /// </summary>
        [DataMember]
        public string RouteExpression
        {
            get;
            set;
        }

        /// <summary>
        /// 显示值
        /// </summary>
        [DataMember]
        public string RouteValue
        {
            get;
            set;
        }

        /// <summary>
        /// 排序
        /// </summary>
        [DataMember]
        public int ListOrder
        {
            // ListOrder is an int, so an entry sent without it arrives as 0.
            get;
            set;
        }
    }
}
