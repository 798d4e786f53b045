/*
 * Stores a tree view's background and text colours, plus the look of its selected node, as a value
 * type that StyleXml reads and writes as XML.
 */
using System.Drawing;
using System.Xml;

namespace JalriMex.Presentation.Styles
{
    /// <summary>
    /// The colours of a tree view and of its selected node.
    /// </summary>
    public struct TreeViewStyle : IStyle
    {
        public string Name { get; set; }

        public StyleType StyleType
        {
            get { return StyleType.TreeView; }
        }

        public Color BackgroundColor { get; set; }
        public Color TextColor { get; set; }
        /// <summary>
        /// Written as a child element only when its StyleColor is not all defaults. Otherwise it is
        /// omitted and stays default on load.
        /// </summary>
        public SelectionStyle SelectionStyle { get; set; }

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
