using System.Drawing;

namespace JalriMex.Presentation
{
    /// <summary>
    /// The border colour of a themed element.
    /// </summary>
    public struct BandColor
    {
        public Color OuterBorderColor { get; set; }

        public bool IsEmpty
        {
            get { return OuterBorderColor.IsEmpty; }
        }
    }
}
