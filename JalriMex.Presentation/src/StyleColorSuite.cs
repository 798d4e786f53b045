namespace JalriMex.Presentation
{
    /// <summary>
    /// The colours of a button-like element in each of its states.
    /// </summary>
    public struct StyleColorSuite
    {
        public StyleColor NormalColor { get; set; }
        public StyleColor HoveringColor { get; set; }
        public StyleColor PressedColor { get; set; }
        public StyleColor CheckedColor { get; set; }
        public StyleColor HoveringCheckedColor { get; set; }
        public StyleColor PressedCheckedColor { get; set; }
        public StyleColor DisabledColor { get; set; }
        public StyleColor DisabledCheckedColor { get; set; }
    }
}
