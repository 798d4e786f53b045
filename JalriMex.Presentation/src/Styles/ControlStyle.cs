/*
 * Stores a user control's background colours and its corner style as a value type. It reads and
 * writes itself as one XML element through StyleXml, which finds the settable properties by
 * reflection.
 */
using System.Xml;

namespace JalriMex.Presentation.Styles
{
    /// <summary>
    /// The background of a user control, and its corners.
    /// </summary>
    public struct ControlStyle : IStyle
    {
        public string Name { get; set; }

        public StyleType StyleType
        {
            get { return StyleType.Control; }
        }

        public StyleColor BackgroundStyleColor { get; set; }
        public CornerStyle CornerStyle { get; set; }

        /// <summary>
        /// The struct is boxed on its way into StyleXml.Load, so the parsed values go into that
        /// copy. Callers must keep the returned IStyle, because this instance stays as it was.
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
