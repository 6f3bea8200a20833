/*
 * Builds an indicator AlgorithmAdapter in two ways: from a type alone, with a fresh random id and
 * no instance, or from an existing instance and id, whose runtime type supplies the metadata.
 */
using System;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Services.Localization;

namespace SolnoTix.Charts.Services.Indicators.Adapters
{
    public class IndicatorAdapter : AlgorithmAdapter, IIndicatorAdapter {
        public IndicatorAdapter(Type type, IChartLocalizationRegistry localizationRegistry)
            : base(type, Guid.NewGuid(), null, localizationRegistry)
        {
        }

        /// <summary>
        /// indicator must not be null, because its GetType call supplies the type.
        /// </summary>
        public IndicatorAdapter(Guid id, IAlgorithm indicator, IChartLocalizationRegistry localizationRegistry)
          : base(indicator.GetType(), id, indicator, localizationRegistry)
        {
        }
    }
}
