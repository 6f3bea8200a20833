/*
 * Wraps the FX conversion markets, serialized under the camel-case name conversionRateFxMarkets.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class ConversionRateFxMarketsResponseDTO
    {
        [DataMember(Name = "conversionRateFxMarkets")]
        public ConversionRateFxMarket[] ConversionRateFxMarkets { get; set; }
    }
}
