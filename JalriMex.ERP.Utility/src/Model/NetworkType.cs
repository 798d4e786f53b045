namespace JalriMex.ERP.Model.Enums
{
    /// <summary>
    /// 网络类型
    /// </summary>
    public enum NetworkType
    {
        Tcp
    }
}
