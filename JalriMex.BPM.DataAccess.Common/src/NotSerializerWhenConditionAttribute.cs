/*
 * Attribute that attaches one Condition string to a property. AllowMultiple = false limits each
 * property to a single condition.
 */
using System;

namespace JalriMex.Service.Utility.Serialization
{
    /// <summary>
    /// 属性值等于Condition时不序列化该属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class NotSerializerWhenConditionAttribute : Attribute
    {
        public NotSerializerWhenConditionAttribute(string condition)
        {
            Condition = condition;
        }

        public string Condition { get; set; }
    }
}
