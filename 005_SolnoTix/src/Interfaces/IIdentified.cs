namespace SolnoTix.Interfaces
{
    /// <summary>
    /// An item that lists and caches find by its id.
    /// </summary>
    public interface IIdentified
    {
        object Id { get; }
    }
}
