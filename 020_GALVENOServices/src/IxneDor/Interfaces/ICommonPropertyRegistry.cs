/*
 * Gets properties as type T, and saves or loads all of them.
 */
namespace IxneDor.Interfaces
{
    public interface ICommonPropertyRegistry
    {
        T GetProperies<T>();
        void SaveAll();
        void LoadAll();
    }
}
