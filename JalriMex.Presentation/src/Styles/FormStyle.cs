using System.Xml;

namespace JalriMex.Presentation.Styles
{
    /// <summary>
    /// A form style; the theme keeps only its name.
    /// </summary>
    public struct FormStyle : IStyle
    {
        public string Name { get; set; }

        public StyleType StyleType
        {
            get { return StyleType.Form; }
        }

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
