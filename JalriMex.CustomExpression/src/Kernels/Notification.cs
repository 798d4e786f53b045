/*
 * Base class for INotifyPropertyChanged that takes the property name from a lambda instead of a
 * string literal.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace JalriMex.CustomExpression.Kernels
{
    /// <summary>
    /// 属性变更通知基类
    /// </summary>
    public class Notification : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通知属性变更，如 RaisePropertyChanged(() => Title)
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                // For example, () => Title raises "Title". The lambda body must be a plain member
                // access; something like () => a + b fails this cast with InvalidCastException.
                handler(this, new PropertyChangedEventArgs(((MemberExpression)propertyExpression.Body).Member.Name));
            }
        }
    }
}
