/*
 * Gives application folders as properties that create the folder if it is missing, so callers can
 * write into the returned path at once. CacheDir is the application base directory, and the Temp,
 * Dll and Update folders sit under it, each returned with a trailing backslash so that file names
 * can be appended.
 */
using System.IO;

namespace JalriMex.ERP.Utility
{
    public class DirUtil
    {
        /// <summary>
        /// 缓存目录
        /// </summary>
        public static string CacheDir
        {
            get
            {
                string sPath = System.AppDomain.CurrentDomain.BaseDirectory;
                // The check runs on every read, so a folder deleted while the application runs is
                // created again the next time it is asked for.
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
                return sPath;
            }
        }

        /// <summary>
        /// 临时目录
        /// </summary>
        public static string TempDir
        {
            get
            {
                string sPath = DirUtil.CacheDir + "Temp\\";
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
                return sPath;
            }
        }

        /// <summary>
        /// Dll目录
        /// </summary>
        public static string DllDir
        {
            get
            {
                string sPath = DirUtil.CacheDir + "Dll\\";
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
                return sPath;
            }
        }

        /// <summary>
        /// Update目录
        /// </summary>
        public static string UpdateDir
        {
            get
            {
                string sPath = DirUtil.CacheDir + "Update\\";
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
                return sPath;
            }
        }
    }
}
