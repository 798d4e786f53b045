/*
 * Builds the paths of two folders under LocalAppDataFolder.Path, without creating them.
 */
using System.IO;
using JalriMex.Shared;

namespace JalriMex.Presentation.Common.Foundation
{
    /// <summary>
    /// 本地文件位置，都在 LocalAppDataFolder 下。
    /// </summary>
    public static class LocationInstance
    {
        /// <summary>
        /// 使用中的本地数据库文件目录。
        /// </summary>
        public static string PathUsedDB
        {
            // The path is rebuilt on every read, so a change to LocalAppDataFolder.Path shows up
            // at once.
            get { return Path.Combine(LocalAppDataFolder.Path, "UsedDB"); }
        }

        /// <summary>
        /// 客户设置目录。
        /// </summary>
        public static string PathCustomerSetting
        {
            get { return Path.Combine(LocalAppDataFolder.Path, "CustomerSetting"); }
        }
    }
}
