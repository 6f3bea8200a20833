using IxneDor.Helpers;

namespace GALVENO.Services.Storage
{
    /// <summary>
    /// Store takes the value as an object; it must be a T.
    /// </summary>
    public class ObjectStorage<T> : IObjectStorage<T>
    {
        public T Restore(string fileName)
        {
            return TypeSerializer<T>.FromXmlFile(fileName);
        }

        public void Store(string fileName, object value)
        {
            TypeSerializer<T>.ToXmlFile(fileName, (T)value);
        }
    }
}
