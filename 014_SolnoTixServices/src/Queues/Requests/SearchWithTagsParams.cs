using System;
using IxneDor.Logging;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects.Requests.Search;
using SolnoTix.Services.Queues.RequestEventArgs;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;
using LightInject;

namespace SolnoTix.Services.Queues.Requests
{
    /// <summary>
    /// Represents custom wrapper for SearchWithTagsParamsDTO
    /// </summary>
    public class SearchWithTagsParams
    {
        /// <summary>
        /// Gets or sets the query.
        /// </summary>
        /// <value>
        /// The query.
        /// </value>
        public string Query { get; set; }

        /// <summary>
        /// Gets or sets the tag id.
        /// </summary>
        /// <value>
        /// The tag id.
        /// </value>
        public int TagId { get; set; }

        /// <summary>
        /// Gets or sets whether to use mobile short name for search;
        /// </summary>
        /// <value>
        ///   <c>true</c> if using mobile short name; otherwise, <c>false</c>.
        /// </value>
        public bool UseMobileShortName { get; set; }

        public bool CheckSpreadProducts { get; set; }

        public bool CheckCfdProducts { get; set; }

        public bool CheckOptions { get; set; }

        /// <summary>
        /// Int32.MaxValue means no limit unless a caller sets one.
        /// </summary>
        private int _maxResults = Int32.MaxValue;

        public int MaxResults
        {
            get { return _maxResults; }
            set { _maxResults = value; }
        }

        /// <summary>
        /// All product kinds are searched by default. Callers must clear flags to narrow the
        /// search.
        /// </summary>
        public SearchWithTagsParams()
        {
            this.CheckCfdProducts = true;
            this.CheckOptions = true;
            this.CheckSpreadProducts = true;
        }
    }

    public class FullSearchWithTagsParams : SearchWithTagsParams
    {
        public bool SearchByMarketCode { get; set; }

        public bool SearchByMarketName { get; set; }

        public bool CheckBinaryProductType { get; set; }

        /// <summary>
        /// The base constructor runs first, so every flag of both classes starts as true.
        /// </summary>
        public FullSearchWithTagsParams()
        {
            this.SearchByMarketCode = true;
            this.SearchByMarketName = true;
            this.CheckBinaryProductType = true;
        }
    }
}
