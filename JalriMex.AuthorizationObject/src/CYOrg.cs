/*
 * Holds one organization record as a tree node that can be written both as a data contract and as
 * XML under the root name "Org". Only members marked DataMember go into the data contract, while
 * XmlSerializer writes the public read-write properties not marked XmlIgnore, so Level and
 * Children appear only in XML. Each nullable date is stored in one field behind two properties: a
 * DateTime? for the data contract and a formatted string for XML. Only Children raises
 * PropertyChanged; other property setters give no notification.
 */
#region using statements
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
#endregion

namespace JalriMex.AuthorizationObject
{
    /// <summary>
    /// 机构表,实体对象.
    /// </summary>    
    [DataContractAttribute(Namespace = "http://JalriMex.Services/AuthorizationObject")]
    [XmlRoot("Org")]
    public class CYOrg : INotifyPropertyChanged
    {
        /// <summary>
        /// 生效日期.
        /// </summary>
        private Nullable<System.DateTime> effDate;

        /// <summary>
        /// 失效日期.
        /// </summary>
        private Nullable<System.DateTime> expDate;

        /// <summary>
        /// 当前记录所在的层级，根节点为0，子节点依次加1
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 记账数据获取状态
        /// </summary>
        [DataMember()]
        public bool IsAcctDataGet { get; set; }

        /// <summary>
        /// 所属的项目是否是厅内项目
        /// </summary>
        [DataMember()]
        public bool IsBureauProj { get; set; }

        /// <summary>
        /// 流
        /// </summary>        
        [DataMember()]
        public string PrjSortID { get; set; }

        /// <summary>
        /// 流(Name)
        /// </summary>        
        [DataMember()]
        public string PrjSortName { get; set; }

        /// <summary>
        /// 下级机构
        /// </summary>
        private ObservableCollection<CYOrg> children;

        /// <summary>
        /// 机构标识(主键).
        /// </summary>        
        [DataMember()]
        public string OrgID { get; set; }

        /// <summary>
        /// 机构代码.
        /// </summary>        
        [DataMember()]
        public string OrgCode { get; set; }

        /// <summary>
        /// 机构名称.
        /// </summary>        
        [DataMember()]
        public string OrgName { get; set; }

        /// <summary>
        /// 机构简称.
        /// </summary>        
        [DataMember()]
        public string OrgSName { get; set; }

        /// <summary>
        /// 机构性质( PrjBase‐‐项目部; NToOrg‐‐非项目部; DummyShell—虚拟壳).
        /// </summary>        
        [DataMember()]
        public OrgNature OrgSort { get; set; }

        /// <summary>
        /// 上级机构标识(外键).
        /// </summary>        
        [DataMember()]
        public string POrgID { get; set; }

        /// <summary>
        /// 上级机构名称.
        /// </summary>        
        [DataMember()]
        public string POrgName { get; set; }

        /// <summary>
        /// 归集机构标识(Y‐‐是; N‐‐否).
        /// </summary>        
        [DataMember()]
        public bool IsColl { get; set; }

        /// <summary>
        /// 最低机构(Y‐‐是; N‐‐否).
        /// </summary>        
        [DataMember()]
        public bool IsLowest { get; set; }

        /// <summary>
        /// 机构类型.
        /// </summary>        
        [DataMember()]
        public CollType CollType { get; set; }

        /// <summary>
        /// 机构顺序.
        /// </summary>        
        [DataMember()]
        public int GlobalOrder { get; set; }

        /// <summary>
        /// 显示顺序.
        /// </summary>        
        [DataMember()]
        public Nullable<int> ListOrder { get; set; }

        /// <summary>
        /// 是否前台序列化显示 ListOrder
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeListOrder()
        {
            // XmlSerializer looks for a public method named ShouldSerialize plus the property
            // name. Returning false when ListOrder is null leaves the ListOrder element out of the
            // XML instead of writing an empty nil element.
            return ListOrder.HasValue;
        }

        /// <summary>
        /// 机构描述.
        /// </summary>        
        [DataMember()]
        public string Remark { get; set; }

        /// <summary>
        /// 审核周期.
        /// </summary>        
        [DataMember()]
        public int ApprovalCyclesUnit { get; set; }

        /// <summary>
        /// 审核周期数.
        /// </summary>        
        [DataMember()]
        public int ApprovalCycles { get; set; }

        /// <summary>
        /// 申请数据.
        /// </summary>        
        [DataMember()]
        public int ApplyData { get; set; }

        /// <summary>
        /// 支付下限比例.
        /// </summary>        
        [DataMember()]
        public decimal LowerPaymentRatio { get; set; }

        /// <summary>
        /// 支付上限比例.
        /// </summary>        
        [DataMember()]
        public decimal UpperPaymentRatio { get; set; }

        /// <summary>
        /// 生效日期.
        /// </summary>        
        [XmlIgnore()]
        [DataMember()]
        public Nullable<System.DateTime> EffDate
        {
            // Has XmlIgnore, so XML carries this value only through EffDateX, which reads and
            // writes the same effDate field.
            get
            {
                return this.effDate;
            }

            set
            {
                this.effDate = value;
            }
        }

        /// <summary>
        /// 生效日期.
        /// </summary>        
        [IgnoreDataMember]
        [XmlElement(ElementName = "EffDate")]
        public string EffDateX
        {
            // Supplies the XML "EffDate" element in place of EffDate. Has IgnoreDataMember, so the
            // data contract never writes this string form.
            get
            {
                if (this.effDate.HasValue)
                {
                    // Formats with the current culture, where ":" is that culture's time
                    // separator. "HH" gives a 24-hour hour, so 3 PM is written as 15.
                    return this.effDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    // A missing date is written as an empty element. When read back, the setter
                    // fails to parse the empty text and leaves effDate unchanged.
                    return string.Empty;
                }
            }
            set
            {
                DateTime tempDate = new DateTime();
                // Parses with the current culture's rules. When parsing fails, the field keeps its
                // earlier value, so empty or bad text never clears a date that is already set.
                if (DateTime.TryParse(value, out tempDate))
                {
                    // A parsed value that carried no offset stays in DateTimeKind.Unspecified, so
                    // local and UTC times are not told apart.
                    this.effDate = tempDate;
                }
            }
        }

        /// <summary>
        /// 失效日期.
        /// </summary>        
        [XmlIgnore()]
        [DataMember()]
        public Nullable<System.DateTime> ExpDate
        {
            get
            {
                return this.expDate;
            }

            set
            {
                this.expDate = value;
            }
        }

        /// <summary>
        /// 失效日期.
        /// </summary>        
        [IgnoreDataMember]
        [XmlElement(ElementName = "ExpDate")]
        public string ExpDateX
        {
            // Mirrors EffDateX for the expDate field and the XML "ExpDate" element, with the same
            // empty-string and failed-parse behavior.
            get
            {
                if (this.expDate.HasValue)
                {
                    // Uses the same pattern and current-culture rules as EffDateX, so both dates
                    // round-trip in matching text.
                    return this.expDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                DateTime tempDate = new DateTime();
                // If parsing fails, expDate keeps its value. A fresh object therefore stays null
                // when it reads an empty ExpDate element.
                if (DateTime.TryParse(value, out tempDate))
                {
                    this.expDate = tempDate;
                }
            }
        }

        /// <summary>
        /// 下一层级, children.
        /// </summary>
        public ObservableCollection<CYOrg> Children
        {
            // May return null, because the field is never set unless a caller assigns a
            // collection.
            get
            {
                return this.children;
            }

            set
            {
                // Compares references only. Assigning the same collection again raises nothing.
                // Adding or removing items inside the collection is reported by the collection's
                // own events, not by this one.
                if (this.children != value)
                {
                    this.children = value;
                    OnPropertyChanged("Children");
                }
            }
        }      
                
        /// <summary>
        /// 属性改变事件.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性改变方法
        /// </summary>
        /// <param name="propertyName">属性名称.</param>
        public void OnPropertyChanged(string propertyName)
        {
            // With no subscribers nothing happens. The method is public, so other code can raise a
            // change for any name, including properties whose setters never call it.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
