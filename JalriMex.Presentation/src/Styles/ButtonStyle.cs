using System.Xml;

namespace JalriMex.Presentation.Styles
{
    /// <summary>
    /// The look of a button in each state, and its corners.
    /// </summary>
    public struct ButtonStyle : IStyle
    {
        public string Name { get; set; }

        public StyleType StyleType
        {
            get { return StyleType.Button; }
        }

        public StyleColorSuite ColorSuite { get; set; }
        public CornerStyle CornerStyle { get; set; }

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
