/*
 * Decides whether two objects differ, either property by property through reflection or by
 * comparing their JSON text.
 */
using Newtonsoft.Json;

namespace JalriMex.ERP.Utility
{
    /// <summary>
    /// 比较工具类
    /// </summary>
    public class ComparisonUtil
    {
        /// <summary>
        /// 比较对象是否不同
        /// </summary>
        /// <param name="source">源对象</param>
        /// <param name="current">预校验对象</param>
        /// <returns></returns>
        public static bool DifferenceComparison<T1, T2>(T1 source, T2 current)
        {
            // If either side is null the method reports "not different", even when only one of
            // them is null.
            if (source is null || current is null)
            {
                return false;
            }
            // Only the source's public properties are walked, so extra properties on current are
            // ignored. A property current lacks reads as null, which matches a source value that
            // is also null.
            var sourceType = source.GetType();
            var currentType = current.GetType();
            //遍历源对象的公共属性
            foreach (var sourceProperty in sourceType.GetProperties())
            {
                //属性名称
                var sourcePropertyName = sourceProperty.Name;
                //源对象属性值
                var sourcePropertyValue = sourceProperty.GetValue(source, null)?.ToString();
                //预校验对象属性值
                var currentPropertyValue = currentType.GetProperty(sourcePropertyName)?.GetValue(current, null)?.ToString();
                //当源对象与预校验对象属性值不相同时返回true
                if (sourcePropertyValue != currentPropertyValue)
                {
                    // Values are compared by their ToString text, so 1 and "1" count as equal, and
                    // the method stops at the first mismatch.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Json
        /// </summary>
        public static bool DifferenceJson<T1, T2>(T1 source, T1 current)
        {
            if (source is null || current is null)
            {
                return false;
            }
            // The JSON text also follows property order and formatting, so objects with equal
            // values can still differ if they serialize differently.
            string sourceStr = JsonConvert.SerializeObject(source);
            string currentStr = JsonConvert.SerializeObject(current);
            // Returns true when the two serialize to different JSON text, and false otherwise.
            if (sourceStr != currentStr)
            {
                return true;
            }
            return false;
        }
    }
}
