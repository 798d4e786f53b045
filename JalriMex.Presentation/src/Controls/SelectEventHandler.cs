/*
 * Callback for a selection, given the NodeButton sender and its arguments.
 */
namespace JalriMex.Presentation.Controls
{
    public delegate void SelectHandler(NodeButton sender, SelectEventArgs args);

}
