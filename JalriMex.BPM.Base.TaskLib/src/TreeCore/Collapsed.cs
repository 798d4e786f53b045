/*
 * Lets a Command be attached to a Tree and run when the tree raises Collapsed. Setting Command
 * fetches or creates the tree's behavior object, cached in a second attached property, and hands
 * it the new command.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
namespace JalriMex.BPM.Base.TaskLib.TreeCore
{
    public static class Collapsed
    {
        public static readonly DependencyProperty CollapsedBehaviorProperty =
            DependencyProperty.RegisterAttached("CollapsedBehavior", typeof(TreeCollapsedBehavior), typeof(Collapsed), null);

        public static readonly DependencyProperty CommandProperty =
           DependencyProperty.RegisterAttached("Command", typeof(ICommand),
           typeof(Collapsed), new PropertyMetadata(
                (s, e) =>
                {
                    // On anything other than a Tree the value is stored but nothing is wired, so
                    // the command never runs.
                    Tree tree = s as Tree;
                    if (tree != null)
                    {
                        TreeCollapsedBehavior behavior = GetCollapsedBehavior(tree);
                        behavior.Command = e.NewValue as ICommand;
                    }
                }
           ));
        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        private static TreeCollapsedBehavior GetCollapsedBehavior(Tree tree)
        {
            var behavior = tree.GetValue(CollapsedBehaviorProperty) as TreeCollapsedBehavior;
            // Created only on first use and cached, so setting Command again replaces the command
            // without adding a second Collapsed handler.
            if (behavior == null)
            {
                behavior = new TreeCollapsedBehavior(tree);
                tree.SetValue(CollapsedBehaviorProperty, behavior);
            }
            return behavior;
        }
    }
}
