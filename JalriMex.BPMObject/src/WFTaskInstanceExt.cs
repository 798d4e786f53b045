/*
 * Gathers a task instance together with its workflow, business type name, handler, deadline and
 * routing flags (jump-self, dynamic next, dynamic sign, first-hand, back) into one flat object.
 * Three times follow the pattern used across these types: a DateTime form for data contracts and a
 * formatted string for XmlSerializer, each pair sharing one private field. The class itself
 * carries no [DataContract], and most properties have [DataMember] while a few do not.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    public class WFTaskInstanceExt
    {
        [DataMember]
        public string WFTaskInstanceID
        {
            get;
            set;
        }
        [DataMember]
        public string PWFTaskInstanceID
        {
            get;
            set;
        }
        [DataMember]
        public string WFTaskInstanceName
        {
            get;
            set;
        }
        [DataMember]
        public EnumWFStatus WFTaskInstanceStatus
        {
            get;
            set;
        }
        [DataMember]
        public string WFBisTypeName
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
        [DataMember]
        public string WFInstanceID
        {
            get;
            set;
        }
        [DataMember]
        public string WFInstanceName
        {
            get;
            set;
        }
        [DataMember]
        public string UserName
        {
            get;
            set;
        }
        /// <summary>
        /// Unlike WFTaskInstance, the start time here is not nullable. StartDTX therefore has no
        /// Specified flag and always writes a value, which is DateTime.MinValue's text if nothing
        /// was set.
        /// </summary>
        private DateTime startDT;
        [DataMember]
        [XmlIgnore]
        public DateTime StartDT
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
        /// A parse failure keeps the old value, so an empty StartDT element leaves a new object's
        /// startDT at DateTime.MinValue.
        /// </summary>
        [IgnoreDataMember]
        [XmlElement("StartDT")]
        public string StartDTX
        {
            get
            {
                return startDT.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                DateTime v;
                if (DateTime.TryParse(value, out v))
                {
                    this.startDT = v;
                }
            }
        }
        /// <summary>
        /// Nullable end time. EndDTXSpecified hides the EndDT element while it is null, and EndDTX
        /// returns an empty string in that case.
        /// </summary>
        private DateTime? endDT;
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
        /// The deadline is a nullable time kept apart from the Int32 ExpirationInt below, and
        /// neither property is derived from the other.
        /// </summary>
        private DateTime? expirationDT;
        [DataMember]
        [XmlIgnore]
        public DateTime? ExpirationDT
        {
            get
            {
                return expirationDT;
            }
            set
            {
                expirationDT = value;
            }
        }
        /// <summary>
        /// Uses the same rules as EndDTX: seconds only, current-culture TryParse, and failures
        /// ignored.
        /// </summary>
        [IgnoreDataMember]
        [XmlElement("ExpirationDT")]
        public string ExpirationDTX
        {
            get
            {
                if (expirationDT.HasValue)
                {
                    return expirationDT.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                return string.Empty;
            }
            set
            {
                DateTime v;
                if (DateTime.TryParse(value, out v))
                {
                    this.expirationDT = v;
                }
            }
        }

        /// <summary>
        /// Read-only and derived from expirationDT, so it cannot disagree with ExpirationDTX. False
        /// drops the ExpirationDT element when no deadline is set.
        /// </summary>
        [XmlIgnore]
        public bool ExpirationDTXSpecified
        {
            get
            {
                return expirationDT.HasValue;
            }
        }

        /// <summary>
        /// WFTaskOptionValue, ExpirationInt, IsSendSMS and IsSendOAMsg lack the [DataMember] their
        /// neighbours carry. XmlSerializer still writes them, as it does every public read-write
        /// property.
        /// </summary>
        public string WFTaskOptionValue
        {
            get;
            set;
        }
        [DataMember]
        public string Operator
        {
            get;
            set;
        }

        /// <summary>
        /// 提交系统的超时时间
        /// </summary>
        public Int32 ExpirationInt
        {
            set;
            get;
        }

        /// <summary>
        /// 回退本人
        /// </summary>
        [DataMember]
        public bool IsJumpSelf
        {
            get;
            set;
        }
        /// <summary>
        /// 动态岗位级别
        /// </summary>
        [DataMember]
        public bool IsDynamicNext
        {
            get;
            set;
        }
        /// <summary>
        /// 动态会签
        /// </summary>
        [DataMember]
        public bool IsDynamicSign
        {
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
        /// IsFirstHand, IsBack, IsJumpSelf, IsDynamicNext and IsDynamicSign are independent bools
        /// that each default to false. The class enforces no combination among them.
        /// </summary>
        [DataMember]
        public bool IsFirstHand 
        { get; set; }
        [DataMember]
        public bool IsBack
        {
            get;
            set;
        }
        /// <summary>
        /// 任务模板所属工作流模板的数据
        /// </summary>
        [DataMember]
        public string DataValue
        {
            get;
            set;
        }
        [DataMember]
        public string UserID
        {
            get;
            set;
        }
        [DataMember]
        public string OrgID
        {
            get;
            set;
        }
        [DataMember]
        public string DutyID
        {
            get;
            set;
        }
        /// <summary>
        /// BisNo and POClear are strings passed through without any checks.
        /// </summary>
        [DataMember]
        public string BisNo
        {
            get;
            set;
        }

        [DataMember]
        public string POClear
        {
            get;
            set;
        }

        [DataMember]
        public string EmployeeName
        {
            get;
            set;
        }

        /// <summary>
        /// Priority is an enum data member, so it travels by member name between peers.
        /// </summary>
        [DataMember]
        public EnumWFPriority Priority
        {
            get;
            set;
        }
        /// <summary>
        /// WFInstanceID and WFTemplateID are plain strings, with no check that the instance belongs
        /// to that template.
        /// </summary>
        [DataMember]
        public string WFTemplateID
        {
            get;
            set;
        }
    }
}
