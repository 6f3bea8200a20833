/*
 * Declares reading the current account margin DTO and adding a new one.
 */
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.Services.Portfolio
{
    public interface IAccountMarginService
    {
        ClientAccountMarginDTO GetAccountMargin();
        void AddAccountMargin(ClientAccountMarginDTO dto);
    }
}
