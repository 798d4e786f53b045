/*
 * Value-type and string properties count as basic, including enums, DateTime and nullables.
 */
using System.Reflection;

namespace JalriMex.BPM.DataAccess.Common
{
    public static class PropertyInfoExtension
    {
        public static bool IsBasicType(this PropertyInfo pi)
        {
            return pi.PropertyType.IsValueType || pi.PropertyType == typeof(string);
        }
    }
}
