/*
 * Helpers for a desktop client. Path helpers build folders and file names under locations from
 * LocationInstance, creating any missing directory first under one shared lock. LoadingRender
 * greys out a control with a painted loading overlay and, on Dispose, restores the control's prior
 * Enabled state and repaints it. EncryptUtils stores a SHA-1 digest with its salt in one Base64
 * string, and verifies by re-hashing with the salt read back from that string. LocalAppDataFolder
 * builds a per-user local folder path.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using JalriMex.Presentation.Common.Foundation;

namespace JalriMex.Shared {
    public delegate void CryptoProgressCallBack(int min, int max, int value);

    /// <summary>
    /// The fonts of RTF text
    /// </summary>
    public enum RTFFont: int {
        /// <summary>
        /// Members take implicit values from 0 upward in declaration order, so inserting or
        /// reordering members changes their numbers.
        /// </summary>
        Arial,
        ArialBlack,
        BookmanOldStyle,
        Broadway,
        CenturyGothic,
        Consolas,
        CordiaNew,
        CourierNew,
        FontTimesNewRoman,
        Garamond,
        Georgia,
        Impact,
        LucidaConsole,        
        Symbol,
        WingDings,
        MSSansSerif,
        Tahoma
    }

    public static class LocationUtils {
        private const string NameConnector = "_";
        private const string DefaultSearchEngineName = "Unknown";

        private const string DBFilePrefix = "CYFA_";

        /// <summary>
        /// Shared by every caller of EnsureDirectory, so the exists check and the create run as one
        /// step.
        /// </summary>
        private static readonly object syncLock = new object();

        public static void EnsureDirectory(string path) {
            lock (syncLock) {
                if (!System.IO.Directory.Exists(path)) {
                    System.IO.Directory.CreateDirectory(path);
                }
            }
        }

        public static string[] GetUsedDBFullNames() {
            return GetFiles(LocationInstance.PathUsedDB, "*.s3db");
        }


        /// <summary>
        /// The directory is created first because Directory.GetFiles throws for a missing path; a
        /// new folder simply yields an empty array.
        /// </summary>
        public static string[] GetFiles(string path, string fileType) {
            EnsureDirectory(path);
            return System.IO.Directory.GetFiles(path, fileType);
        }

        public static string GetUniqueUsedDBFullName(string dbName) {

            return GetUniqueFullName(LocationInstance.PathUsedDB, dbName);
        }

        /// <summary>
        /// Appends a counter before the extension until no file has that name. If "data.s3db" and
        /// "data_1.s3db" exist, this returns "data_2.s3db"; if "data.s3db" is free, it is returned
        /// unchanged.
        /// </summary>
        public static string GetUniqueFullName(string location, string name) {
            string extension = Path.GetExtension(name);
            string filename = Path.GetFileNameWithoutExtension(name);

            string fullname = Path.Combine(location, name);

            int i = 1;
            while (File.Exists(fullname)) {
                fullname = Path.Combine(location, filename + NameConnector + i++ + extension);
            }
            return fullname;
        }

        /// <summary>
        /// Get DB information
        /// </summary>
        public static string GetDBFileName(string accountID) {
            // For account ID "42" this gives "CYFA_42.s3db".
            return DBFilePrefix + accountID + ".s3db";
        }

        public static string GetGenaralUserFolder(string folderName) {
            string path;
            // A null or empty folder name resolves to the customer setting root itself.
            if (!string.IsNullOrEmpty(folderName)) {
                path = Path.Combine(LocationInstance.PathCustomerSetting, folderName);
            }
            else {
                path = LocationInstance.PathCustomerSetting;
            }

            EnsureDirectory(path);
            return path;
        }
    }

    /// <summary>
    /// Change the control with rendering Loading tip
    /// </summary>
    public class LoadingRender : IDisposable {
        private Control loadingCtl;
        /// <summary>
        /// The control's Enabled value from before construction, put back on Dispose.
        /// </summary>
        private bool enabled;

        /// <summary>
        /// The control must be non-null; it is disabled and the overlay painted at once.
        /// </summary>
        public LoadingRender(Control ctl) {
            loadingCtl = ctl;
            enabled = ctl.Enabled;
            ctl.Enabled = false;
            RanderCtl(true);
        }

        /// <summary>
        /// Disposing(false) does nothing, so the control is restored only by an explicit Dispose.
        /// </summary>
        ~LoadingRender() {
            Disposing(false);
        }

        private void RanderCtl(bool isLoading) {
            if (isLoading) {
                // Insets one pixel on each side: a 100x30 control gets the rectangle (1, 1, 98,
                // 28).
                Rectangle rect = new Rectangle(1, 1, loadingCtl.Width - 2, loadingCtl.Height - 2);
                // Drawing through CreateGraphics bypasses the Paint handler, so any later repaint
                // removes the overlay.
                Graphics g = loadingCtl.CreateGraphics();
                // Alpha 200 of 255 gives a translucent white wash over the control's content.
                JalriMex.Presentation.GraphicsUtils.FillBackground(g, rect, Color.FromArgb(200, Color.White));

                JalriMex.Presentation.GraphicsUtils.DrawString(g, SR.LoadingMessage, loadingCtl.Font, loadingCtl.ForeColor, rect, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }
            else {
                // Refresh forces a full repaint, which wipes the overlay drawn earlier.
                loadingCtl.Refresh();
            }
        }

        #region IDisposable 成员

        public void Dispose() {
            Disposing(true);
            GC.SuppressFinalize(this);
        }

        private void Disposing(bool isDisposing) {
            if (isDisposing) {
                // Restores state only for a control that has not been disposed.
                if (!loadingCtl.IsDisposed) {
                    loadingCtl.Enabled = enabled;
                    RanderCtl(false);
                }
            }
        }
        #endregion
    }

    public class EncryptUtils {
        public static string GetHash(string plainText) {
            return GetHash(plainText, null);
        }

        /// <summary>
        /// Output is Base64 of the 20-byte SHA-1 digest of the UTF-8 text followed by the salt
        /// bytes. A 5-byte salt yields 25 bytes, encoded as 36 characters.
        /// </summary>
        public static string GetHash(string plainText, byte[] salt) {
            if (salt == null) {
                // 随机生成 salt  
                var random = new Random();
                // The upper bound is exclusive, so the salt is 4 to 7 bytes long.
                var size = random.Next(4, 8);
                salt = new byte[size];
                var rngCsp = new System.Security.Cryptography.RNGCryptoServiceProvider();
                rngCsp.GetNonZeroBytes(salt);
            }

            byte[] plainTextAsBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            var sha1 = new System.Security.Cryptography.SHA1Managed();

            // 保存 hash 的字节  
            byte[] hashed = sha1.ComputeHash(plainTextAsBytes);
            byte[] plainTextWithSaltBytes = new byte[salt.Length + hashed.Length];
            for (int i = 0; i < hashed.Length; i++) {
                plainTextWithSaltBytes[i] = hashed[i];
            }
            for (int i = 0; i < salt.Length; i++) {
                plainTextWithSaltBytes[hashed.Length + i] = salt[i];
            }

            // 把 hash 的字节转换为字符串，并返回  
            return Convert.ToBase64String(plainTextWithSaltBytes);
        }

        /// <summary>
        /// Splits the decoded bytes into the first 20 and the rest, treats the rest as salt, and
        /// compares the re-hashed string with the input. Exactly 20 bytes gives an empty non-null
        /// salt, so GetHash adds no salt instead of a random one.
        /// </summary>
        public static bool VerifyPlainTextWithHash(string plainText, string hashedText) {
            // 把 hash 转换为字节  
            byte[] base64HashBytes;
            try {
                base64HashBytes = Convert.FromBase64String(hashedText);
            }
            catch (FormatException) {
                // Text that is not valid Base64 counts as a mismatch rather than an error.
                return false;
            }

            //hash 的长度  
            int SHA1_BYTE_LENGTH = 20;
            // Fewer than 20 bytes cannot hold a SHA-1 digest.
            if (base64HashBytes.Length < SHA1_BYTE_LENGTH) {
                return false;
            }

            // 原始 hash  
            byte[] originalHash = new byte[SHA1_BYTE_LENGTH];
            for (int i = 0; i < SHA1_BYTE_LENGTH; i++) {
                originalHash[i] = base64HashBytes[i];
            }

            // 从 hash 中提取原始的 salt  
            byte[] salt = new byte[base64HashBytes.Length - SHA1_BYTE_LENGTH];
            for (int i = 0; i < (base64HashBytes.Length - SHA1_BYTE_LENGTH); i++) {
                salt[i] = base64HashBytes[SHA1_BYTE_LENGTH + i];
            }

            // 利用原来的 salt 对明文进行哈希并检查有没有变化  
            return hashedText == GetHash(plainText, salt);
        }
    }

    /// <summary>
    /// the directory of AppData\Local\SYBPM
    /// </summary>
    public struct LocalAppDataFolder {
        /// <summary>
        /// Recomputed on each read, and ends with a directory separator, so file names can be
        /// appended directly.
        /// </summary>
        public static string Path {
            get {
                StringBuilder builder = new StringBuilder(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                builder.Append(System.IO.Path.DirectorySeparatorChar).Append("SYBPM").Append(System.IO.Path.DirectorySeparatorChar);
                return builder.ToString();
            }
        }
    }
}
