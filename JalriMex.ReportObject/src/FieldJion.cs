using System;

namespace JalriMex.ReportObject
{
    /// <summary>
    /// One join condition between two fields. Exactly one of the pairs is filled, either the string
    /// names or the EMField values.
    /// </summary>
    [Serializable]
    public class FieldJion
    {
        /// <summary>
        /// 为了兼容之前的使用xml存储字段关联的方式
        /// </summary>
        private bool _IsEMField = false;
        

        /// <summary>
        /// 以字符串为字段名的关联方式
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <param name="c"></param>
        public FieldJion(string l, string r, EMCompareMode c)
        {
            // The string constructor never touches the EMField pair, which stays at the enum
            // default.
            CompareMode = c;
            LeftField = l;
            RigthField = r;
            
        }

        /// <summary>
        /// 以EMField为字段名的关联方式
        /// </summary>
        /// <param name="l"></param>
        /// <param name="r"></param>
        /// <param name="c"></param>
        public FieldJion(EMField l, EMField r, EMCompareMode c)
        {
            // The EMField pair is set and _IsEMField is set to true, so IsEMField returns true.
            CompareMode = c;
            LeftField_EM = l;
            RigthField_EM = r;
            _IsEMField = true;
        }

        /// <summary>
        /// 以字符串还是以EMField枚举为字段名关联
        /// </summary>
        public bool IsEMField
        {
            // Read-only, backed by a field that only the EMField constructor sets to true.
            get { return _IsEMField; }
        }

        /// <summary>
        /// 以字符串为字段名关联时的左边字段名
        /// </summary>
        public String LeftField { get; set; }

        /// <summary>
        /// 以字符串为字段名关联时的右边字段名
        /// </summary>
        public String RigthField { get; set; }

        /// <summary>
        /// 以EMFiled枚举为字段名时的左边字段名（REPD表）
        /// </summary>
        public EMField LeftField_EM { get; set; }

        /// <summary>
        /// 以EMFiled枚举为字段名时的右边字段名（REPD表）
        /// </summary>
        public EMField RigthField_EM { get; set; }

        /// <summary>
        /// 字段关联比较符
        /// </summary>
        public EMCompareMode CompareMode { get; set; }
        
    }
}
