using SolnoTix.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Represents an <see cref="ITradingUtility">utility</see> service for visualizing market objects.
    /// </summary>
    public interface ITradingUtilityService : ITradingUtility
    {
        /// <summary>
        /// Initializes the object using the <see cref="IMarket">market</see>.
        /// </summary>
        /// <param name="market">The market.</param>
        void Initialize(IMarket market);
    }
}
