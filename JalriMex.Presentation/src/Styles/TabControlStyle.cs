using System.Xml;

namespace JalriMex.Presentation.Styles
{
    /// <summary>
    /// A tab control style; the theme keeps only its name.
    /// </summary>
    public struct TabControlStyle : IStyle
    {
        public string Name { get; set; }

        public StyleType StyleType
        {
            get { return StyleType.TabControl; }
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
