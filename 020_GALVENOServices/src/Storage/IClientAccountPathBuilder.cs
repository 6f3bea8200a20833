namespace GALVENO.Services.Storage
{
    /// <summary>
    /// Folders kept apart for each client account of the user.
    /// </summary>
    public interface IClientAccountPathBuilder : IPathBuilder
    {
    }
}
