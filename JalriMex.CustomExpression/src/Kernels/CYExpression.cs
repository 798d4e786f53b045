/*
 * Helpers for route expressions. One checks the characters of hand-typed expression text.
 * GetExpressionValue evaluates expressions with RPN, reading #name# fields from form items by
 * display name, and returns the route of the first expression that yields true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JalriMex.FormObject;

namespace JalriMex.CustomExpression.Kernels
{
    /// <summary>
    /// 路由表达式
    /// </summary>
    public static class CYExpression
    {
        /// <summary>
        /// 是否只含数字、汉字和英文字母（表达式编辑框中手工输入的内容）
        /// </summary>
        public static bool IsOnlyNumberChineseEnglishLetter(string text)
        {
            return Regex.IsMatch(text, "^[0-9a-zA-Z\u4e00-\u9fa5]+$");
        }

        /// <summary>
        /// 得到路由值：按顺序以表单值代入各表达式（#显示名#），返回第一个成立的表达式的路由值；都不成立时返回null
        /// </summary>
        /// <param name="expressions">表达式与路由值</param>
        /// <param name="formItems">表单项</param>
        /// <returns></returns>
        public static string GetExpressionValue(this Dictionary<string, string> expressions, IEnumerable<FormTemplateItem> formItems)
        {
            foreach (KeyValuePair<string, string> expression in expressions)
            {
                // Expressions are tried in the dictionary's enumeration order. An unknown display
                // name resolves to null, and errors thrown by Calculate propagate to the caller.
                object result = RPN.Instance.Calculate(expression.Key, name => formItems.Where(f => f.DisplayName == name).Select(f => f.DataValue).FirstOrDefault());
                // A non-bool result, such as the decimal from an arithmetic expression, counts as
                // not matching.
                if (result is bool && (bool)result)
                {
                    return expression.Value;
                }
            }
            return null;
        }
    }
}
