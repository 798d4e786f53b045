/*
 * Builds and reads XML. Utility serializes each object with XmlSerializer, strips the namespaces
 * and XML declaration, and places the fragments side by side under one root element that gets its
 * own declaration. Deserializer reads a whole document back into one type. SerializerWrapper
 * writes an object or a sequence by reflection instead: one element per object, named by XmlRoot
 * or the type name, with child elements for non-null public properties. It follows XmlIgnore,
 * XmlElement, XmlEnum and NotSerializerWhenCondition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using JalriMex.Service.Utility.Serialization;

namespace JalriMex.BPM.DataAccess.Common
{
    public static class Utility
    {
        /// <summary>
        /// A declaration and root wrapper separated by CRLF. {0} receives the fragments, and braces
        /// inside them are harmless because string.Format does not parse its arguments.
        /// </summary>
        static readonly string xmlFormat = "<?xml version=\"1.0\"?>\r\n<root>\r\n{0}\r\n</root>";

        public static T Deserializer<T>(string xml)
        {
            T t = default(T);
            // The string is read as text, so no byte encoding is involved.
            using (StringReader sr = new StringReader(xml))
            {
                // The document's root element must match T's XmlRoot or type name, so output from
                // Serializer, whose root is "root", reads back only into a type rooted at "root".
                var ser = new XmlSerializer(typeof(T));
                t = (T)ser.Deserialize(sr);
            }
            return t;
        }

        /// <summary>
        /// An argument typed IEnumerable&lt;X&gt; reaches the sequence overload. A List&lt;X&gt; or
        /// X[] variable binds here instead, because T = List&lt;X&gt; is an identity conversion and
        /// wins overload resolution, so the whole collection is serialized as one object.
        /// </summary>
        public static string Serializer<T>(T obj)
        {
            string xmls = string.Empty;
            xmls = SerializationService(obj);
            return string.Format(xmlFormat, xmls);
        }

        public static string Serializer<T>(IEnumerable<T> obj)
        {
            StringBuilder sb = new StringBuilder();
            // Each item is serialized on its own and followed by a line break; an empty sequence
            // gives a root containing only line breaks.
            foreach (var t in obj)
            {
                string xmls = SerializationService(t);
                sb.AppendLine(xmls);
            }
            return string.Format(xmlFormat, sb.ToString());
        }

        public static string Serializer<T1, T2>(IEnumerable<T1> obj1, IEnumerable<T2> obj2)
        {
            StringBuilder sb = new StringBuilder();
            // All of obj1's items come first, then obj2's, as siblings under the same root.
            foreach (var t in obj1)
            {
                string xmls = SerializationService(t);
                sb.AppendLine(xmls);
            }

            foreach (var t in obj2)
            {
                string xmls = SerializationService(t);
                sb.AppendLine(xmls);
            }
            return string.Format(xmlFormat, sb.ToString());
        }

        private static string SerializationService<T>(T obj)
        {
            string xmls = string.Empty;
            using (MemoryStream ms = new MemoryStream())
            {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                // Mapping an empty prefix to an empty namespace stops XmlSerializer from adding
                // the xsi and xsd declarations.
                namespaces.Add(string.Empty, string.Empty);
                var ser = new XmlSerializer(typeof(T));
                ser.Serialize(ms, obj, namespaces);
                ms.Position = 0;
                StreamReader reader = new StreamReader(ms, Encoding.UTF8);
                // The first line is the XML declaration the serializer writes; dropping it lets
                // the fragment sit inside the root document.
                reader.ReadLine();
                xmls = reader.ReadToEnd();
                reader.Close();
            }
            return xmls;
        }

        private static string SerializationService<T>(SerializerWrapper<T> obj)
        {
            string xmls = string.Empty;
            using (MemoryStream ms = new MemoryStream())
            {
                // This overload keeps the declaration and default namespaces. The root element
                // name comes from the wrapper's XmlRoot and its content from WriteXml.
                var ser = new XmlSerializer(typeof(SerializerWrapper<T>));
                ser.Serialize(ms, obj);
                ms.Position = 0;
                StreamReader reader = new StreamReader(ms, Encoding.UTF8);
                xmls = reader.ReadToEnd();
                reader.Close();
            }
            return xmls;
        }
    }

    [XmlRoot(ElementName = "root")]
    public class SerializerWrapper<T> : IXmlSerializable
    {
        /// <summary>
        /// obj is used in Single mode and enumObj in Enumerable mode; serializerType, fixed by the
        /// constructor, chooses between them.
        /// </summary>
        private T obj;

        private IEnumerable<T> enumObj;

        private SerializerType serializerType;

        /// <summary>
        /// XmlSerializer requires a parameterless constructor; this one sets Single mode with
        /// default(T).
        /// </summary>
        public SerializerWrapper()
            : this(default(T))
        {

        }

        public SerializerWrapper(T o)
        {
            this.obj = o;
            this.serializerType = SerializerType.Single;
        }

        public SerializerWrapper(IEnumerable<T> e)
        {
            this.enumObj = e;
            this.serializerType = SerializerType.Enumerable;
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new NotImplementedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // The serializer has already opened the root element, so each object written here
            // becomes a child of it.
            if (this.serializerType == SerializerType.Single)
            {
                this.WriteSingleObj(writer, obj);
            }
            else if (this.serializerType == SerializerType.Enumerable)
            {
                this.WriteEnumerableObj(writer);
            }
        }

        private void WriteEnumerableObj(System.Xml.XmlWriter writer)
        {
            foreach (var o in this.enumObj)
            {
                this.WriteSingleObj(writer, o);
            }
        }

        private void WriteSingleObj(System.Xml.XmlWriter writer, object o)
        {
            // Opens an element for the object's runtime type and writes each public instance
            // property that has a non-null value and no XmlIgnore. The element is closed at the
            // end. Null properties produce no element.
            var type = o.GetType();
            this.WriteObjHeader(writer, type);
            var props = type.GetProperties(BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public);
            foreach (var pi in props)
            {
                object pv = pi.GetValue(o, null);
                if (pv != null)
                {
                    // 不进行序列化的属性
                    var attr = (XmlIgnoreAttribute)Attribute.GetCustomAttribute(pi, typeof(XmlIgnoreAttribute));
                    if (attr == null)
                    {
                        // The basic check runs before the IEnumerable check, so strings, which are
                        // enumerable, are written as text. Other collections get a list element,
                        // and anything else nests as a child object.
                        if (pi.IsBasicType())
                        {
                            this.WriteBasicType(writer, pi, pv);
                        }
                        else if (pv is IEnumerable)
                        {
                            this.WriteEnumerable(writer, pi, pv);
                        }
                        else
                        {
                            this.WriteSingleObj(writer, pv);
                        }
                    }
                }
            }

            writer.WriteEndElement();
        }

        private void WriteObjHeader(System.Xml.XmlWriter writer, Type t)
        {
            var attr = (XmlRootAttribute)Attribute.GetCustomAttribute(t, typeof(XmlRootAttribute));
            if (attr != null)
            {
                // The XmlRoot name overrides the type name; for example, a type marked
                // XmlRoot("item") opens an item element.
                writer.WriteStartElement(attr.ElementName);
            }
            else
            {
                writer.WriteStartElement(t.Name);
            }
        }

        private void WriteBasicType(System.Xml.XmlWriter writer, PropertyInfo pi, object value)
        {
            // 不进行序列化条件判断
            var notSerializerWhenConditionAttr = (NotSerializerWhenConditionAttribute)Attribute.GetCustomAttribute(pi, typeof(NotSerializerWhenConditionAttribute));
            // The element is named by XmlElement's ElementName when present, otherwise by the
            // property name. In every branch, NotSerializerWhenCondition suppresses the element
            // when the written text equals its Condition; for example, Condition "0" drops an int
            // property holding 0.
            var xmlElementAttr = (XmlElementAttribute)Attribute.GetCustomAttribute(pi, typeof(XmlElementAttribute));

            if (value is Enum)
            {
                var enumType = value.GetType();
                var enumInfo = enumType.GetField(value.ToString());
                // GetField finds no member for combined flags or undefined numbers, so those fall
                // back to ToString.
                var enumAttr = enumInfo == null ? null : (XmlEnumAttribute)Attribute.GetCustomAttribute(enumInfo, typeof(XmlEnumAttribute));
                if (enumAttr != null)
                {
                    if (notSerializerWhenConditionAttr == null || notSerializerWhenConditionAttr.Condition != enumAttr.Name)
                    {
                        writer.WriteElementString(xmlElementAttr != null ? xmlElementAttr.ElementName : pi.Name, enumAttr.Name);
                    }
                }
                else
                {
                    if (notSerializerWhenConditionAttr == null || notSerializerWhenConditionAttr.Condition != value.ToString())
                    {
                        writer.WriteElementString(xmlElementAttr != null ? xmlElementAttr.ElementName : pi.Name, value.ToString());
                    }
                }
            }
            else
            {
                if (value is DateTime)
                {
                    var d = (DateTime)value;
                    // A nullable DateTime is boxed as DateTime and also lands here.
                    // DateTime.MinValue is omitted entirely; other values are written to the
                    // second, dropping fractions.
                    if (d != DateTime.MinValue)
                    {
                        string s = d.ToString("yyyy-MM-dd HH:mm:ss");

                        if (notSerializerWhenConditionAttr == null || s != notSerializerWhenConditionAttr.Condition)
                        {
                            writer.WriteElementString(xmlElementAttr != null ? xmlElementAttr.ElementName : pi.Name, s);
                        }
                    }
                }
                else
                {
                    if (notSerializerWhenConditionAttr == null || notSerializerWhenConditionAttr.Condition != value.ToString())
                    {
                        writer.WriteElementString(xmlElementAttr != null ? xmlElementAttr.ElementName : pi.Name, value.ToString());
                    }
                }
            }
        }

        private void WriteEnumerable(System.Xml.XmlWriter writer, PropertyInfo pi, object value)
        {
            // The wrapper element uses the property name and ignores XmlElement. Items that are
            // value types or strings become elements named after their runtime type; for example,
            // int 5 gives an Int32 element containing 5.
            writer.WriteStartElement(pi.Name);

            var vs = value as IEnumerable;
            foreach (object v in vs)
            {
                var t = v.GetType();

                if (t.IsValueType || t == typeof(string))
                {
                    writer.WriteStartElement(t.Name);
                    writer.WriteString(v.ToString());
                    writer.WriteEndElement();
                }
                else
                {
                    this.WriteSingleObj(writer, v);
                }
            }

            writer.WriteEndElement();
        }
        #endregion
    }

    /// <summary>
    /// Chooses what WriteXml writes: the single object, or each item of the sequence.
    /// </summary>
    enum SerializerType
    {
        Single,
        Enumerable
    }
}
