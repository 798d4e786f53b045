/*
 * Attached properties that let XAML bind a command and a parameter to item expansion in a Tree.
 * Setting either property on a Tree gets or creates one TreeExpandedBehavior, stores it in a
 * private attached property, and pushes the new value into it. On any other object the values are
 * stored, but no behavior is created, so they do nothing. The behavior then runs the command each
 * time the Tree reports an expanded item.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace JalriMex.BPM.Base.TaskLib.TreeCore
{
    /// <summary>
    /// 树形视图展开行为附加属性
    /// </summary>
    public static class Expanded
    {
        /// <summary>
        /// The change callback runs only when the value actually changes; e.NewValue is handed
        /// straight to the behavior.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(Expanded), new PropertyMetadata(
            (s, e) =>
            {
                Tree tree = s as Tree;
                if (tree != null)
                {
                    var behavior = GetOrCreateBehavior(tree);
                    behavior.Command = e.NewValue as ICommand;
                }
            }));

        /// <summary>
        /// Holds the single behavior per Tree, so Command and CommandParameter can be set in either
        /// order and share one instance that subscribes to Expanded once.
        /// </summary>
        private static readonly DependencyProperty ExpandedBehaviorProperty = DependencyProperty.RegisterAttached("ExpandedBehavior", typeof(TreeExpandedBehavior), typeof(Expanded), null);

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// The first call on a Tree creates and caches the behavior; later calls return the cached
        /// one.
        /// </summary>
        private static TreeExpandedBehavior GetOrCreateBehavior(Tree targetObject)
        {
            TreeExpandedBehavior behavior = targetObject.GetValue(ExpandedBehaviorProperty) as TreeExpandedBehavior;
            if (behavior == null)
            {
                behavior = new TreeExpandedBehavior(targetObject);
                targetObject.SetValue(ExpandedBehaviorProperty, behavior);
            }

            return behavior;
        }


        /// <summary>
        /// An array value is spread into separate command arguments by the behavior; any other
        /// non-null value becomes a single argument.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(Expanded), new PropertyMetadata(
            (s, e) =>
            {
                Tree tree = s as Tree;
                if (tree != null)
                {
                    var behavior = GetOrCreateBehavior(tree);
                    behavior.BandingParams = e.NewValue;
                }
            }));
        
        public static object GetCommandParameter(DependencyObject obj)
        {
            return obj.GetValue(CommandParameterProperty);
        }

        /// <summary>
        /// 设置绑定的命令参数
        /// </summary>
        /// <param name="value">绑定的命令参数可以是数组</param>
        public static void SetCommandParameter(DependencyObject obj, object value)
        {
            obj.SetValue(CommandParameterProperty, value);
        }

    }
}
