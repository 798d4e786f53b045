/*
 * Holds process-wide settings as static members: paths under the application base directory,
 * display defaults, screen size, the logged-in account, digit counts and a dictionary of
 * price-adjustment types. Static initializers run once, when Global is first used. ExcelConfig and
 * AuxiliaryToolUpdate read DirUtil properties, so that first use also creates the Temp and Update
 * folders. The public fields and settable properties can be changed, and every caller shares them.
 */
using JalriMex.ERP.Model;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalriMex.ERP.Utility
{
    public class Global
    {
        /// <summary>
        /// 系统终端基目录
        /// </summary>
        public static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// 全局默认字体
        /// </summary>
        public static readonly string DefaultFontName = "微软雅黑";
        /// <summary>
        /// 全局默认字号
        /// </summary>
        public static readonly float DefaultFontSize = 12f;
        /// <summary>
        /// 全局默认前景色
        /// </summary>
        public static readonly System.Drawing.Color DefaultForeColor = System.Drawing.ColorTranslator.FromHtml("#333");
        public static readonly string Lszd_type = "yunpos_webclient";
        // 屏幕高度
        public static int sh = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
        // 屏幕宽度
        public static int sw = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
        /// <summary>
        /// 登录账户信息
        /// </summary>
        public static LoginAccount LoginInfo { get; set; }
        /// <summary>
        /// excel缓存
        /// </summary>
        public static string ExcelConfig = DirUtil.TempDir + "excel.json";

        /// <summary>
        /// These four counts are 0 until assigned.
        /// </summary>
        public static int je_digit { get; set; }
        public static int sl_digit { get; set; }
        public static int dj_digit { get; set; }
        public static int zk_digit { get; set; }

        public static string AuxiliaryToolUpdate = DirUtil.UpdateDir + "AuxiliaryToolUpdate.exe";

        public static string SignKey = "YOUR_SIGN_KEY";

        public static string SSOUrl = "http://sso.example";

        /// <summary>
        /// BaseDirectory is declared earlier in the class, so static initializers, which run in
        /// textual order, have already set it here.
        /// </summary>
        public static string LabelTool = BaseDirectory + "JalriMex.LabelTool.LBL.exe";

        public static string LabelBuild = BaseDirectory + "JalriMex.LabelBuild.dll";

        /// <summary>
        /// 调价类型字典
        /// </summary>
        public static Dictionary<string, object> Tj_type = new Dictionary<string, object>() {
            {"all", "调全部价格" },
            {"ls", "调零售价" },
            {"jh", "调进价" },
            {"ps", "调配送价" },
            {"pf", "调批发价" }
        };
    }
}
