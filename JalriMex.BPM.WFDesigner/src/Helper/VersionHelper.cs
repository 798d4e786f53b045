/*
 * Extension that raises the last component present in a System.Version by one.
 */
using System;

namespace JalriMex.BPM.WFDesigner.Helper
{
    /// <summary>
    /// 版本号帮助类
    /// </summary>
    public static class VersionHelper
    {
        /// <summary>
        /// 版本号加一：末位（修订号、生成号或次版本号，取给出的最后一位）加一，如 1.0.2 → 1.0.3，1.2 → 1.3
        /// </summary>
        public static Version IncreaseVersion(this Version version)
        {
            if (version.Revision >= 0)
            {
                return new Version(version.Major, version.Minor, version.Build, version.Revision + 1);
            }
            if (version.Build >= 0)
            {
                return new Version(version.Major, version.Minor, version.Build + 1);
            }
            // Major and Minor are always defined, so a two-part version such as 1.2 ends here and
            // becomes 1.3.
            return new Version(version.Major, version.Minor + 1);
        }
    }
}
