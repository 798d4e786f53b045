/*
 * Attached Command and CommandParameter properties run a command when a Selector or TreeView
 * changes its own selection; setting Command hooks the routed events, and SelectionChanged reads
 * both properties each time an event arrives.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace JalriMex.BPM.Base.TaskLib.Core
{
    /// <summary>
    /// 选择改变命令附加属性：下拉框、列表的选中项或树的选中节点改变时执行命令
    /// </summary>
    public static class Selection
    {
        /// <summary>
        /// Handlers are added only when the old value is null, so replacing one command with
        /// another adds no second handler; setting it back to null leaves the handlers attached,
        /// and SelectionChanged then skips the null command. Targets that are not a UIElement are
        /// ignored.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(Selection), new PropertyMetadata(
            (s, e) =>
            {
                UIElement element = s as UIElement;
                if (element != null && e.OldValue == null)
                {
                    element.AddHandler(Selector.SelectionChangedEvent, new RoutedEventHandler(SelectionChanged));
                    // Registering both events lets the same property serve lists and combo boxes
                    // through Selector and trees through TreeView.
                    element.AddHandler(TreeView.SelectedItemChangedEvent, new RoutedEventHandler(SelectionChanged));
                }
            }));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(Selection), null);

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        public static object GetCommandParameter(DependencyObject obj)
        {
            return obj.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(DependencyObject obj, object value)
        {
            obj.SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// 只处理元素自身的选择改变（不处理其中子元素冒泡上来的）
        /// </summary>
        private static void SelectionChanged(object sender, RoutedEventArgs e)
        {
            DependencyObject element = (DependencyObject)sender;
            ICommand command = GetCommand(element);
            object parameter = GetCommandParameter(element);
            // Checking OriginalSource drops selection events bubbling up from nested selectors,
            // such as a ComboBox inside a ListBox item; CanExecute gates Execute with the same
            // parameter.
            if (e.OriginalSource == sender && command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }
    }
}
