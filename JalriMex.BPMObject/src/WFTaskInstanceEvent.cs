/*
 * Records one event of a task instance within a workflow instance: its state, trace level, task
 * name, serialized arguments and variables, and creation time. As in WFInstanceEvent, the time
 * lives in one field that is read both by a DateTime data member and by a string XML element, so
 * the two serializers agree on it.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JalriMex.BPMObject
{
    [DataContract]
    public class WFTaskInstanceEvent
    {
        /// <summary>
        /// Non-nullable, so an event never given a time serializes as DateTime.MinValue.
        /// </summary>
        private DateTime createDT;

        [DataMember]
        public String WFTaskInstanceEventID
        {
            get;
            set;
        }

        [DataMember]
        public String WFTaskInstanceID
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
        public String WFTaskInstanceName
        {
            get;
            set;
        }
        [DataMember]
        public String SerializedArguments
        {
            get;
            set;
        }
        [DataMember]
        public String SerializedVariables
        {
            get;
            set;
        }
        /// <summary>
        /// Excluded from XML so that only CreateDTX produces the CreateDT element.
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
        /// Always written, to the second, with no Specified companion. The DateTime kind is not
        /// kept, so a parsed value comes back Unspecified.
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
                // Unparsable or missing text keeps the current value without raising an error.
                if (DateTime.TryParse(value, out v))
                {
                    this.createDT = v;
                }
            }
        }
    }
}
