/*
 * Represents an employee and their login account so that two serializers can handle it. The
 * data-contract serializer writes the nullable DateTime properties directly. XmlSerializer ignores
 * those and writes string shadow properties, each paired with a Specified flag so the element
 * appears only when a date is set. Password is likewise left out of XML output when empty.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.AuthorizationObject
{
    [DataContract (Namespace = "http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot ("Employee")]
    public class CYEmployee
    {
        [DataMember]
        public string UserID { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string Password { get; set; }
        /// <summary>
        /// XmlSerializer's ShouldSerialize pattern omits the Password element when the value is
        /// null or empty, so a record loaded without a password produces no Password element.
        /// </summary>
        public bool ShouldSerializePassword()
        {
            return !string.IsNullOrEmpty(this.Password);
        }
        [DataMember]
        public string EmployeeID { get; set; }
        [DataMember]
        public string OrgID { get; set; }
        [DataMember]
        public string OrgName { get; set; }
        [DataMember]
        public string EmployeeCode { get; set; }
        [DataMember]
        public string EmployeeName { get; set; }
        [DataMember]
        public string PhoneCode { get; set; }
        [DataMember]
        public string EMail { get; set; }
        [DataMember]
        public SexType Sex { get; set; }
        [DataMember]
        public string Address { get; set; }

        #region BirthDay as xml element has not type "DateTime"        
        /// <summary>
        /// Backing field shared by BirthDay, BirthDayXSpecified and BirthDayX, so a date set
        /// through either serializer is visible in both views.
        /// </summary>
        private DateTime? birthDay;
        [XmlIgnore ()]
        [DataMember]
        public DateTime? BirthDay
        {
            get { return birthDay; }
            set { birthDay = value; }
        }

        /// <summary>
        /// XmlSerializer reads this Specified flag to decide whether to emit BirthDayX; it is
        /// read-only and computed from the field rather than stored.
        /// </summary>
        [XmlIgnore ()]
        [IgnoreDataMember]
        public bool BirthDayXSpecified
        {
            get { return birthDay != null; }
        }

        [XmlElement ("BirthDay")]
        [IgnoreDataMember]
        public string BirthDayX
        {
            // Formats with the yyyy-MM-dd HH:mm:ss pattern in the current culture, e.g. 5 March
            // 1990 08:30 becomes 1990-03-05 08:30:00 where the time separator is a colon. The
            // empty-string branch is not emitted by XmlSerializer because the Specified flag is
            // false then.
            get 
            {
                if (birthDay != null)
                {
                    return this.birthDay.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    return string.Empty;
                }
                 
            }
            // TryParse uses the current culture; text that does not parse, including an empty
            // element, leaves the existing value unchanged rather than clearing it or throwing.
            set
            {
                DateTime dt;
                if (DateTime.TryParse(value, out dt))
                {
                    this.birthDay = dt;
                }
            }
        }
        #endregion
        /// <summary>
        /// A plain int, so unlike the dates it is always serialized, as 0 when unset.
        /// </summary>
        [DataMember]
        public int ListOrder { get; set; }

        #region ExpDate as xml element has not type "DateTime"
        /// <summary>
        /// ExpDate repeats the BirthDay arrangement: a nullable data member, a Specified flag and a
        /// string element sharing one backing field.
        /// </summary>
        private DateTime? expDate;
        [XmlIgnore ()]
        [DataMember]
        public DateTime? ExpDate
        {
            get { return expDate; }
            set { expDate = value; }
        }

        [XmlIgnore ()]
        [IgnoreDataMember]
        public bool ExpDateXSpecified
        {
            get { return expDate != null; }
        }

        [XmlElement ("ExpDate")]
        [IgnoreDataMember]
        public string ExpDateX {
            get {
                if (expDate != null)
                {
                    return this.expDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                DateTime dt;
                if (DateTime.TryParse(value, out dt))
                {
                    this.expDate = dt;
                }
            }
        }
        #endregion

        #region EffDate as xml element has not type "DateTime"
        private DateTime? effDate;
        [XmlIgnore ()]
        [DataMember]
        public DateTime? EffDate
        {
            get { return effDate; }
            set { effDate = value; }
        }

        [XmlIgnore ()]
        [IgnoreDataMember]
        public bool EffDateXSpecified
        {
            get { return effDate != null; }
        }

        [XmlElement ("EffDate")]
        [IgnoreDataMember]
        public string EffDateX
        {
            get
            {
                if (effDate != null)
                {
                    return this.effDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    return string.Empty;
                }
            }

            set
            {
                DateTime dt;
                if (DateTime.TryParse(value, out dt))
                {
                    this.effDate = dt;
                }
            }
        } 
        #endregion
        [DataMember]
        public bool IsValid { get; set; }
        [DataMember]
        public bool IsAdmin { get; set; }

        [DataMember]
        public string Signature { get; set; }

        [DataMember]
        public string Remark { get; set; }
    }
}
