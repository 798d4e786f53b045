/*
 * A workflow instance record built to travel two ways: as a WCF data contract, where its four
 * nullable dates are DateTime? members, and through XmlSerializer, where those members are ignored
 * and string properties write the dates as text. Each date lives in one private field that is
 * shared by its DateTime? property, its string property and its Specified flag. Setting either the
 * typed or the text form therefore changes what the other two report. Everything else is a plain
 * auto-property holding instance, template, task, start-user and business-type data.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// Each nullable date is kept in a private field and exposed three ways: a DateTime? for the
    /// data contract, a fixed-format string for XML, and a Specified flag that tells XmlSerializer
    /// whether to write the element.
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/BPMObject")]
    public class WFInstance
    {
        /// <summary>
        /// These four fields are the only storage for the dates; null means no value, which makes
        /// the matching string property return an empty string and its Specified flag return false.
        /// </summary>
        private DateTime? startDT;
        private DateTime? endDT;
        private DateTime? expirationDT;
        private DateTime? suspendDT;

        [DataMember]
        public string WFInstanceID
        {
            get;
            set;
        }
        [DataMember]
        public string WFTemplateID
        {
            get;
            set;
        }
        [DataMember]
        public string WFInstanceCode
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
        public EnumSecrecy Secrecy
        {
            get;
            set;
        }
        [DataMember]
        public EnumWFPriority Priority
        {
            get;
            set;
        }
        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing this typed form, which leaves the element
        /// name StartDT free for StartDTX to claim.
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
                // Assigning null here also clears what StartDTX and StartDTXSpecified report,
                // because all three read startDT.
                startDT = value;
            }
        }

        /// <summary>
        /// XmlSerializer looks for a bool named after the element property plus Specified; when
        /// this is false, no StartDT element is written at all.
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
        /// Written as "yyyy-MM-dd HH:mm:ss", for example "2020-03-05 14:07:09"; milliseconds and
        /// time zone are dropped, so a round trip keeps only whole seconds.
        /// </summary>
        [XmlElement("StartDT")]
        [IgnoreDataMember]
        public string StartDTX
        {
            get
            {
                if (startDT.HasValue)
                {
                    // In a .NET custom format ':' stands for the current culture's time separator
                    // rather than a literal colon, so under a culture with another separator the
                    // text changes, and the TryParse below reads it back under that same culture.
                    return startDT.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                // A caller reading StartDTX directly gets an empty string, never null, when no
                // date is stored.
                return string.Empty;
            }
            set
            {
                // Parsing uses the current culture; text that fails to parse, or an empty string,
                // leaves the stored date unchanged instead of clearing it.
                DateTime v;
                if (DateTime.TryParse(value, out v))
                {
                    this.startDT = v;
                }
            }
        }

        /// <summary>
        /// EndDT, ExpirationDT and SuspendDT repeat the StartDT pattern: a DateTime? for the data
        /// contract, a string for XML and a get-only Specified flag, all three backed by the one
        /// field.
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
        /// <summary>
        /// Same format and parse rules as StartDTX; unparsable text leaves EndDT as it was.
        /// </summary>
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
        /// Like every Specified flag in this class, it has no setter and is derived from the field.
        /// An element can be suppressed only by clearing the date itself.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public bool EndDTXSpecified
        {
            get
            {
                return endDT.HasValue;
            }
        }

        [DataMember]
        [XmlIgnore]
        public DateTime? ExpirationDT
        {
            get
            {
                return expirationDT;
            }
            // Unlike the XML setter, this one accepts null, so it is the way to clear a stored
            // expiration time.
            set
            {
                expirationDT = value;
            }
        }
        /// <summary>
        /// Same format and parse rules as StartDTX; unparsable text leaves ExpirationDT as it was.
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
        [XmlIgnore]
        [IgnoreDataMember]
        public bool ExpirationDTXSpecified
        {
            get
            {
                return expirationDT.HasValue;
            }
        }

        /// <summary>
        /// 提交系统的超时时间
        /// </summary>
        public Int32 ExpirationInt
        {
            // This is the one property in the class without [DataMember], so the data contract
            // serializer leaves it out. XmlSerializer still writes it, because it is public,
            // readable and writable.
            set;
            get;
        }

        [DataMember]
        public String Desc
        {
            set;
            get;
        }
        [DataMember]
        public string StartDeptID
        {
            get;
            set;
        }
        [DataMember]
        public string OrgName
        {
            get;
            set;
        }
        [DataMember]
        public string StartDutyID
        {
            get;
            set;
        }
        [DataMember]
        [XmlIgnore]
        public DateTime? SuspendDT
        {
            get
            {
                return suspendDT;
            }
            set
            {
                suspendDT = value;
            }
        }
        /// <summary>
        /// Same format and parse rules as StartDTX; unparsable text leaves SuspendDT as it was.
        /// </summary>
        [XmlElement("SuspendDT")]
        [IgnoreDataMember]
        public string SuspendDTX
        {
            get
            {
                if (suspendDT.HasValue)
                {
                    return suspendDT.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                return string.Empty;
            }
            set
            {
                DateTime v;
                if (DateTime.TryParse(value, out v))
                {
                    this.suspendDT = v;
                }
            }
        }

        [XmlIgnore]
        [IgnoreDataMember]
        public bool SuspendDTXSpecified
        {
            get
            {
                return suspendDT.HasValue;
            }
        }
        /// <summary>
        /// This is stored apart from SuspendDT; nothing in this class computes one from the other
        /// or keeps them consistent.
        /// </summary>
        [DataMember]
        public Int32 SuspendTotalSeconds
        {
            get;
            set;
        }
        [DataMember]
        public bool IsSubWFInstance
        {
            get;
            set;
        }
        [DataMember]
        public string PWFInstanceID
        {
            get;
            set;
        }
        [DataMember]
        public bool IsCallBack
        {
            get;
            set;
        }
        [DataMember]
        public bool IsTestData
        {
            get;
            set;
        }
        [DataMember]
        public string CallBackTag
        {
            get;
            set;
        }
        [DataMember]
        public string StartUserID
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
        [DataMember]
        public EnumWFStatus WFInstanceStatus
        {
            // It shares the EnumWFStatus type with WFTaskInstanceStatus, but the two are
            // independent values that nothing here keeps in step.
            get;
            set;
        }
        /// <summary>
        /// 完整的工作流模板
        /// </summary>
        [DataMember]
        public WFTemplate WFTemplate
        {
            // The full template object travels inside every serialized instance, so both
            // serializers write or read it together with the instance's own fields.
            get;
            set;
        }
        /// <summary>
        /// 工作流模板对应的IDS数据
        /// </summary>
        [DataMember]
        public string WFTemplateData
        {
            get;
            set;
        }
        /// <summary>
        /// 工作流实例编辑操作时使用的，工作流加载的xaml
        /// </summary>
        [DataMember]
        public string WFLoadXaml
        {
            get;
            set;
        }
        /// <summary>
        /// 最近执行任务节点的书签
        /// </summary>
        [DataMember]
        public string BookMark
        {
            get;
            set;
        }
        [DataMember]
        public EnumWFStatus WFTaskInstanceStatus
        {
            // It has the same type as WFInstanceStatus but is a separate field, so setting one
            // leaves the other unchanged.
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
        public string WFTaskInstanceName
        {
            get;
            set;
        }
        [DataMember]
        public string WFTaskInstanceID
        {
            get;
            set;
        }
        [DataMember]
        public string WFTaskOptionValue
        {
            get;
            set;
        }
        [DataMember]
        public bool IsDynamicNext
        {
            get;
            set;
        }
        [DataMember]
        public bool IsDynamicSign
        {
            get;
            set;
        }
        [DataMember]
        public bool IsJumpSelf
        {
            get;
            set;
        }
        /// <summary>
        /// 时间点的名称。在此Activity处理完成后WF的状态
        /// </summary>
        [DataMember]
        public string EventState
        {
            get;
            set;
        }
        [DataMember]
        public string IgnoreWFTaskTemplateID
        {
            get;
            set;
        }
        /// <summary>
        /// 工作流任务实例
        /// </summary>
        [DataMember]
        public List<WFTaskInstance> WFTaskInstanceList
        {
            // It has no initializer, so it stays null until a caller assigns a list; code that
            // adds to it must create the list first.
            get;
            set;
        }
        [DataMember]
        public string DataValue
        {
            get;
            set;
        }
        [DataMember]
        public string WFInfo
        {
            get;
            set;
        }
        [DataMember]
        public string WFBisTypeID
        {
            get;
            set;
        }         
        /// <summary>
        /// 获取业务类型，List显示用。切换时使用Description属性
        /// </summary>
        [DataMember]
        public string WFBisTypeName
        {
            // Like WFBisTypeID, this is a plain value; setting one does not update the other.
            get;
            set;
        }

    }
}
