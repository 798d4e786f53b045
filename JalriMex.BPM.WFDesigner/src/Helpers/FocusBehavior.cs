/*
 * An attached boolean property that gives keyboard focus to the UIElement it is set on each time
 * its value changes to true. Setting it to false does nothing, so focusing again needs a change
 * from false back to true.
 */
namespace JalriMex.BPM.WFDesigner.Helpers
{
    using System.Windows;

    public static class FocusBehavior
    {
        public static readonly DependencyProperty IsFocusProperty = DependencyProperty.RegisterAttached("IsFocus", typeof(bool), typeof(FocusBehavior),
            new UIPropertyMetadata((s, e) =>
        {
            var ui = s as UIElement;
            if (ui != null && e.NewValue is bool && (bool)e.NewValue)
            {
                ui.Focus();
            }
        }));

        public static bool GetIsFocus(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFocusProperty);
        }

        public static void SetIsFocus(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFocusProperty, value);
        }
    }
}
