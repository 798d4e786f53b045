/*
 * Thin wrappers over the WPF MessageBox that fix the caption and icon for each kind of message.
 * Info and error show only an OK button and return nothing. Confirmation offers Yes and No and
 * returns the button pressed.
 */
using System.Windows;

namespace JalriMex.Utility
{
    /// <summary>
    /// 消息框帮助类
    /// </summary>
    public static class MessageBoxHelper
    {
        /// <summary>
        /// 提示信息
        /// </summary>
        public static void ShowInfoMessage(string message)
        {
            MessageBox.Show(message, "提示", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public static void ShowErrorMessage(string message)
        {
            MessageBox.Show(message, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// 确认信息（是/否）
        /// </summary>
        public static MessageBoxResult ShowConfirmMessage(string message)
        {
            // The result is MessageBoxResult.Yes or No; closing the box from the title bar also
            // maps to No for a YesNo box.
            return MessageBox.Show(message, "确认", MessageBoxButton.YesNo, MessageBoxImage.Question);
        }
    }
}
