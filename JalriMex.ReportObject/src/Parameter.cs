/*
 * Describes one query condition: a field named either by EMField or by string, a comparison mode,
 * and the values to compare against. ReportParameter collects these.
 */
using System;

namespace JalriMex.ReportObject
{
    [Serializable]
    public class Parameter
    {
        public Parameter(EMField filed, EMCompareMode compareMode, String s = "", params object[] par)
        {
            CompareMode = compareMode;
            Field =filed;
            Params = par;
        }

        /// <summary>
        /// Builds a condition on a string field name. Field keeps its default, 字段1, and with no
        /// trailing arguments Params is an empty array rather than null.
        /// </summary>
        public Parameter(string filed, EMCompareMode compareMode, params object[] par)
        {
            CompareMode = compareMode;
            FieldName = filed;
            Params = par;
        }

        /// <summary>
        /// 比较模式
        /// </summary>
        public EMCompareMode CompareMode { get; set; }

        /// <summary>
        /// 以EMFiled为名称时的字段名
        /// </summary>
        public EMField Field { get; set; }

        /// <summary>
        /// 以字符串为字段名时的字段名
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// CompareMode是Between时为两个元素的数组，为In时则为数组,否则为单一值或没有此参数
        /// </summary>
        public object[] Params { get; set; }

    }
}
