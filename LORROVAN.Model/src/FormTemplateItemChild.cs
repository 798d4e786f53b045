/*
 * Extends JalriMex.FormObject_V2.FormTemplateItem with two more data-member strings: an object
 * attribute name and an ID.
 */
using System.Runtime.Serialization;

namespace LORROVAN.Model
{
    public class FormTemplateItemChild : JalriMex.FormObject_V2.FormTemplateItem
    {
        /// <summary>
        /// 属性名称
        /// </summary>
        [DataMember]
        public string ObjectAttrName { get; set; }

        /// <summary>
        /// 属性ID
        /// </summary>
        [DataMember]
        public string ObjectAttrID { get; set; }
    }
}
