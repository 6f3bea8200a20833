/*
 * Manages trading accounts and advisor profiles. It holds a master account and managed accounts
 * set from a DTO, looks accounts up by id, decides whether trading is allowed per product type,
 * and loads, saves and deletes profiles asynchronously. It also has Start and Stop.
 */
using SolnoTix.Enums;
using SolnoTix.Services.DataObjects.Responses;
using System.Threading.Tasks;

namespace SolnoTix.Services.TradingAdvisor
{
    public interface ITradingAdvisorService
    {
        TradingAccount[] GetManagedAccounts();
        TradingAccount MasterTradingAccount { get; }
        void SetManagedAccounts(GetManagedClientsResponseDTO dto);
        TradingAccount GetManagedAccount(int id);

        void Start();

        void Stop();
        string[] GetProductTypes();
        bool CanTrade(ProductType? accountType);

        Task DeleteProfile(int id);
        Task SaveProfile(Profile profile);
        Task LoadProfiles();

        Profile[] GetProfiles();
    }
}
