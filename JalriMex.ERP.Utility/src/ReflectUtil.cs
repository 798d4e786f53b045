/*
 * Reads the public properties of entity types by reflection and turns their PropertyAttribute
 * names into column headers, data tables, row dictionaries and menu entries. It also finds Form
 * objects or interface implementations by name. GetData joins two helpers:
 * GetEntityDescriptionList gives property-name to display-name pairs, and ToDataTable copies a
 * list into a table whose columns use property names. Each row is then re-keyed by display name.
 * Menu and form lookups read the public instance properties of a holder object, and CreateT
 * searches every assembly loaded in the current AppDomain at call time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JalriMex.ERP.Model;
using PropertyAttribute = JalriMex.ERP.Model.PropertyAttribute;

namespace JalriMex.ERP.Utility
{
    public class ReflectUtil
    {
        /// <summary>
        /// 导出Ｅｘｃｅｌ表头
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static List<KeyValuePair<string, string>> GetEntityImportColumn<T>()
        {
            // Keeps only properties whose PropertyAttribute has a non-empty Name and Import set;
            // each pair is the property name followed by the display name, in the order
            // GetProperties returns them.
            List<KeyValuePair<string, string>> columnlist = new List<KeyValuePair<string, string>>();
            PropertyInfo[] properties = typeof (T).GetProperties();

            foreach (PropertyInfo property in properties)
            {
                object[] attributes = property.GetCustomAttributes(false);

                if (attributes != null && attributes.Length > 0)
                {
                    // A property carrying several PropertyAttribute instances yields one pair per
                    // qualifying attribute, so a property name can appear more than once.
                    foreach (PropertyAttribute attr in attributes.OfType<PropertyAttribute>())
                    {
                        if (!string.IsNullOrEmpty(attr.Name) && attr.Import)
                        {
                            columnlist.Add(new KeyValuePair<string, string>(property.Name, attr.Name));
                        }
                    }
                }
            }
            return columnlist;
        }

        /// <summary>
        /// 得到实体类型定义的ＤｅｓｃｒｉｐｔｉｏｎＡｔｔｒｉｂｕｔｅ
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <returns></returns>
        public static List<KeyValuePair<string, string>> GetEntityDescriptionList<T>()
        {
            List<KeyValuePair<string, string>> descriptionlist = new List<KeyValuePair<string, string>>();
            PropertyInfo[] properties = typeof (T).GetProperties();

            foreach (PropertyInfo property in properties)
            {
                object[] attributes = property.GetCustomAttributes(false);

                if (attributes != null && attributes.Length > 0)
                {
                    foreach (PropertyAttribute attr in attributes.OfType<PropertyAttribute>())
                    {
                        // The Import flag is ignored here, so every named attribute contributes a
                        // pair; GetData relies on this list to choose and rename its output keys.
                        if (!string.IsNullOrEmpty(attr.Name))
                        {
                            descriptionlist.Add(new KeyValuePair<string, string>(property.Name, attr.Name));
                        }
                    }
                }
            }
            return descriptionlist;
        }

        /// <summary>
        /// 得到实体类型的属性
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static DataTable GetEntityProperties<T>()
        {
            var properites = typeof (T).GetProperties();
            if (properites == null)
            {
                return null;
            }
            var table = new DataTable();
            foreach (var prop in properites)
            {
                var t = prop.PropertyType;
                // DataColumn does not accept Nullable types, so the column uses the underlying
                // type; for int? the column type becomes int.
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof (Nullable<>))
                {
                    t = t.GetGenericArguments()[0];
                }
                // Only the first custom attribute is checked, so a property whose first attribute
                // is of another type is skipped even if it also carries a PropertyAttribute.
                var attributes = prop.GetCustomAttributes(false).FirstOrDefault();
                if (attributes == null)
                {
                    continue;
                }
                var attr = attributes as PropertyAttribute;
                // The test is a substring search on the whole comma-separated string, not a match
                // per item, so names such as 全选, 序号, 操作 and column are left out of the table.
                if (attr == null || attr.Name == null || "全选,序号,操作,column".Contains(attr.Name))
                {
                    continue;
                }
                else
                {
                    // Columns are named by display name, so two properties with the same display
                    // name make Columns.Add throw DuplicateNameException.
                    table.Columns.Add(attr.Name, t);
                }
            }
            return table;
        }

        /// <summary>
        /// 得到实体类型的属性
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static List<MenuEntity> GetMenuProperties<T>(T t)
        {
            List<MenuEntity> entity = new List<MenuEntity>();
            // Returns null rather than an empty list for a null holder or for one with no public
            // instance properties.
            if (t == null)
            {
                return null;
            }
            var properites = t.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            if (properites.Length <= 0)
            {
                return null;
            }
            foreach (var item in properites)
            {
                // Keeps value-type properties and those whose type name starts with Frm; other
                // reference types, such as strings, are skipped.
                if (!item.PropertyType.IsValueType && !item.PropertyType.Name.StartsWith("Frm"))
                {
                    continue;
                }
                var objAttrs = item.GetCustomAttributes(typeof (PropertyAttribute), false);
                Bitmap icon = null;
                string attrName = string.Empty;
                // A property without a PropertyAttribute gets an empty Name; Code is always the
                // property name, and Image stays null because icon is never assigned.
                if (objAttrs.Length > 0)
                {
                    attrName = ((PropertyAttribute) objAttrs[0]).Name;
                }
                entity.Add(new MenuEntity() {Name = attrName, Code = item.Name, Image = icon});
            }
            return entity;
        }

        /// <summary>
        /// Builds one column per property descriptor of T, named by property name, and one row per
        /// item; an empty sequence gives a table with columns and no rows.
        /// </summary>
        private static DataTable ToDataTable<T>(IEnumerable<T> array)
        {
            var properites = TypeDescriptor.GetProperties(typeof (T));
            var table = new DataTable();
            for (int i = 0; i < properites.Count; i++)
            {
                PropertyDescriptor property = properites[i];
                Type t = property.PropertyType;
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof (Nullable<>))
                {
                    t = t.GetGenericArguments()[0];
                }
                table.Columns.Add(property.Name, t);
            }
            // The same buffer is filled for each item in descriptor order so that values line up
            // with columns; Rows.Add copies them into a new row.
            object[] values = new object[properites.Count];
            foreach (T item in array)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = properites[i].GetValue(item);
                }
                table.Rows.Add(values);
            }
            return table;
        }

        /// <summary>
        /// ＤａｔａＴｏｓ
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<Dictionary<string, object>> GetData<T>(List<T> list)
        {
            // desc decides which properties are exported and under what key; properties without a
            // named PropertyAttribute still become table columns but are never read out.
            List<KeyValuePair<string, string>> desc = GetEntityDescriptionList<T>();
            DataTable dt = ToDataTable(list);
            List<Dictionary<string, object>> dataList = new List<Dictionary<string, object>>();
            foreach (DataRow row in dt.Rows)
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                foreach (KeyValuePair<string, string> pair in desc)
                {
                    // Select-all and action columns are dropped from each dictionary even though
                    // they appear in desc.
                    if (pair.Value == "全选" || pair.Value == "操作")
                    {
                        continue;
                    }
                    // Keys are display names, so a property Qty named 数量 with value 5 yields 数量 →
                    // 5; two properties sharing a display name make Dictionary.Add throw, and null
                    // values come back as DBNull.Value.
                    dict.Add(pair.Value, row[pair.Key]);
                }
                dataList.Add(dict);
            }
            return dataList;
        }

        public static Form Create<T>(T t, string objName)
        {
            if (t == null)
            {
                return null;
            }
            var properites = t.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            if (properites.Length <= 0)
            {
                return null;
            }
            foreach (var item in properites)
            {
                // Only the property whose name equals objName exactly, including case, is
                // considered.
                if (objName != item.Name)
                {
                    continue;
                }
                object result = item.GetValue(t, null);
                // The value is read before the type test; if the type passes the name test but the
                // value is not a Form, the as cast yields null.
                if (item.PropertyType.IsValueType || item.PropertyType.Name.StartsWith("Frm") ||
                    item.PropertyType.Name.StartsWith("Form"))
                {
                    return result as Form;
                }
            }
            // Reached when no public property has that name or when its type fails the test.
            return null;
        }

        public static T CreateT<T>(string objName, string prfix = null)
        {
            //获取所有的类型
            var assemblys = AppDomain.CurrentDomain.GetAssemblies();
            // Only types that list T among their interfaces qualify, so a class T matches nothing
            // because GetInterfaces returns interfaces only.
            Type[] types = (from a in assemblys from t in a.GetTypes() where t.GetInterfaces().Contains(typeof (T)) select t).ToArray();

            object obj = null;
            foreach (var item in types)
            {
                // The match is a case-insensitive substring test on the full name: prfix null and
                // objName Order give ORDERBLL, which matches both Sales.OrderBLL and
                // Sales.PurchaseOrderBLL, and the first match in enumeration order wins.
                if (item.FullName.ToUpper().Contains((prfix + objName + "BLL").ToUpper()))
                {
                    // Passing null selects a public parameterless constructor; CreateInstance
                    // throws if the type has none.
                    obj = Activator.CreateInstance(item, null);
                    break;
                }
            }
            // When nothing matches, obj stays null and the cast returns null for a reference type
            // T.
            return (T) obj;
        }
    }
}
