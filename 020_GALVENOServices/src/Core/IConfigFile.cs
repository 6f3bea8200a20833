/*
 * Read-only lookup of configuration string values by key.
 */
namespace GALVENO.Services.Core
{
    public interface IConfigFile
    {
        string this[string key] { get; }
    }
}
