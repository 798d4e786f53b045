/*
 * Lets a PasswordBox's password be bound through an attached string property, because the box's
 * own Password is not a dependency property. Setting the string writes it into the box. Setting
 * the boolean property to true hooks PasswordChanged, so that typing writes the new password back
 * into the string and reaches any binding on it.
 */
namespace JalriMex.BPM.WFDesigner.Helpers
{
    using System;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;

    public static class PasswordBehavior
    {
        /// <summary>
        /// 密码改变属性
        /// </summary>
        public static readonly DependencyProperty PassowrdTextProperty
            = DependencyProperty.RegisterAttached("PassowrdText", typeof(string), typeof(PasswordBehavior), new UIPropertyMetadata((s, e) =>
            {
                var pb = s as PasswordBox;
                if (pb != null)
                {
                    // A null value empties the box rather than failing on ToString.
                    pb.Password = (e.NewValue == null) ? string.Empty : e.NewValue.ToString();
                }
            }));

        /// <summary>
        /// 获取绑定属性是密码的文本
        /// </summary>
        public static string GetPassowrdText(DependencyObject obj)
        {
            return (string)obj.GetValue(PassowrdTextProperty);
        }

        /// <summary>  
        /// 设置绑定属性是密码的文本  
        /// </summary>  
        public static void SetPassowrdText(DependencyObject obj, string value)
        {
            obj.SetValue(PassowrdTextProperty, value);
        }

        /// <summary>  
        /// 密码是否绑定 
        /// </summary>  
        public static readonly DependencyProperty IsBandingPasswordProperty = DependencyProperty.RegisterAttached("IsBandingPassword", typeof(bool), typeof(PasswordBehavior),
          new UIPropertyMetadata((s, e) =>
          {
              var pb = s as PasswordBox;
              if (pb != null)
              {
                  // The handler is detached first, so setting the flag to true never adds it
                  // twice, and setting it to false leaves it detached.
                  pb.PasswordChanged -= PasswordChangedEvent;

                  if (e.NewValue is bool && (bool)e.NewValue)
                  {
                      pb.PasswordChanged += PasswordChangedEvent;
                  }
              }
          }));

        /// <summary>  
        /// 获取是否密码绑定  
        /// </summary>  
        public static bool GetIsBandingPassword(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsBandingPasswordProperty);
        }

        /// <summary>  
        /// 设置是否密码绑定  
        /// </summary>  
        public static void SetIsBandingPassword(DependencyObject obj, bool value)
        {
            obj.SetValue(IsBandingPasswordProperty, value);
        }

        /// <summary>  
        /// 密码改变时的绑定事件  
        /// </summary>  
        private static void PasswordChangedEvent(object s, RoutedEventArgs e)
        {
            var pb = s as PasswordBox;

            // This check ends a loop: writing the attached property runs its callback, which sets
            // Password, which raises PasswordChanged again. On that second pass both values match
            // and nothing more happens.
            if (!string.Equals(PasswordBehavior.GetPassowrdText(pb), pb.Password))
            {
                PasswordBehavior.SetPassowrdText(pb, pb.Password);

                // Both arguments to the non-public Select method are the length plus one, so for a
                // three-character password the call is Select(4, 4).
                int position = pb.Password.Length + 1;
                MethodInfo mi = pb.GetType().GetMethod("Select", BindingFlags.Instance | BindingFlags.NonPublic);
                mi.Invoke(pb, new object[] { position, position });
            }
        }
    }
}
