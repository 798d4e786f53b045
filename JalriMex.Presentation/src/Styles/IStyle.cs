/*
 * A style exposes a settable name and the read-only kind of control it targets.
 */
namespace JalriMex.Presentation.Styles
{
    public enum StyleType
    {
        Button,
        GridView,
        Menu,
        TabControl,
        ToolStrip,
        TreeView,
        Control,
        Form,

    }

    public interface IStyle
    {
        string Name { get; set; }
        StyleType StyleType { get; }
    }
}
