/*
 * Gathers a report request's query conditions and field join conditions. The constructor creates
 * both lists empty, and Add and Remove return this instance so calls can be chained.
 */
using System;
using System.Collections.Generic;

namespace JalriMex.ReportObject
{
    [Serializable]
    public class ReportParameter
    {
        public ReportParameter()
        {
            ReportParameters = new List<Parameter>();
            FieldJions=new List<FieldJion>();
        }

        /// <summary>
        /// 查询条件
        /// </summary>
        public List<Parameter> ReportParameters { get; set; }

        /// <summary>
        /// 字段关联条件
        /// </summary>
        public List<FieldJion> FieldJions { get; set; }
     
        public ReportParameter Add(Parameter param)
        {
            ReportParameters.Add(param);
            return this;
        }

        public ReportParameter Remove(Parameter param)
        {
            // List.Remove drops only the first matching instance, matched by reference because
            // Parameter does not override Equals. It does nothing if the instance is absent.
            ReportParameters.Remove(param);
            return this;
        }
    }
}
