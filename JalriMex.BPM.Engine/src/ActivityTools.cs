/*
 * Loads a workflow definition from a XAML string and returns it as a DynamicActivity.
 */
using System;
using System.Activities;
using System.Activities.XamlIntegration;
using System.IO;

namespace JalriMex.BPM.Engine
{
    /// <summary>
    /// 流程定义工具
    /// </summary>
    public static class ActivityTools
    {
        /// <summary>
        /// 由流程模板的XAML字符串（WFLoadXaml）得到动态活动
        /// </summary>
        /// <param name="xamlString">XAML字符串</param>
        /// <returns></returns>
        public static DynamicActivity GetDynamicActivityFromXaml(string xamlString)
        {
            using (StringReader reader = new StringReader(xamlString))
            {
                // The "as" cast yields null when the loaded root is another Activity type, so
                // callers must check the result. Malformed XAML throws instead.
                return ActivityXamlServices.Load(reader) as DynamicActivity;
            }
        }
    }
}
