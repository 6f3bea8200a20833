using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using IxneDor.Algo;

namespace SolnoTix.Services.DataObjects
{
	/// <summary>
	/// The history of pricebars of a market
	/// </summary>

	[DataContract]
	public class MarketHistoryDTO
	{
	    public MarketHistoryDTO()
	    {
	        PriceBars = new PriceBarDTO[0];
	    }

        /// <summary>
        /// The full pricebars
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Serialisation needs this - Issue from GenericCollectionSerializer")]
        public PriceBarDTO[] PriceBars { get; set; }

		/// <summary>
		/// The partial pricebar
		/// </summary>
		[DataMember]
		public PriceBarDTO PartialPriceBar { get; set; }

	    /// <summary>
	    /// Converts the internal representation of Price bars to an enumerable object
	    /// that users can use to iterate through the price bars, in order of time descending.
	    /// First bar may be partial not complete
	    /// </summary>
	    public IEnumerable<PriceBar> GetBars(bool ignorePartial)
		{
            // The partial pricebar may be missing.
            if (!ignorePartial && PartialPriceBar != null)
            {
			    // The partial bar, when present and wanted, always comes first, before any full
			    // bar.
			    yield return PartialPriceBar.ToBar();
            }

		    // Sorting happens on each enumeration, so the order in the source array does not
		    // matter. Execution is deferred until the caller iterates.
		    foreach (var priceBar in PriceBars.OrderByDescending( e => e.BarDate ))
		    {
		        yield return priceBar.ToBar();
		    }
		}
	}
}
