using System.Drawing;

namespace JalriMex.Presentation
{
    /// <summary>
    /// The colours of a themed element in one state: its fill, its text, its border and its arrows.
    /// </summary>
    public struct StyleColor
    {
        public Color BackgroundColor { get; set; }
        public Color TextColor { get; set; }
        public BandColor BandColor { get; set; }
        public ArrowColor ArrowColor { get; set; }

        public bool IsEmpty
        {
            get { return BackgroundColor.IsEmpty && TextColor.IsEmpty && BandColor.IsEmpty && ArrowColor.IsEmpty; }
        }
    }
}
