/*
 * Multi-value converter that turns a MultiBinding's values into one object array for a command
 * parameter; it converts one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JalriMex.BPM.Base.TaskLib.Core
{
    /// <summary>
    /// 把多个绑定值组成 object[]（作为需要多个参数的命令的参数）
    /// </summary>
    public class ObjectArrayConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Clone makes a new shallow array, so the caller gets its own array while the elements
            // stay the same objects.
            return values.Clone();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
