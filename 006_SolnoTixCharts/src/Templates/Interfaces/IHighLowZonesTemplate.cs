using IxneDor.Collections;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a template for highest and lowest balloon.
    /// </summary>
    public interface IHighLowZonesTemplate
    {
        /// <summary>
        /// Gets a dictionary to save information which period type should be compared with current
        /// and what color it should be.
        /// </summary>
        SerializableDictionary<PeriodType, PeriodType> Zones
        {
            get;
        }
    }
}
