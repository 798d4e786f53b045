/*
 * Carries one filled-in form for DataContractSerializer and XmlSerializer. The nullable dates
 * BisDate and CreateDT each use three members sharing one private field. The DateTime? property is
 * written only to data contracts. A string twin is written by XmlSerializer under the date's own
 * element name. A read-only ...XSpecified flag tells XmlSerializer whether to write that twin. A
 * value set through either the property or the twin is seen by the other.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.FormObject
{
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class FormInstance
    {
        [DataMember]
        public string WFInstanceID { get; set; }

        [DataMember]
        public string FormInstanceID { get; set; }

        [DataMember]
        public string FormTemplateID { get; set; }

        [DataMember]
        public string FormInstanceCode { get; set; }

        [DataMember]
        public string FormInstanceData { get; set; }

        private DateTime? bisDate;
        [DataMember]
        [XmlIgnore]
        public DateTime? BisDate
        {
            get { return this.bisDate; }
            set
            {
                this.bisDate = value;
            }
        }
        /// <summary>
        /// XmlSerializer pairs a bool named &lt;member&gt;Specified with BisDateX, and false omits
        /// the element, so the empty string below is never written. Without a setter, deserializing
        /// leaves it alone.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public bool BisDateXSpecified
        {
            get
            {
                return this.bisDate.HasValue;
            }
        }
        [IgnoreDataMember]
        [XmlElement(ElementName = "BisDate")]
        public string BisDateX
        {
            get
            {
                if (this.bisDate.HasValue)
                {
                    // The fixed pattern drops milliseconds and DateTimeKind, so a date read back
                    // from XML keeps only whole seconds.
                    return this.bisDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                return string.Empty;
            }
            set
            {
                DateTime time;
                // TryParse uses the current culture. An empty or unparseable string leaves the
                // field unchanged, which is null on a new instance, rather than throwing.
                if (DateTime.TryParse(value, out time))
                {
                    this.bisDate = time;
                }
            }
        }

        [DataMember]
        public string CreateDeptID { get; set; }

        [DataMember]
        public string CreateUserID { get; set; }

        [DataMember]
        public string Creator { get; set; }

        private DateTime? createDT;
        [DataMember]
        [XmlIgnore]
        public DateTime? CreateDT
        {
            get { return this.createDT; }
            set
            {
                this.createDT = value;
            }
        }
        [IgnoreDataMember]
        [XmlIgnore]
        public bool CreateDTXSpecified
        {
            get
            {
                return this.createDT.HasValue;
            }
        }
        [IgnoreDataMember]
        [XmlElement(ElementName = "CreateDT")]
        public string CreateDTX
        {
            get
            {
                if (this.createDT.HasValue)
                {
                    return this.createDT.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                return string.Empty;
            }
            set
            {
                DateTime time;
                if (DateTime.TryParse(value, out time))
                {
                    this.createDT = time;
                }
            }
        }

        [DataMember]
        public bool IsCompleted { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FormTemplateStyle { get; set; }

        /// <summary>
        /// This has no DataMember, so DataContractSerializer skips it. XmlSerializer still writes
        /// it as a public read/write list.
        /// </summary>
        public List<IndicatorValues> IndicatorValues { get; set; }
    }
}
