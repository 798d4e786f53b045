/*
 * Holds data drawn from one view. FiledNames names the view's dimension columns and Values holds
 * the values for those columns. Both lists start null.
 */
using System;
using System.Collections.Generic;

namespace JalriMex.ReportObject
{
    [Serializable]
    public class ReportData
    {
        /// <summary>
        /// 从多个视图选择数据时，视图内包含的字段名称（维度）如：视图一 （会计年月,部门名称,岗位名称）
        /// </summary>
        public List<string> FiledNames { get; set; }

        /// <summary>
        /// 视图列名所对应的值
        /// </summary>
        public List<object> Values { get; set; }
    }
}
