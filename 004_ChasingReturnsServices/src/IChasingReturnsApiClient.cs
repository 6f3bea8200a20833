/*
 * Contract for fetching client info and creating a session token by account id, each returning a
 * task of the matching response DTO.
 */
using ChasingReturns.Services.DataObjects;
using System.Threading.Tasks;

namespace ChasingReturns.Services
{
    public interface IChasingReturnsApiClient
    {
        Task<ChasingReturnsClientInfoResponseDTO> GetClientInfoAsync(int clientAccountId);
        Task<ChasingReturnsTokenResponseDTO> GetTokenAsync(int clientAccountId, string token);
    }
}
