/*
 * Stores a grid view's colours as a value type. When StyleXml writes it, the plain colours become
 * XML attributes. SelectionStyle, ColumnStyle and other properties that are not simple types
 * become child elements named after the property. Any property still at its default value is left
 * out.
 */
using System.Drawing;
using System.Xml;

namespace JalriMex.Presentation.Styles
{
    /// <summary>
    /// The colours of a grid view, its rows and selection, and its column headers, which are drawn
    /// as buttons.
    /// </summary>
    public struct GridViewStyle : IStyle
    {
        public string Name { get; set; }

        /// <summary>
        /// This property has no setter, so StyleXml neither writes nor reads it. Write uses its
        /// value as the element name instead.
        /// </summary>
        public StyleType StyleType
        {
            get { return StyleType.GridView; }
        }

        public BandColor BandColor { get; set; }
        public Color BackgroundColor { get; set; }
        public Color TextColor { get; set; }
        public Color DisabledBackgroundColor { get; set; }
        public Color DisabledTextColor { get; set; }
        public Color RowColor { get; set; }
        public Color AlternationRowColor { get; set; }
        public Color DisabledRowColor { get; set; }
        public Color DisabledAlternationRowColor { get; set; }
        public SelectionStyle SelectionStyle { get; set; }
        /// <summary>
        /// On reading, the current ColumnStyle is boxed, filled from the child element and set
        /// back. A ColumnStyle equal to default(ButtonStyle) is never written at all.
        /// </summary>
        public ButtonStyle ColumnStyle { get; set; }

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
