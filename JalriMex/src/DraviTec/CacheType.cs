namespace JalriMex.DraviTec
{
    /// <summary>
    /// How long cached data is held: not at all, or for a set time.
    /// </summary>
    public enum CacheType
    {
        /// <summary>
        /// 无缓存
        /// </summary>
        None = 0,

        /// <summary>
        /// 时间为依托
        /// </summary>
        DependOnTime = 1
    }
}
