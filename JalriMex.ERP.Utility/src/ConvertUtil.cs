/*
 * Converts between data shapes with reflection and streams: DataTable rows to typed objects, loose
 * values to a target type, files and byte arrays to streams and images, and objects to and from
 * Hashtables. ToList walks each row and each property of T, matches columns by property name and
 * passes non-DBNull cells through ToDestinationType, the one shared conversion point.
 * Hashtable2Object and Object2Hashtable are keyed by property name, but the first converts every
 * non-array value through its string form while the second stores raw property values. The class
 * keeps no state between calls.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace JalriMex.ERP.Utility
{
    public static class ConvertUtil
    {
        /// <summary>
        /// Builds one new T per row, so an empty table gives an empty list. A property with no
        /// same-named column, or whose cell is DBNull, keeps whatever value the constructor gave
        /// it.
        /// </summary>
        public static List<T> ToList<T>(DataTable dt) where T : class, new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                T item = new T();
                foreach (PropertyInfo property in item.GetType().GetProperties())
                {
                    string name = property.Name;
                    if (dt.Columns.Contains(name))
                    {
                        Type propertyType = property.PropertyType;
                        object objValue = row[name];
                        if (objValue != DBNull.Value)
                            property.SetValue(item, ConvertUtil.ToDestinationType(propertyType, objValue), null);
                    }
                }
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Values already of the target type pass through unchanged. Eight common value types are
        /// parsed from the value's text, and a parse failure gives that type's default rather than
        /// an error. Every other type goes through its TypeDescriptor converter, and any exception
        /// returns null. Example: a decimal 12.5 aimed at Int32 becomes the text "12.5", which
        /// int.TryParse rejects, so the result is 0, not 12.
        /// </summary>
        public static object ToDestinationType(Type destinationType, object value)
        {
            try
            {
                if (value == null)
                    return null;

                if (destinationType.Equals(value.GetType()))
                {
                    return value;
                }
                else
                {
                    if (destinationType.Equals(typeof(Int32)))
                    {
                        int i = 0;
                        // value + "" gives the object's ToString text, and parsing uses the
                        // current culture.
                        int.TryParse((string)(value + ""), out i);
                        return i;
                    }
                    else if (destinationType.Equals(typeof(Int16)))
                    {
                        Int16 i = 0;
                        Int16.TryParse((string)(value + ""), out i);
                        return i;
                    }
                    else if (destinationType.Equals(typeof(Int64)))
                    {
                        Int64 i = 0;
                        Int64.TryParse((string)(value + ""), out i);
                        return i;
                    }
                    else if (destinationType.Equals(typeof(Decimal)))
                    {
                        Decimal i = 0;
                        Decimal.TryParse((string)(value + ""), out i);
                        return i;
                    }
                    else if (destinationType.Equals(typeof(DateTime)))
                    {
                        DateTime i = DateTime.MinValue;
                        // On failure TryParse sets i to default(DateTime), which equals
                        // DateTime.MinValue.
                        DateTime.TryParse((string)(value + ""), out i);
                        return i;
                    }
                    else if (destinationType.Equals(typeof(double)))
                    {
                        double i = 0;
                        double.TryParse((string)(value + ""), out i);
                        return i;
                    }
                    else if (destinationType.Equals(typeof(bool)))
                    {
                        bool i = false;
                        // bool.TryParse accepts only true or false text, so an integer 1 becomes
                        // the text "1" and the result is false.
                        bool.TryParse((string)(value + ""), out i);
                        return i;
                    }
                    else if (destinationType.Equals(typeof(byte)))
                    {
                        byte i = 0;
                        byte.TryParse((string)(value + ""), out i);
                        return i;
                    }
                    else
                    {
                        // Nullable types land here too, because typeof(int?) does not equal
                        // typeof(int).
                        var tc = TypeDescriptor.GetConverter(destinationType);
                        return tc.ConvertFrom(value);
                    }
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the whole file into a MemoryStream and closes the file before returning, so the
        /// file is not held open. The returned stream starts at position 0, and a missing file
        /// throws from the FileStream constructor.
        /// </summary>
        public static Stream FileToStream(string fileName)
        {
            // 打开文件  
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            // 读取文件的 byte[]  
            byte[] bytes = new byte[fileStream.Length];
            fileStream.Read(bytes, 0, bytes.Length);
            fileStream.Close();
            // 把 byte[] 转换成 Stream  
            Stream stream = new MemoryStream(bytes);
            return stream;
        }

        public static Image ToImage(byte[] byteArrayIn)
        {
            // ms is left open because an image created from a stream needs that stream open while
            // the image is in use.
            MemoryStream ms = new MemoryStream(byteArrayIn);
            Image img = Image.FromStream(ms);
            return img;
        }

        /// <summary>
        /// T needs a public parameterless constructor. Keys must match property names exactly,
        /// because the Hashtable's default comparer is case-sensitive for strings. Example:
        /// {"Qty":"12"} sets an int Qty to 12, {"Qty":""} sets it to 0, and "" on a string property
        /// becomes null.
        /// </summary>
        public static T Hashtable2Object<T>(System.Collections.Hashtable source)
        {
            T t = Activator.CreateInstance<T>();
            var props = t.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var propertyInfo in props)
            {
                if (source.ContainsKey(propertyInfo.Name))
                {
                    object s = source[propertyInfo.Name];
                    if (propertyInfo.PropertyType.IsArray)
                    {
                        // Arrays are assigned as they are, so the stored object must already have
                        // the array type or SetValue throws.
                        propertyInfo.SetValue(t, s, null);
                    }
                    else
                    {
                        // Non-array values are always read through ToString, so a key mapped to
                        // null throws here.
                        if (string.IsNullOrEmpty(s.ToString()))
                        {
                            if (propertyInfo.PropertyType.IsValueType)
                            {
                                s = Activator.CreateInstance(propertyInfo.PropertyType);
                            }
                            else
                            {
                                s = null;
                            }
                        }
                        else
                        {
                            // Text the converter cannot parse throws out of this method, because
                            // nothing here catches it.
                            s = TypeDescriptor.GetConverter(propertyInfo.PropertyType).ConvertFromString(s.ToString());
                        }
                        propertyInfo.SetValue(t, s, null);
                    }
                }
            }

            return t;
        }

        /// <summary>
        /// Copies each public instance property into a new Hashtable under its name, with the value
        /// left as it is. Feeding the result back to Hashtable2Object converts each value through
        /// its ToString text.
        /// </summary>
        public static System.Collections.Hashtable Object2Hashtable(object obj)
        {
            System.Collections.Hashtable t = new System.Collections.Hashtable();
            var props = obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var propertyInfo in props)
            {
                t.Add(propertyInfo.Name, propertyInfo.GetValue(obj));
            }

            return t;
        }
    }
}
