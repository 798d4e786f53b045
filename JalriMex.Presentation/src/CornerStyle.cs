namespace JalriMex.Presentation
{
    /// <summary>
    /// Which corners of a rectangle are rounded, and how much.
    /// </summary>
    public struct CornerStyle
    {
        /// <summary>
        /// Square corners.
        /// </summary>
        public static readonly CornerStyle Empty = new CornerStyle();

        public int CornerRadius { get; set; }
        public CornerParts CornerParts { get; set; }
    }
}
