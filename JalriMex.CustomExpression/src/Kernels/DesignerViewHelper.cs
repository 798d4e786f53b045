/*
 * Helpers for the workflow designer's WPF visuals. One recursively walks the visual tree and can
 * overwrite the breadcrumb label text. The other is an IValidationErrorService that copies
 * designer validation messages into an ItemCollection.
 */
using System.Collections.Generic;
using System.Activities.Presentation.Validation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JalriMex.CustomExpression.Kernels
{
    /// <summary>
    /// 设计器视图帮助类
    /// </summary>
    public static class DesignerViewHelper
    {
        /// <summary>
        /// 遍历可视化树；给出text时，把设计器导航栏（BreadCrumbElementText）的显示改为text
        /// </summary>
        public static void GetVisualTree(DependencyObject parent, string text = null)
        {
            // The walk is depth-first and visits every descendant. The child count is read once
            // per level.
            for (int i = 0, l = VisualTreeHelper.GetChildrenCount(parent); i < l; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var txt = child as TextBlock;
                // The name is matched case-insensitively through ToLower. With text null the walk
                // only visits and changes nothing.
                if (text != null && txt != null && txt.Name.ToLower() == "breadcrumbelementtext")
                {
                    txt.Text = text;
                }
                GetVisualTree(child, text);
            }
        }

        /// <summary>
        /// 设计器验证错误服务：把错误信息列入给定的列表
        /// </summary>
        public class ValidationErrorService : IValidationErrorService
        {
            private readonly ItemCollection errors;

            public ValidationErrorService(ItemCollection errors)
            {
                this.errors = errors;
            }

            public void ShowValidationErrors(IList<ValidationErrorInfo> errors)
            {
                // Each call replaces the whole list, so an empty error list clears what was shown.
                this.errors.Clear();
                foreach (var error in errors)
                {
                    this.errors.Add(error.Message);
                }
            }
        }
    }
}
