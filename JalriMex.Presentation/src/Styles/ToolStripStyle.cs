/*
 * Stores a tool strip's look by nesting whole MenuStyle and ButtonStyle values next to its own
 * colours, so one element covers the strip, its buttons and its drop-downs.
 */
using System.Drawing;
using System.Xml;

namespace JalriMex.Presentation.Styles
{
    /// <summary>
    /// The look of a tool strip: its background, separators, buttons and drop-down menus.
    /// </summary>
    public struct ToolStripStyle : IStyle
    {
        public string Name { get; set; }

        public StyleType StyleType
        {
            get { return StyleType.ToolStrip; }
        }

        /// <summary>
        /// StyleXml recurses into nested structs, so this becomes a child element with its own
        /// child elements, such as SelectionStyle inside MenuStyle.
        /// </summary>
        public MenuStyle MenuStyle { get; set; }
        public ButtonStyle ButtonStyle { get; set; }
        public StyleColor BackgroundStyleColor { get; set; }
        public Color SeparatorColor { get; set; }

        public IStyle LoadFromXml(XmlReader reader)
        {
            return StyleXml.Load(this, reader);
        }

        public void WriteToXml(XmlWriter writer)
        {
            StyleXml.Write(this, writer);
        }
    }
}
