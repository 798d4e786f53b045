namespace JalriMex.Shared {
    /// <summary>
    /// 扩展区域的名称常量。
    /// </summary>
    public class UIExtensionConstants
    {
        /// <summary>
        /// 任务栏区域
        /// </summary>
        public static readonly string TaskBarName = "TaskBar";
        /// <summary>
        /// 功能栏区域
        /// </summary>
        public static readonly string FunctionBarName = "FunctionBar";

        /// <summary>
        /// 主Ribbon工具栏。
        /// </summary>
        public static readonly string MainRibbonName = "MainRibbon";

    }
}
