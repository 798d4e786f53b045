/*
 * Returned result of a workflow submit. It holds the submit status, the next and other statuses,
 * two approver lists, output options, form item values, a batch flag, signing and option types, an
 * approval opinion, and SMS/OA message flags. The constructor pre-creates SubmitOption,
 * BussinesForm, SubmitStatus and both approver lists, and sets OptionType. NextStatus and
 * OtherStatusList start null. IsSendSMS and IsSendOAMsg are nullable and carry no DataMember, so
 * DataContractSerializer omits them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using JalriMex.FormObject;
using System;


namespace JalriMex.BPMObject
{
    /// <summary>
    /// 提交请求的返回结果
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class SubmitData
    {
        /// <summary>
        /// 构造
        /// </summary>
        public SubmitData()
        {
            // These defaults apply only to code that calls new SubmitData().
            // DataContractSerializer skips constructors, so a deserialized instance has only what
            // the payload supplies.
            this.SubmitOption = new  WFTaskOption();
            this.BussinesForm = new List<FormTemplateItem>();

            this.SubmitStatus = new WFStatus();
            this.MainDepartmentApprovers = new List<Approver>();
            this.MainLeaderApprovers = new List<Approver>();
            // Set explicitly rather than relying on the enum's zero value.
            this.OptionType = EnumOptionType.Default;
        }
        /// <summary>
        /// 包含当前节点“批准意见”的下一节点的批示状态。
        /// </summary>
        [DataMember]
        public WFStatus NextStatus { get; set; }

        /// <summary>
        /// 包含当前节点“批准意见”的下一节点的批示状态。
        /// </summary>
        [DataMember]
        public WFStatus SubmitStatus { get; set; }

        /// <summary>
        /// 包括流程变更情况下的当前节点的所有批准意见列表。
        /// </summary>
        [DataMember]
        public List<WFStatus> OtherStatusList { get; set; }
        /// <summary>
        /// Created empty in the constructor, alongside MainLeaderApprovers.
        /// </summary>
        [DataMember]
        public List<Approver> MainDepartmentApprovers { get; set; }
        /// <summary>
        /// 批准者记录集
        /// </summary>
        [DataMember]
        public List<Approver> MainLeaderApprovers { get; set; }

        /// <summary>
        /// 成功完成流程提交之后的输出选项值。
        /// </summary>
        [DataMember]
        public WFTaskOption SubmitOption { get; set; }

        /// <summary>
        /// 表单实例的输入输出值集合。
        /// </summary>
        [DataMember]
        public List<FormTemplateItem> BussinesForm { get; set; }

        /// <summary>
        /// 是否是批量执行
        /// </summary>
        [DataMember]
        public string IsLump { get; set; }
        /// <summary>
        /// 签章选项 是否“强制盖章”
        /// </summary>
        [DataMember]
        public EnumSignerOption SignerOption { get; set; }

        /// <summary>
        /// 单据模板的类别，认别为什么类型的业务表单
        /// </summary>
        [DataMember]
        public EnumOptionType OptionType { get; set; }

        /// <summary>
        /// BPM指回的审批意见
        /// </summary>
        [DataMember]
        public string ApprovalOpinion { get; set; }

        /// <summary>
        /// 发送短信
        /// </summary>
        public Nullable<bool> IsSendSMS { get; set; }

        /// <summary>
        /// 发送OA消息
        /// </summary>
        public Nullable<bool> IsSendOAMsg { get; set; }
    }
}
