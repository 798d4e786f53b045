/*
 * An attribute allowed only on properties, carrying a Name string and an Import flag that are set
 * where it is applied.
 */
using System;

namespace JalriMex.ERP.Model
{
    /// <summary>
    /// 实体属性的显示名称，Import 表示导出Ｅｘｃｅｌ时是否作为列
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyAttribute : Attribute
    {
        public string Name { get; set; }

        public bool Import { get; set; }
    }
}
