namespace JalriMex.Presentation
{
    /// <summary>
    /// Marks a service that <see cref="PresentationServiceContainer"/> can hold.
    /// </summary>
    public interface IPresentationService
    {
    }
}
