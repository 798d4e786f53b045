/*
 * Stores a menu's colours as a value type. The menu-item and selection states are nested
 * StyleColor and SelectionStyle values, which StyleXml turns into child elements, while the single
 * colours become attributes.
 */
using System.Drawing;
using System.Xml;

namespace JalriMex.Presentation.Styles
{
    /// <summary>
    /// The colours of a menu, its items, separators and border.
    /// </summary>
    public struct MenuStyle : IStyle
    {
        public string Name { get; set; }

        public StyleType StyleType
        {
            get { return StyleType.Menu; }
        }

        public SelectionStyle SelectionStyle { get; set; }
        public StyleColor MenuItemStyle { get; set; }
        public StyleColor DisabledMenuItemStyle { get; set; }
        public Color BackgroundColor { get; set; }
        public Color SeparatorColor { get; set; }
        public BandColor BandColor { get; set; }

        /// <summary>
        /// Only the returned IStyle holds what was read, because StyleXml works on a boxed copy of
        /// this struct.
        /// </summary>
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
