/*
 * A trading system object on the chart that exposes only those adapter outputs that belong to its
 * OutputGroup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Represents trading system objects in the SolnoTix.Charts.ChartObjects.Implementations namespace.
    /// </summary>
    public class TradingSystemObject : AlgorithmObject<ITradingSystemAdapter>, ITradingSystemObject
    {
        public Guid? TrendFrameId { get; set; }

        public string OutputGroup { get; set; }

        public override IEnumerable<IOutput> Outputs
        {
            get
            {
                // Without an adapter, the output list is empty instead of being read from the
                // base.
                if (!HasAdapter)
                {
                    return Enumerable.Empty<IOutput>();
                }
                // Matching uses string equality, so a null OutputGroup matches only outputs whose
                // group name is null.
                return base.Outputs.Where(p => p.GroupName == OutputGroup);
            }
        }

        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitTradingSystem(this);
        }
    }
}
