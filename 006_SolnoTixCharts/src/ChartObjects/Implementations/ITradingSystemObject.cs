using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Templates.Implementation;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    ///     Represents chart object trading system.
    /// </summary>
    public interface ITradingSystemObject : IAlgorithmObject<ITradingSystemAdapter>
    {
        /// <summary>
        ///     Represents output templates.
        /// </summary>
        NamedLineTemplate[] OutputTemplates { get; }

        /// <summary>
        ///     Represents level line templates.
        /// </summary>
        ValuedLineTemplate[] LevelLineTemplates { get; }
    }
}
