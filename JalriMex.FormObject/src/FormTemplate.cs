/*
 * Describes a form template and its items for DataContractSerializer and XmlSerializer. Unlike
 * FormInstance, CreateDT is a plain DateTime. Its string twin CreateDTX, written by XmlSerializer
 * under the name CreateDT, has no Specified flag and is always written. FormTemplateItem carries
 * no DataMember, so the template's items appear in XML output but not in data-contract output.
 * IndiccatorList travels in both.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JalriMex.FormObject
{
    [DataContract(Namespace = "http://JalriMex.Services/FormObject")]
    public class FormTemplate
    {
        [DataMember]
        public string WFBisTypeID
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
        public string FormTemplateID
        {
            get;
            set;
        }

        [DataMember]
        public string FormTemplateCode
        {
            get;
            set;
        }

        [DataMember]
        public string FormTemplateName
        {
            get;
            set;
        }

        [DataMember]
        public string FormTemplateType
        {
            get;
            set;
        }

        [DataMember]
        public string FormTemplateVer
        {
            get;
            set;
        }

        [DataMember]
        public string FormTemplateData
        {
            get;
            set;
        }

        [DataMember]
        public string FormTemplateStyle
        {
            get;
            set;
        }

        [DataMember]
        public TemplateStatus FormTemplateStatus
        {
            get;
            set;
        }

        [DataMember]
        public string CreateDeptID
        {
            get;
            set;
        }

        [DataMember]
        public string CreateUserID
        {
            get;
            set;
        }

        [DataMember]
        public string Creator
        {
            get;
            set;
        }

        private DateTime createDT;

        [DataMember]
        [XmlIgnore]
        public DateTime CreateDT
        {
            get { return this.createDT; }
            set
            {
                this.createDT = value;
            }
        }

        [IgnoreDataMember]
        [XmlElement(ElementName = "CreateDT")]
        public string CreateDTX
        {
            get
            {
                // An unset value formats DateTime.MinValue, so the CreateDT element is never
                // empty.
                return this.createDT.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                DateTime time;
                // An empty or unparseable string keeps the previous value, which is
                // DateTime.MinValue on a new instance.
                if (DateTime.TryParse(value, out time))
                {
                    this.createDT = time;
                }
            }
        }

        [DataMember]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// The property name as spelled is the member name in both serialized forms, so renaming it
        /// changes that output.
        /// </summary>
        [DataMember]
        public List<FormTemplateIndicator> IndiccatorList { get; set; }

        [DataMember]
        public bool IsNew { get; set; }

        [DataMember]
        public bool IsExternalForm { get; set; }

        public List<FormTemplateItem> FormTemplateItem
        {
            get;
            set;
        }

        [DataMember]
        public string ObjectList { get; set; }
    }
}
