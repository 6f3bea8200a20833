/*
 * Indicator form of AlgorithmAdapter with two ways in: from a type alone, with a new random id and
 * no instance, or from a live indicator with a caller-given id, whose runtime type supplies the
 * attributes.
 */
using System;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Core.Adapters
{
    public class IndicatorAdapter : AlgorithmAdapter, IIndicatorAdapter
    {
        public IndicatorAdapter(Type type, IChartLocalizationRegistry localizationRegistry)
            : base(type, Guid.NewGuid(), null, localizationRegistry)
        {

        }

        public IndicatorAdapter(Guid id, IAlgorithm indicator, IChartLocalizationRegistry localizationRegistry)
            : base(indicator.GetType(), id, indicator, localizationRegistry)
        {
            
        }
    }
}
