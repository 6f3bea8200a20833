/*
 * Persists, removes and lists alerts: saves and deletes are asynchronous, while lookups and the
 * limit check are synchronous.
 */
using System.Threading.Tasks;

namespace SolnoTix.TerminalModule.Business.Alerts
{
    public interface IAlertService
    {
        Task Save(Alert info);
        Task Delete(Alert info);
        Alert[] ListAll();
        Alert GetById(int id);
        Task DeleteAll();
        bool CheckAlertLimitReached();
    }
}
