using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// 工作流任务模板对象
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/BPMObject")]
    public class WFTaskTemplate
    {

        /// <summary>
        /// 工作流任务模板
        /// </summary>
        [DataMember]
        public String WFTaskTemplateID { get; set; }

        /// <summary>
        /// 继承的任务模板ID
        /// </summary>
        [DataMember]
        public String InheritWFTaskTemplateID { get; set; }

        /// <summary>
        /// 工作流模板
        /// </summary>
        [DataMember]
        public String WFTemplateID { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        [DataMember]
        public String WFTaskTemplateCode { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        [DataMember]
        public int ApprovalValue { get; set; }

        /// <summary>
        /// 任务模板名称
        /// </summary>
        [DataMember]
        public String WFTaskTemplateName { get; set; }

        /// <summary>
        /// UserID and OrgID name the handler chosen for this step. DutyID, DutyName and
        /// EmployeeName hold the matching descriptive fields.
        /// </summary>
        [DataMember]
        public String UserID { get; set; }

        [DataMember]
        public String OrgID { get; set; }

        /// <summary>
        /// 所属组织部门
        /// </summary>
        [DataMember]
        public String OrgFormItems { get; set; }

        /// <summary>
        /// 组织部门名称
        /// </summary>
        [DataMember]
        public String OrgName { get; set; }

        /// <summary>
        /// 责任名称
        /// </summary>
        [DataMember]
        public String DutyName { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        [DataMember]
        public String EmployeeName { get; set; }

        /// <summary>
        /// 职责ID
        /// </summary>
        [DataMember]
        public String DutyID { get; set; }

        /// <summary>
        /// 扩展列
        /// </summary>
        [DataMember]
        public String Expand { get; set; }

        /// <summary>
        /// 标记列
        /// </summary>
        [DataMember]
        public String Tag { get; set; }

        /// <summary>
        /// 处理时限单位
        /// </summary>
        [DataMember]
        public String TimeLimitUnit { get; set; }

        /// <summary>
        /// 处理时限
        /// </summary>
        [DataMember]
        public int TimeLimit { get; set; }

        /// <summary>
        /// 超时操作类型
        /// 1. 回退上层链表节点
        /// 2. 撤回至发起人
        /// 3. 超时处理动态办理人模块
        /// </summary>
        [DataMember]
        public String OverTimeOperate { get; set; }

        /// <summary>
        /// 来往跳转
        /// </summary>
        [DataMember]
        public bool IsJumpSelf { get; set; }
        /// <summary>
        /// IsRepeat is carried in both the service contract and the XML with no default. A missing
        /// element reads back as false.
        /// </summary>
        [DataMember]
        public bool IsRepeat { get; set; }


        /// <summary>
        /// 任务模板类型
        /// </summary>
        [DataMember]
        public EnumWFTaskInstanceType WFTaskTemplateType { get; set; }

        /// <summary>
        /// 节点会签设置, 只有当ActivityType为Countersign会签节点才会有效
        /// </summary>
        [DataMember]
        public EnumSignCheck SignCheck { get; set; }
        /// <summary>
        /// SignCheck为"条件表决"特有属性：通过百分比
        /// </summary>
        [DataMember]
        public short PassPercentage { get; set; }
        /// <summary>
        /// 动态下一步标识
        /// </summary>
        [DataMember]
        public bool IsDynamicNext { get; set; }

        /// <summary>
        /// 动态传阅范围标识
        /// </summary>
        [DataMember]
        public bool IsDynamicSign { get; set; }

        /// <summary>
        /// Description is serialized with the step and has no length or null rule in this object.
        /// </summary>
        [DataMember]
        public String Description { get; set; }

        /// <summary>
        /// 1:正常
        /// 0:被调用中 新的流程模版
        /// </summary>
        [DataMember]
        public Int16 WFTaskTemplateStatus { get; set; }

        /// <summary>
        /// valid state, 1 valid,0 invalid
        /// </summary>
        [DataMember]
        public bool IsValid { get; set; }

        /// <summary>
        /// 任务处理选项, 数据库结构优化后将处理选项与任务模板分开，选项行为是变化的
        /// </summary>
        [DataMember,XmlIgnore]
        public IList<WFTaskOption> TaskOption { get; set; }
    }
}
