using System.Drawing;

namespace JalriMex.Presentation
{
    /// <summary>
    /// The colour of the arrows drawn on sorted headers and drop-down items.
    /// </summary>
    public struct ArrowColor
    {
        public Color Color { get; set; }

        public bool IsEmpty
        {
            get { return Color.IsEmpty; }
        }
    }
}
