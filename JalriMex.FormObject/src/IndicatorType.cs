/*
 * Describes an indicator type that extends IndicatorBase, with code, name, Level and three
 * nullable dates. CreateDT, EffDate and ExpDate all follow one scheme. A private DateTime? field
 * backs a DateTime? property written only by DataContractSerializer. A string twin is written by
 * XmlSerializer under the date's own element name as "yyyy-MM-dd HH:mm:ss". A read-only
 * ...XSpecified flag drops that element while the date is null. FormInstance uses the same scheme,
 * so keep the three dates consistent with each other and with it.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.FormObject
{
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class IndicatorType:IndicatorBase
    {
        [DataMember]        
        public string IndicatorTypeID { get; set; }

        [DataMember]
        public string IndicatorTypeCode { get; set; }

        [DataMember]
        public string IndicatorTypeName { get; set; }

        /// <summary>
        /// PIndicatorTypeID is a plain string. Nothing here checks it against other IndicatorTypeID
        /// values or keeps Level consistent with it.
        /// </summary>
        [DataMember]        
        public string PIndicatorTypeID { get; set; }

        [DataMember]        
        public int Level { get; set; }

        [DataMember]        
        public string Creator { get; set; }

        [DataMember]        
        public string CreateUserID { get; set; }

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
                    // Milliseconds and DateTimeKind are dropped, so a value read back from XML can
                    // differ from the one sent.
                    return this.createDT.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                return string.Empty;
            }
            set
            {
                DateTime time;
                // An empty or unparseable string leaves createDT unchanged, which is null on a new
                // instance. A bad XML value is ignored instead of raising an error.
                if (DateTime.TryParse(value, out time))
                {
                    this.createDT = time;
                }
            }
        }

        private DateTime? effDate;
        [DataMember]
        [XmlIgnore]
        public DateTime? EffDate
        {
            get { return this.effDate; }
            set
            {
                this.effDate = value;
            }
        }
        /// <summary>
        /// With no setter, XmlSerializer only reads this flag. A null EffDate omits the EffDate
        /// element, so the empty string below is never written.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public bool EffDateXSpecified
        {
            get
            {
                return this.effDate.HasValue;
            }
        }
        [IgnoreDataMember]
        [XmlElement(ElementName = "EffDate")]
        public string EffDateX
        {
            get
            {
                if (this.effDate.HasValue)
                {
                    return this.effDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                return string.Empty;
            }
            set
            {
                DateTime time;
                if (DateTime.TryParse(value, out time))
                {
                    this.effDate = time;
                }
            }
        }

        private DateTime? expDate;
        [DataMember]
        [XmlIgnore]
        public DateTime? ExpDate
        {
            get { return this.expDate; }
            set
            {
                this.expDate = value;
            }
        }
        [XmlIgnore]
        [IgnoreDataMember]
        public bool ExpDateXSpecified
        {
            get
            {
                return this.expDate.HasValue;
            }
        }
        [IgnoreDataMember]
        [XmlElement(ElementName = "ExpDate")]
        public string ExpDateX
        {
            get
            {
                if (this.expDate.HasValue)
                {
                    return this.expDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                return string.Empty;
            }
            set
            {
                DateTime time;
                if (DateTime.TryParse(value, out time))
                {
                    this.expDate = time;
                }
            }
        }

        /// <summary>
        /// IsValid is stored on its own; nothing here derives it from EffDate or ExpDate.
        /// </summary>
        [DataMember]        
        public bool IsValid { get; set; }

        [DataMember]
        public string Description { get; set; }

    }
}
