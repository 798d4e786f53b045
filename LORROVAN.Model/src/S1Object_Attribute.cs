/*
 * Flat record describing one attribute of an object and its table: identity keys, storage column
 * name, type, length and precision, display and edit settings, reference links, sequence settings
 * and validation flags. Every property is a string or an int, so the record maps one-to-one onto a
 * row of columns with no nested types.
 */
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    /// <summary>
    /// The class has no DataContract attribute, so DataContractSerializer treats it as a plain type
    /// and serializes all public read-write properties, whatever the DataMember markers say.
    /// </summary>
    public class S1Object_Attribute
    {
        [DataMember]
        public string OrgID { get; set; }

        [DataMember]
        public string AttrID { get; set; }

        [DataMember]
        public string ObjectID { get; set; }

        [DataMember]
        public string TableID { get; set; }

        [DataMember]
        public string AttrName { get; set; }

        [DataMember]
        public string ObjectName { get; set; }

        [DataMember]
        public string FldName { get; set; } 

        [DataMember]
        public string TitleName { get; set; }

        /// <summary>
        /// Is_Primary and the Is_ fields below are typed int, so the type itself does not restrict
        /// them to 0 and 1.
        /// </summary>
        [DataMember]
        public int Is_Primary { get; set; }

        [DataMember]
        public int AttrTypeID { get; set; }

        [DataMember]
        public string AttrTypeName { get; set; }

        [DataMember]
        public int AttrLength { get; set; }

        [DataMember]
        public int AttrPrecision { get; set; }

        [DataMember]
        public int Is_Mass_Update { get; set; }

        [DataMember]
        public int Is_Disp_List { get; set; }

        [DataMember]
        public int Is_Disp_Cond { get; set; }

        [DataMember]
        public int Is_Disp_View { get; set; }

        [DataMember]
        public int Is_Disp_Other { get; set; }

        [DataMember]
        public int Is_History { get; set; }

        [DataMember]
        public int Is_User_Editable { get; set; }

        [DataMember]
        public int Is_Ref_ID { get; set; }

        /// <summary>
        /// Ref_Obj_ID and Ref_Attr_Name, together with Ref_Obj_Name, Ref_Tab_ID, Ref_Tab_Name and
        /// Ref_Attr_ID further down, hold the referenced object's keys and names as strings.
        /// </summary>
        [DataMember]
        public string Ref_Obj_ID { get; set; }

        [DataMember]
        public string Ref_Attr_Name { get; set; }

        [DataMember]
        public int Is_Ref_Obj { get; set; }

        [DataMember]
        public string Referred_By { get; set; }

        [DataMember]
        public int Is_Unique { get; set; }

        [DataMember]
        public int Case_Sensitive { get; set; }

        /// <summary>
        /// Default_Value is kept as a string whatever AttrTypeID says.
        /// </summary>
        [DataMember]
        public string Default_Value { get; set; }

        [DataMember]
        public int Disp_List_Len { get; set; }

        [DataMember]
        public int Align { get; set; }

        [DataMember]
        public int Is_Nowrap { get; set; }

        [DataMember]
        public int Edit_Cols { get; set; }

        [DataMember]
        public int Edit_Rows { get; set; }

        [DataMember]
        public string Seq_Format { get; set; }

        [DataMember]
        public int Seq_Start_No { get; set; }

        [DataMember]
        public int Is_Sortable { get; set; }

        [DataMember]
        public int Disp_Order { get; set; }

        [DataMember]
        public int Is_Hidden { get; set; }

        [DataMember]
        public int Sys_Required { get; set; }

        [DataMember]
        public int Is_ReadOnly { get; set; }

        [DataMember]
        public int Is_Required { get; set; }

        [DataMember]
        public string Ref_Obj_Name { get; set; }

        [DataMember]
        public string Ref_Tab_ID { get; set; }

        [DataMember]
        public string Ref_Tab_Name { get; set; }

        [DataMember]
        public string Ref_Attr_ID { get; set; }
    }
}
