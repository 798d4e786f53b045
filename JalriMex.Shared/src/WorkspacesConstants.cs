namespace JalriMex.Shared {
    /// <summary>
    /// workspace常量
    /// </summary>
    public class WorkspacesConstants
    {
        /// <summary>
        /// 通用Shell工作空间
        /// </summary>
        public static readonly string SHELL_WORKSPACE = "mainWorkspace";
    }
}
