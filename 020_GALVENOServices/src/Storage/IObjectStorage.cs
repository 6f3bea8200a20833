namespace GALVENO.Services.Storage
{
    /// <summary>
    /// Stores an object to a file and restores it.
    /// </summary>
    public interface IObjectStorage<T>
    {
        T Restore(string fileName);

        void Store(string fileName, object value);
    }
}
