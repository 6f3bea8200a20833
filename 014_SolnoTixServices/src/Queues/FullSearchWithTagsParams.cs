/*
 * Search options that add switches for matching by market code, matching by market name and
 * checking binary product type, all on by default.
 */
namespace SolnoTix.Services.Queues
{
    public class FullSearchWithTagsParams : SearchWithTagsParams
    {
        public bool SearchByMarketCode { get; set; }
        public bool SearchByMarketName { get; set; }
        public bool CheckBinaryProductType { get; set; }

        public FullSearchWithTagsParams()
        {
            SearchByMarketCode = true;
            SearchByMarketName = true;
            CheckBinaryProductType = true;
        }
    }
}
