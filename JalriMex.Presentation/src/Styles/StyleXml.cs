using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace JalriMex.Presentation.Styles
{
    /// <summary>
    /// Reads and writes a style as one XML element: colours, numbers, enums and strings are
    /// attributes named after the property, nested value types are child elements named after the
    /// property.
    /// </summary>
    internal static class StyleXml
    {
        /// <summary>
        /// Reads the element the reader is on into the style. The reader is left on the element's
        /// end tag (on the element itself when it is empty), so the caller's next Read moves to the
        /// following node.
        /// </summary>
        public static IStyle Load(IStyle style, XmlReader reader)
        {
            object boxed = style;
            Read(boxed, reader);
            return (IStyle)boxed;
        }

        /// <summary>
        /// Writes the style as an element named after its StyleType.
        /// </summary>
        public static void Write(IStyle style, XmlWriter writer)
        {
            Write(style, style.StyleType.ToString(), writer);
        }

        private static void Read(object target, XmlReader reader)
        {
            Type type = target.GetType();
            bool isEmpty = reader.IsEmptyElement;
            int depth = reader.Depth;

            while (reader.MoveToNextAttribute())
            {
                PropertyInfo property = type.GetProperty(reader.Name);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(target, Parse(property.PropertyType, reader.Value), null);
                }
            }
            reader.MoveToElement();

            if (isEmpty)
            {
                return;
            }

            while (reader.Read() && reader.Depth > depth)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // An unknown element is read into a bare object, which only consumes it.
                    PropertyInfo property = type.GetProperty(reader.Name);
                    bool known = property != null && property.CanWrite;
                    object value = known ? property.GetValue(target, null) : new object();
                    Read(value, reader);
                    if (known)
                    {
                        property.SetValue(target, value, null);
                    }
                }
            }
        }

        private static void Write(object source, string name, XmlWriter writer)
        {
            writer.WriteStartElement(name);

            PropertyInfo[] properties = source.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                object value = property.GetValue(source, null);
                if (property.CanWrite && IsSimple(property.PropertyType) && !IsDefault(value))
                {
                    writer.WriteAttributeString(property.Name, Format(value));
                }
            }

            foreach (PropertyInfo property in properties)
            {
                object value = property.GetValue(source, null);
                if (property.CanWrite && !IsSimple(property.PropertyType) && !IsDefault(value))
                {
                    Write(value, property.Name, writer);
                }
            }

            writer.WriteEndElement();
        }

        private static bool IsSimple(Type type)
        {
            return type == typeof(Color) || type == typeof(string) || type.IsEnum || type.IsPrimitive;
        }

        private static bool IsDefault(object value)
        {
            return value == null || (value.GetType().IsValueType && value.Equals(Activator.CreateInstance(value.GetType())));
        }

        private static object Parse(Type type, string text)
        {
            if (type == typeof(Color))
            {
                return ColorTranslator.FromHtml(text);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static string Format(object value)
        {
            if (value is Color)
            {
                return ColorTranslator.ToHtml((Color)value);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
