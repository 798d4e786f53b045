using System;

namespace JalriMex.Presentation
{
    /// <summary>
    /// The corners of a rectangle; Left and Right name both corners of a side.
    /// </summary>
    [Flags]
    public enum CornerParts
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8,
        Left = TopLeft | BottomLeft,
        Right = TopRight | BottomRight
    }
}
