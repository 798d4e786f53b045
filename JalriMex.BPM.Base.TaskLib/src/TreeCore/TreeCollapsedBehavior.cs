using System.Windows;
using System.Windows.Controls;

using Microsoft.Practices.Prism.Commands;

namespace JalriMex.BPM.Base.TaskLib.TreeCore
{
    /// <summary>
    /// Adapts a tree's Collapsed event to Prism's command behavior, so a bound command runs on
    /// collapse.
    /// </summary>
    public class TreeCollapsedBehavior : CommandBehaviorBase<Tree>
    {
        public TreeCollapsedBehavior(Tree tree)
            : base(tree)
        {
            tree.Collapsed += new RoutedEventHandler(tree_Collapsed);
        }

        void tree_Collapsed(object sender, RoutedEventArgs e)
        {
            // The collapsed item's DataContext becomes the parameter, so the command receives the
            // collapsed item's data.
            CommandParameter = ((e.OriginalSource as FrameworkElement) ?? (FrameworkElement)sender).DataContext;
            ExecuteCommand();
        }
    }
}
