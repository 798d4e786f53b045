/*
 * Logs one event on a workflow task instance, with a trace level and fault details. It keeps its
 * creation time in a single backing field exposed two ways. CreateDT is a DateTime for
 * DataContractSerializer. CreateDTX is a formatted string that XmlSerializer writes and reads
 * under the element name CreateDT. Both properties read and write the same field, so a value set
 * through either one is seen through the other.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    /// <summary>
    /// BPM 扩展任务事件
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://JalriMex.Services/BPMObject")]
    public class ExtendedTaskEvent
    {
        /// <summary>
        /// Shared by CreateDT and CreateDTX. It stays DateTime.MinValue until something sets it.
        /// </summary>
        private DateTime createDT;

        /// <summary>
        /// 事件的唯一标识。
        /// </summary>
         [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExtendedTaskEventID { get; set; }
        /// <summary>
        /// 事件所属流程任务实例的ID。
        /// </summary>
         [System.Runtime.Serialization.DataMemberAttribute()]
      public string WFTaskInstanceID { get; set; }
      /// <summary>
      /// 事件所属流程实例的ID。
      /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute()]
      public string WFInstanceID { get; set; }
      /// <summary>
      /// 事件记录的编码。
      /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute()]
      public long RecordNumber { get; set; }
      /// <summary>
      /// 事件的跟踪级别。不同级别会产生不同的消息性质。 
      /// 0：正常级别信息。如正常会签子任务由“等候唤醒”变为“已结束”状态；此类信息导致的延迟、死锁一般为正常的理应发生的推进子任务。
      /// 1：错误级别信息。如并发实例发生子任务异常结束现象；此类信息导致的延迟、死锁为不正常的应干预情况。
      /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute()]
      public short TraceLevel { get; set; }
      /// <summary>
      /// 所属流程任务实例的名称。
      /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute()]
      public string WFTaskInstanceName { get; set; }
      /// <summary>
      /// 所属流程任务实例的子实例唯一标识。
      /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute()]
      public string ChildWFTaskInstanceID { get; set; }

      /// <summary>
      /// 所属流程任务实例的子实例的名称。
      /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute()]
      public string ChildWFTaskInstanceName { get; set; }
      /// <summary>
      /// 相关优先级错误信息记录标识。
      /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute()]
      public string FaultWFTaskInstanceID { get; set; }
       /// <summary>
       /// 相关优先级错误信息名称。
       /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
       public string FaultWFTaskInstanceName { get; set; }
       /// <summary>
       ///  相关优先级错误信息名称。
       /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
       public string FaultDetails { get; set; }

      /// <summary>
      /// 附加信息。
      /// </summary>
       [System.Runtime.Serialization.DataMemberAttribute()]
      public string SerializedAnnotations { get; set; }
      /// <summary>
      /// XmlIgnore hides the DateTime form from XmlSerializer, leaving CreateDTX as the only writer
      /// of the CreateDT element. DataContractSerializer still uses this property.
      /// </summary>
      [XmlIgnore]
       [System.Runtime.Serialization.DataMemberAttribute()]
      public DateTime CreateDT
      {
          get { return createDT; }
          set { createDT = value; }
      }

      /// <summary>
      /// The rename gives the XML element the same name as the data-contract member.
      /// IgnoreDataMember keeps this string form out of the data contract.
      /// </summary>
      [XmlElement(ElementName = "CreateDT")]
      [IgnoreDataMember]
      public string CreateDTX
      {
          // The format drops fractional seconds and the DateTime kind, so a time of 13:05:07.250
          // is written as 13:05:07.
          get { return createDT.ToString("yyyy-MM-dd HH:mm:ss"); }
          set
          {
              // The result of TryParse is ignored. An empty or unparsable string raises no
              // exception and resets createDT to DateTime.MinValue, because TryParse assigns the
              // default on failure.
              DateTime.TryParse(value, out createDT);
          }
      }
    }
}
