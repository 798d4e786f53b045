namespace JalriMex.Presentation
{
    /// <summary>
    /// The look of selected rows, nodes and menu items.
    /// </summary>
    public struct SelectionStyle
    {
        public StyleColor StyleColor { get; set; }

        public bool IsEmpty
        {
            get { return StyleColor.IsEmpty; }
        }
    }
}
