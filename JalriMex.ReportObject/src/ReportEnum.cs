using System;

namespace JalriMex.ReportObject
{
    /// <summary>
    /// 参数比较模式
    /// </summary>
    [Serializable]
    public enum EMCompareMode
    {
        /// <summary>
        /// 相等
        /// </summary>
        Equals,
        /// <summary>
        /// 不等
        /// </summary>
        NotEquals,
        /// <summary>
        /// 大于
        /// </summary>
        GreaterThan,
        /// <summary>
        /// 小于
        /// </summary>
        LessThan,
        /// <summary>
        /// 大于等于
        /// </summary>
        GreaterOrEquals,
        /// <summary>
        /// 小于等于
        /// </summary>
        LessOrEquals,
        /// <summary>
        /// 在
        /// </summary>
        In,
        /// <summary>
        /// 不在
        /// </summary>
        NotIn,
        /// <summary>
        /// 开始为
        /// </summary>
        StartLike,
        /// <summary>
        /// 结尾为
        /// </summary>
        EndLike,
        /// <summary>
        /// 如Like '%xxx%'
        /// </summary>
        Like,
        /// <summary>
        /// 开始不为
        /// </summary>
        NotStartLike,
        /// <summary>
        /// 结尾不为
        /// </summary>
        NotEndLike,
        /// <summary>
        /// 如Not Like '%xxx%'
        /// </summary>
        NotLike,
        /// <summary>
        /// Null 值-仅适用于数据库查询
        /// </summary>
        Is,
        /// <summary>
        /// Not Null 值-仅适用于数据库查询
        /// </summary>
        IsNot,
        /// <summary>
        /// 在范围之内-仅适用于数据库查询
        /// </summary>
        BetweenAnd
    }

    /// <summary>
    /// 报表字段-REPD表字段
    /// </summary>
    [Serializable]
    public enum EMField
    {
        /// <summary>
        /// 字段一
        /// </summary>
        字段1,
        /// <summary>
        /// 字段二
        /// </summary>
        字段2,
        /// <summary>
        /// 字段三
        /// </summary>
        字段3
    }

    /// <summary>
    /// 报表数据表示的方式
    /// </summary>
    [Serializable]
    public enum EMReportType
    {
        /// <summary>
        /// 表格
        /// </summary>
        Table,
        /// <summary>
        /// 表格与图一起展示
        /// </summary>
        TableAndChart,
        /// <summary>
        /// 统计图
        /// </summary>
        Chart
    }
}
