using SolnoTix.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Represents an <see cref="ITradingInfoUtility">signal manager</see> for visualizing market objects.
    /// </summary>
    public interface ITradingInfoUtilityService : ITradingInfoUtility
    {
        /// <summary>
        /// Initializes the object using the <see cref="IMarket">market</see>.
        /// </summary>
        /// <param name="market">The market.</param>
        void Initialize(IMarket market);
    }
}
