/*
 * Represents one task instance of a workflow with its template links, timing, handler identity,
 * status, type, bookmark, opinion and fault details, plus optional references to its task template
 * and workflow instance objects. WCF data contracts use the nullable StartDT and EndDT directly.
 * XmlSerializer skips those and goes through the strings StartDTX and EndDTX, whose Specified
 * companions omit the element when the time is null. Both routes share the private startDT and
 * endDT fields, so a value set through one is seen by the other.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    [DataContract(Namespace = "http://JalriMex.Services/BPMObject")]
    public class WFTaskInstance
    {
        /// <summary>
        /// Backing fields shared by the DateTime? and string views; null means no time has been
        /// recorded.
        /// </summary>
        private DateTime? startDT;
        private DateTime? endDT;

        /// <summary>
        /// 任务实例ID
        /// </summary>
        [DataMember]
        public string WFTaskInstanceID
        {
            get;
            set;
        }

        /// <summary>
        /// 工作流实例ID
        /// </summary>
        [DataMember]
        public string WFInstanceID
        {
            get;
            set;
        }

        /// <summary>
        /// 工作流ID
        /// </summary>
        [DataMember]
        public string WFTemplateID
        {
            get;
            set;
        }

        /// <summary>
        /// 任务模板ID
        /// </summary>
        [DataMember]
        public string WFTaskTemplateID
        {
            get;
            set;
        }

        /// <summary>
        /// PreWFTaskInstanceID and PWFTaskInstanceID are separate links, and neither is checked
        /// against an existing task instance.
        /// </summary>
        [DataMember]
        public string PreWFTaskInstanceID
        {
            get;
            set;
        }

        /// <summary>
        /// 父任务实例ID
        /// </summary>
        [DataMember]
        public string PWFTaskInstanceID
        {
            get;
            set;
        }
        
        /// <summary>
        /// 任务实例名称
        /// </summary>
        [DataMember]
        public string WFTaskInstanceName
        {
            get;
            set;
        }

        [DataMember]
        public string WFTaskInstanceCode
        {
            get;
            set;
        }
        /// <summary>
        /// [XmlIgnore] keeps this nullable form out of XML, where its element name would clash with
        /// the StartDT element written by StartDTX.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public DateTime? StartDT
        {
            get
            {
                return startDT;
            }
            set
            {
                startDT = value;
            }
        }
        /// <summary>
        /// XmlSerializer pairs a bool named after StartDTX plus "Specified" with that member.
        /// Returning false while startDT is null omits the StartDT element instead of writing an
        /// empty one.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public bool StartDTXSpecified
        {
            get
            {
                return startDT.HasValue;
            }
        }
        /// <summary>
        /// Formats to the second, so 10:15:30.750 is written as 10:15:30 and milliseconds are lost
        /// on the XML route.
        /// </summary>
        [XmlElement("StartDT")]
        [IgnoreDataMember]
        public string StartDTX
        {
            get
            {
                if (startDT.HasValue)
                {
                    return startDT.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                return string.Empty;
            }
            set
            {
                DateTime v;
                // Uses current-culture TryParse. Null, empty or unparsable text is ignored and the
                // earlier startDT remains, so a missing element leaves StartDT null.
                if (DateTime.TryParse(value, out v))
                {
                    this.startDT = v;
                }
            }
        }

        /// <summary>
        /// The end time follows the same arrangement as StartDT, with its own Specified flag and
        /// string form.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public DateTime? EndDT
        {
            get
            {
                return endDT;
            }
            set
            {
                endDT = value;
            }
        }
        [IgnoreDataMember]
        [XmlIgnore]
        public bool EndDTXSpecified
        {
            get
            {
                return endDT.HasValue;
            }
        }
        [IgnoreDataMember]
        [XmlElement("EndDT")]
        public string EndDTX
        {
            get
            {
                if (endDT.HasValue)
                {
                    return endDT.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                return string.Empty;
            }
            set
            {
                DateTime v;
                if (DateTime.TryParse(value, out v))
                {
                    this.endDT = v;
                }
            }
        }

        /// <summary>
        /// Operator and OperatorID are kept apart from the UserID, OrgID and DutyID fields and
        /// their names, and the class does not keep the two sets in step.
        /// </summary>
        [DataMember]
        public String Operator
        {
            set;
            get;
        }
        [DataMember]
        public String OperatorID
        {
            set;
            get;
        }

        [DataMember]
        public String UserID
        {
            set;
            get;
        }
        [DataMember]
        public String OrgID
        {
            set;
            get;
        }
        [DataMember]
        public String DutyID
        {
            set;
            get;
        }
        [DataMember]
        public String OrgName
        {
            set;
            get;
        }
        [DataMember]
        public String DutyName
        {
            set;
            get;
        }
        [DataMember]
        public String EmployeeName
        {
            set;
            get;
        }
        [DataMember]
        public string SuccessMsg
        {
            get;
            set;
        }
        /// <summary>
        /// Enums are data members that travel by member name, so renaming an enum member breaks
        /// exchange with peers that still use the old name.
        /// </summary>
        [DataMember]
        public EnumWFStatus WFTaskInstanceStatus
        {
            get;
            set;
        }
        [DataMember]
        public EnumWFTaskInstanceType WFTaskInstanceType
        {
            get;
            set;
        }
        /// <summary>
        /// 最近执行任务的书签
        /// </summary>
        [DataMember]
        public string BookMark
        {
            get;
            set;
        }
        /// <summary>
        /// 工作说明
        /// </summary>
        [DataMember]
        public string Description
        {
            get;
            set;
        }
        /// <summary>
        /// 办理意见
        /// </summary>
        [DataMember]
        public string ApprovalOpinion
        {
            get;
            set;
        }
        /// <summary>
        /// TaskTemplate and WFInstance are nested objects that are also data members. Serializing a
        /// task instance therefore serializes whatever they reference, and either may be null.
        /// </summary>
        [DataMember]
        public WFTaskTemplate TaskTemplate
        {
            get;
            set;
        }
        [DataMember]
        public WFInstance WFInstance
        {
            get;
            set;
        }
        /// <summary>
        /// 异常详细信息
        /// </summary>
        [DataMember]
        public string FaultDetails
        {
            // The IsSendSMS and IsSendOAMsg properties below carry no [DataMember], so WCF
            // contracts leave them out while XmlSerializer still writes them. Null gives a third
            // state besides true and false.
            get;
            set;
        }

        /// <summary>
        /// 是否发送短信
        /// </summary>
        public bool? IsSendSMS { get; set; }

        /// <summary>
        /// 是否发送OA消息
        /// </summary>
        public bool? IsSendOAMsg { get; set; }
    }
}
