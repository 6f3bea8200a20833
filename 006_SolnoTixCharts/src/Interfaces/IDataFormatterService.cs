/*
 * Stores one IDataFormatter and returns it on request.
 */
using SolnoTix.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    public interface IDataFormatterService
    {
        void SetFormatter( IDataFormatter formatter );
        IDataFormatter GetFormatter();
    }
}
