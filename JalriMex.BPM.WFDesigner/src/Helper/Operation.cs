namespace JalriMex.BPM.WFDesigner.Helper
{
    /// <summary>
    /// 流程模板列表的操作（设计器保存或删除后通知列表）
    /// </summary>
    public enum Operation
    {
        /// <summary> 添加 </summary>
        Add,
        /// <summary> 删除 </summary>
        Del
    }
}
