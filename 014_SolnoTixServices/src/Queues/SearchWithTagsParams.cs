/*
 * Search options whose defaults are no practical result cap (int.MaxValue), options, spread and
 * Cfd products checked, and mobile short names off; Query and TagId start unset.
 */
namespace SolnoTix.Services.Queues
{
    public class SearchWithTagsParams
    {
        public string Query { get; set; }
        public int TagId { get; set; }
        public bool UseMobileShortName { get; set; }
        public bool CheckOptions { get; set; }
        public bool CheckSpreadProducts { get; set; }
        public bool CheckCfdProducts { get; set; }
        public int MaxResults { get; set; }

        public SearchWithTagsParams()
        {
            MaxResults = int.MaxValue;
            CheckCfdProducts = true;
            CheckOptions = true;
            CheckSpreadProducts = true;
        }
    }
}
