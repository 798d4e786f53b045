/*
 * Indicator is a serializable record whose plain properties are written as-is by the data-contract
 * serializer. For XmlSerializer, the nullable EffDate and ExpDate are hidden and replaced by
 * string shadow properties that format and parse the values, and CreateDT is left out with no
 * replacement. IsSelected and Children are excluded from both serializers and carry view state
 * only. Those two raise PropertyChanged through OnPropertyChanged, and only when the assigned
 * value actually differs.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JalriMex.ObjectBase;

namespace JalriMex.FormObject
{
    /// <summary>
    /// 指标定义
    /// </summary>
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class Indicator : IndicatorBase, INotifyPropertyChanged
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. Nothing is initialized here, so
        /// Children stays null until a caller assigns a collection.
        /// </summary>
        public Indicator()
        {
        }

        /// <summary>
        /// 数据库指标ID
        /// </summary>
        [DataMember]
        public string IndicatorID { get; set; }

        /// <summary>
        ///  所属指标类型
        /// </summary>
        [DataMember]
        public string IndicatorTypeID { get; set; }

        [DataMember]
        public string IndicatorCode { get; set; }

        [DataMember]
        public string IndicatorName { get; set; }

        [DataMember]
        public string PIndicatorID { get; set; }

        [DataMember]
        public string CalcUnitID { get; set; }

        [DataMember]
        public short TimeSort { get; set; }

        [DataMember]
        public string Formula { get; set; }

        [DataMember]
        public string RegEx { get; set; }

        [DataMember]
        public bool IsAmount { get; set; }

        [DataMember]
        public short Digits { get; set; }

        [DataMember]
        public bool IsKiloSprit { get; set; }

        [DataMember]
        public bool IsCout { get; set; }

        [DataMember]
        public bool IsDown { get; set; }

        [DataMember]
        public bool IsCntrct { get; set; }

        [DataMember]
        public bool IsCollUp { get; set; }

        [DataMember]
        public bool IsAddUp { get; set; }

        [DataMember]
        public string CreateDeptID { get; set; }

        [DataMember]
        public string Creator { get; set; }

        [DataMember]
        public string CreateUserID { get; set; }

        /// <summary>
        /// CreateDT is ignored by XmlSerializer and, unlike the two nullable dates, has no string
        /// counterpart, so it appears only in data-contract output.
        /// </summary>
        private DateTime createDT;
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

        [DataMember]
        public string Explain { get; set; }

        [DataMember]
        public int ListOrder { get; set; }

        [DataMember]
        public bool IsValid { get; set; }

        private DateTime? effDate;
        [DataMember]
        [XmlIgnore]
        public DateTime? EffDate
        {
            get
            {
                return effDate;
            }

            set
            {
                effDate = value;
            }
        }

        /// <summary>
        /// XmlSerializer's Specified convention is used here: returning false when effDate is null
        /// makes the serializer omit the EffDate element entirely rather than write an empty
        /// string.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public bool EffDateXSpecified
        {
            get
            {
                if (effDate != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// This property is written to XML under the name EffDate, so it stands in for the hidden
        /// DateTime? property during XML serialization.
        /// </summary>
        [XmlElement(ElementName = "EffDate")]
        [IgnoreDataMember]
        public string EffDateX
        {
            get
            {
                if (effDate != null)
                {
                    // The format uses a 24-hour clock with no time zone or fraction, so the time
                    // zone and any sub-second part are lost on a round trip.
                    return effDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }

                return string.Empty;
            }

            set
            {
                // TryParse uses the current culture. Unparseable text, including an empty string,
                // leaves effDate unchanged; this setter never resets the value to null.
                DateTime tempOutValue;
                if (DateTime.TryParse(value, out tempOutValue))
                {
                    effDate = tempOutValue;
                }
            }
        }

        /// <summary>
        /// ExpDate follows the same pattern as EffDate: the data contract uses the nullable value,
        /// and XML uses ExpDateX with ExpDateXSpecified.
        /// </summary>
        private DateTime? expDate;
        [XmlIgnore]
        [DataMember]
        public DateTime? ExpDate
        {
            get
            {
                return expDate;
            }

            set
            {
                expDate = value;
            }
        }

        [XmlIgnore]
        [IgnoreDataMember]
        public bool ExpDateXSpecified
        {
            get
            {
                if (expDate != null)
                {
                    return true;
                }
                return false;
            }
        }

        [IgnoreDataMember]
        [XmlElement(ElementName = "ExpDate")]
        public string ExpDateX
        {
            get
            {
                if (expDate != null)
                {
                    return expDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }

                return string.Empty;
            }

            set
            {
                // As with EffDateX, a failed parse keeps the previous expDate rather than clearing
                // it.
                DateTime tempOutValue;
                if (DateTime.TryParse(value, out tempOutValue))
                {
                    expDate = tempOutValue;
                }
            }
        }

        [DataMember]
        public string Desciption { get; set; }

        /// <summary>
        /// A nullable bool allows a third, indeterminate state alongside true and false.
        /// </summary>
        private bool? isSelected;

        [IgnoreDataMember]
        [XmlIgnore]
        public bool? IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                // Lifted nullable comparison, so changing from null to false counts as a change,
                // while assigning an equal value raises nothing.
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        private ObservableCollection<Indicator> children;

        [XmlIgnore]
        [IgnoreDataMember]
        public ObservableCollection<Indicator> Children
        {
            get
            {
                return children;
            }

            set
            {
                // Reference comparison: only swapping in a different collection notifies. Adding
                // or removing items is reported by the collection's own CollectionChanged, not
                // here.
                if (children != value)
                {
                    children = value;
                    OnPropertyChanged("Children");
                }
            }
        }

        /// <summary>
        /// Listeners match on the string name, so it must equal the property name exactly.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
