/*
 * Records one event of a workflow instance: its state, trace level, reason, exception details,
 * serialized annotations and creation time. The time is kept in one field and exposed twice, as a
 * DateTime for data contracts and as a formatted string for XmlSerializer. Because both properties
 * use that field, the two serializers read and write the same value.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    [DataContract]
    public class WFInstanceEvent
    {
        /// <summary>
        /// Non-nullable, so an event whose time is never set serializes DateTime.MinValue.
        /// </summary>
        private DateTime createDT;

        [DataMember]
        public String WFInstanceEventID
        {
            get;
            set;
        }

        [DataMember]
        public String WFInstanceID
        {
            get;
            set;
        }
        [DataMember]
        public long RecordNumber
        {
            get;
            set;
        }
        [DataMember]
        public String EventState
        {
            get;
            set;
        }
        [DataMember]
        public Int16 TraceLevel
        {
            get;
            set;
        }
        [DataMember]
        public String Reason
        {
            get;
            set;
        }
        [DataMember]
        public String ExceptionDetails
        {
            get;
            set;
        }
        [DataMember]
        public String SerializedAnnotations
        {
            get;
            set;
        }
        /// <summary>
        /// Hidden from XmlSerializer, so the XML form goes only through CreateDTX.
        /// </summary>
        [DataMember]
        [XmlIgnore]   
        public DateTime CreateDT
        {
            get
            {
                return createDT;
            }
            set
            {
                createDT = value;
            }
        }
        /// <summary>
        /// Not a data member. It always writes a value with no Specified companion, formatted to
        /// the second, so a time of 10:15:30.750 reads back as 10:15:30 and the DateTime kind comes
        /// back Unspecified.
        /// </summary>
        [IgnoreDataMember]
        [XmlElement("CreateDT")]
        public string CreateDTX
        {
            get
            {
                return createDT.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                DateTime v;
                // TryParse follows the current culture. Null, empty or unparsable text leaves the
                // previous value in place rather than throwing.
                if (DateTime.TryParse(value, out v))
                {
                    this.createDT = v;
                }
            }
        }
    }
}
