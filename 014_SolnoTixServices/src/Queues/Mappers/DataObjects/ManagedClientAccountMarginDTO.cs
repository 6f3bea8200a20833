/*
 * Account margin data extended with a currency ISO code and a client account id.
 */
namespace SolnoTix.Services.Queues.Mappers.DataObjects
{
    public class ManagedClientAccountMarginDTO : AccountMarginDTO
    {
        public string CurrencyIsoCode { get; set; }

        public int ClientAccountId { get; set; }
    }
}
