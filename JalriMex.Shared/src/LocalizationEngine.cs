/*
 * Holds one shared instance whose ChangeSRCultrue method walks a sequence of assemblies and,
 * through reflection, assigns a given CultureInfo to the static Culture property of the first type
 * named SR in each assembly. Assemblies with no such type, or whose type lacks a public static
 * Culture property, are passed over unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Threading;
using System.Reflection;

namespace JalriMex.Shared
{
    /// <summary>
    /// 浅页资源类更新引擎
    /// </summary>
    /// <example>System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(SysParaInfo.轮询语言设置);
    ///System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(SysParaInfo.轮询语言设置);
    ///LocalizationEngine.LocalizationEngineInstance.Initialize()；</example>
    public sealed class LocalizationEngine
    {
        /// <summary>
        /// 单点锁对象
        /// </summary>
        private static object syncObj = new object();

        /// <summary>
        /// 静态对象引用
        /// </summary>
        private static LocalizationEngine instance;

        #region 构造函数和实例获得

        /// <summary>
        /// 构造函数
        /// </summary>
        private LocalizationEngine()
        {
        }

        /// <summary>
        /// 单件模式单点对象
        /// </summary>
        public static LocalizationEngine LocalizationEngineInstance
        {
            get
            {
                // The instance is created on the first read; later reads return the stored object.
                if (instance == null)
                {
                    // 确保只有一个控制器创建成功
                    lock (syncObj)
                    {
                        instance = new LocalizationEngine();
                    }
                }
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// 改变浅页资源语言
        /// </summary>
        /// <param name="assemblys"></param>
        /// <param name="culture"></param>
        public void ChangeSRCultrue(IEnumerable<Assembly> assemblys, CultureInfo culture)
        {
            foreach (Assembly item in assemblys)
            {
                // Matches on the simple type name only, so the first type named SR in any
                // namespace of the assembly is chosen.
                Type srType = item.GetTypes().FirstOrDefault((type) => { return type.Name == "SR"; });

                try
                {
                    // The property check keeps InvokeMember from throwing for a type named SR that
                    // has no public static Culture; the culture is passed as the single setter
                    // argument.
                    if (srType != null && srType.GetProperty("Culture", BindingFlags.Public | BindingFlags.Static) != null)
                        srType.InvokeMember("Culture", BindingFlags.SetProperty | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public, null, null, new object[] { culture });
                }
                catch
                {
                    // Any failure while setting the property propagates to the caller and ends the
                    // loop, leaving later assemblies unchanged.
                    throw;
                }
            }
        }

    }
}
