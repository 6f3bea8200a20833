/*
 * Maps built-in trading system types to string origin codes and to their class names, with both
 * maps keyed by the Guid that each type declares in its TradingSystemAttribute. The Origins
 * initializer calls GetId once per listed type, and GetId fills Names as a side effect, so both
 * dictionaries are built together during static initialization and hold the same keys. After that,
 * nothing in this class changes them. GetTradingSystemOrigin and GetTradingSystemName read them
 * and return fixed fallback strings for any Guid not in the list.
 */
using System;
using System.Collections.Generic;
using IxneDor.Helpers;
using SolnoTix.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.TradingSystems;

namespace SolnoTix.Services.TradeOrigins
{
	/// <summary>
	/// A list of all built-in trading systems and their SystemId.
	/// </summary>
	public static class TradingSystemOrigins
	{
		/// <summary>
		/// Filled only by GetId while Origins is being initialized. It must stay declared above
		/// Origins, because static field initializers run in textual order. If Origins came first,
		/// this field would still be null when GetId called Add, and the type initializer would
		/// throw.
		/// </summary>
		private static readonly Dictionary<Guid, string> Names = new Dictionary<Guid, string>();

		/// <summary>
		/// Each entry runs GetId before its pair is added, so listing a system here also records
		/// its name. Every listed type needs its own SystemId. A repeated key makes Names.Add throw
		/// during static initialization, and any later use of the class then fails with a
		/// TypeInitializationException.
		/// </summary>
		private static readonly Dictionary<Guid, string> Origins = new Dictionary<Guid, string>
		{
			{GetId(typeof(AroonOscillatorCrossSystem)), "origin162"},
			{GetId(typeof(BalanceOfPowerCrossSystem)), "origin163"},
			{GetId(typeof(BollingerBandsBreakoutSystem)), "origin164"},
			{GetId(typeof(BollingerBandsReversalSystem)), "origin165"},
			{GetId(typeof(BullBearHeikinAshiCandlesticksReversalSystem)), "origin166"},
			{GetId(typeof(BullBearJapaneseCandlesticksReversalSystem)), "origin167"},
			{GetId(typeof(ChandesDynamicMomentumIndexCrossSystem)), "origin168"},
			{GetId(typeof(ChandesDynamicMomentumIndexReversalSystem)), "origin169"},
			{GetId(typeof(ChandesQStickCrossSystem)), "origin170"},
			{GetId(typeof(ChandesTrendMomentumSystem)), "origin171"},
			{GetId(typeof(ChandesTrendScoreTrendSurfingSystem)), "origin172"},
			{GetId(typeof(ChandesVIDYACrossSystem)), "origin173"},
			{GetId(typeof(ChaosAcceleratorOscillatorCrossSystem)), "origin174"},
			{GetId(typeof(ChaosAcceleratorOscillatorReversalSystem)), "origin175"},
			{GetId(typeof(ChaosAwesomeOscillatorSignalLineCrossSystem)), "origin176"},
			{GetId(typeof(ChaosAwesomeOscillatorZeroCrossSystem)), "origin177"},
			{GetId(typeof(ChaosAwesomeOscillatorReversalSystem)), "origin178"},
			{GetId(typeof(ChaosFractalsBreakoutSystem)), "origin179"},
			{GetId(typeof(ChaosFractalsReversalSystem)), "origin180"},
			{GetId(typeof(CommodityChannelIndexComplexCrossSystem)), "origin181"},
			{GetId(typeof(CommodityChannelIndexCrossSystem)), "origin182"},
			{GetId(typeof(CommodityChannelIndexReversalSystem)), "origin183"},
			{GetId(typeof(ComplexTrendSystem1)), "origin184"},
			{GetId(typeof(DarvasBoxBreakoutSystem)), "origin185"},
			{GetId(typeof(DetrendedPriceOscillatorCrossSystem)), "origin186"},
			{GetId(typeof(DirectionalMovementIndexExtremePointRuleSystem)), "origin187"},
			{GetId(typeof(DirectionalMovementIndexCrossSystem)), "origin188"},
			{GetId(typeof(DisparityIndexCrossSystem)), "origin189"},
			{GetId(typeof(DisparityIndexReversalSystem)), "origin190"},
			{GetId(typeof(DonchianChannelBreakoutSystem)), "origin191"},
			{GetId(typeof(DoubleExponentialMovingAverageCrossSystem)), "origin192"},
			{GetId(typeof(DoubleStochasticOscillatorCrossSystem)), "origin193"},
			{GetId(typeof(DoubleStochasticOscillatorReversalCrossSystem)), "origin194"},
			{GetId(typeof(EhlersFisherTransformCrossSystem)), "origin195"},
			{GetId(typeof(EhlersLaguerreRelativeStrengthIndexCrossSystem)), "origin196"},
			{GetId(typeof(EhlersLaguerreRelativeStrengthIndexReversalSystem)), "origin197"},
			{GetId(typeof(EhlersMamaFamaCrossSystem)), "origin198"},
			{GetId(typeof(EhlersRelativeVigorIndexCrossSystem)), "origin199"},
			{GetId(typeof(GannBasicSwingChartistSystem)), "origin200"},
			{GetId(typeof(HullMovingAverageCrossSystem)), "origin201"},
			{GetId(typeof(IchimokuKinkoHuoStrongSignalsSystem)), "origin202"},
			{GetId(typeof(InertiaCrossSystem)), "origin203"},
			{GetId(typeof(KaufmansAdaptiveMovingAverageCrossSystem)), "origin204"},
			{GetId(typeof(KaufmansEfficiencyRatioUprendDownTrendSystem)), "origin205"},
			{GetId(typeof(KeltnerBandsBreakoutSystem)), "origin206"},
			{GetId(typeof(KeltnerBandsReversalSystem)), "origin207"},
			{GetId(typeof(KeltnerChannelsBreakoutSystem)), "origin208"},
			{GetId(typeof(KeltnerChannelsReversalSystem)), "origin209"},
			{GetId(typeof(KurtosisCrossSystem)), "origin210"},
			{GetId(typeof(LinearRegressionCrossSystem)), "origin211"},
			{GetId(typeof(LinearRegressionReversalSystem)), "origin212"},
			{GetId(typeof(LinearRegressionSlopeCrossSystem)), "origin213"},
			{GetId(typeof(LinearRegressionSlopeHighLowBreakoutSystem)), "origin214"},
			{GetId(typeof(LinearRegressionSlopeTopsBottomsReversalSystem)), "origin215"},
			{GetId(typeof(MACDFastLineSignalLineCrossSystem)), "origin216"},
			{GetId(typeof(MACDFastLineZeroCrossSystem)), "origin217"},
			{GetId(typeof(MACDHistogramHighLowBreakoutSystem)), "origin218"},
			{GetId(typeof(MACDHistogramTopsBottomsReversalSystem)), "origin219"},
			{GetId(typeof(McClellanOscillatorCrossSystem)), "origin220"},
			{GetId(typeof(McClellanSummationIndexCrossSystem)), "origin221"},
			{GetId(typeof(McGinleyDynamicCrossSystem)), "origin222"},
			{GetId(typeof(MomentumCrossSystem)), "origin223"},
			{GetId(typeof(MovingAverageEnvelopeBreakoutSystem)), "origin224"},
			{GetId(typeof(MovingAverageEnvelopeReversalSystem)), "origin225"},
			{GetId(typeof(MovingAveragesCrossSystem)), "origin226"},
			{GetId(typeof(MovingAveragesDoubleCrossSystem)), "origin227"},
			{GetId(typeof(MovingSlopeRateOfChangeCrossSystem)), "origin228"},
			{GetId(typeof(ParabolicSARReversalSystem)), "origin229"},
			{GetId(typeof(PercentagePriceOscillatorSignalLineCrossSystem)), "origin230"},
			{GetId(typeof(PercentagePriceOscillatorZeroCrossSystem)), "origin231"},
			{GetId(typeof(PercentagePriceOscillatorHistogramHighLowBreakoutSystem)), "origin232"},
			{GetId(typeof(PercentagePriceOscillatorHistogramTopsBottomsReversalSystem)), "origin233"},
			{GetId(typeof(PolarizedFractalEfficiencyCrossSystem)), "origin234"},
			{GetId(typeof(QuantitativeQualitativeEstimationCrossSystem)), "origin235"},
			{GetId(typeof(RateOfChangeCrossSystem)), "origin236"},
			{GetId(typeof(RelativeMomentumIndexCrossSystem)), "origin237"},
			{GetId(typeof(RelativeMomentumIndexReversalSystem)), "origin238"},
			{GetId(typeof(RelativeStrengthIndexCrossSystem)), "origin239"},
			{GetId(typeof(RelativeStrengthIndexReversalSystem)), "origin240"},
			{GetId(typeof(RelativeVolatilityIndexCrossSystem)), "origin241"},
			{GetId(typeof(RelativeVolatilityIndexReversalSystem)), "origin242"},
			{GetId(typeof(RSIBollingerBandsBreakoutSystem)), "origin243"},
			{GetId(typeof(RSIBollingerBandsReversalSystem)), "origin244"},
			{GetId(typeof(RSIMovingAveragesCrossSystem)), "origin245"},
			{GetId(typeof(SchaffTrendCycleDoubleReversalSystem)), "origin246"},
			{GetId(typeof(SchaffTrendCycleReversalSystem)), "origin247"},
			{GetId(typeof(SlowStochasticOscillatorCrossSystem)), "origin248"},
			{GetId(typeof(SlowStochasticOscillatorReversalCrossSystem)), "origin249"},
			{GetId(typeof(STARCBandsReversalSystem)), "origin250"},
			{GetId(typeof(StochasticMomentumIndexCrossSystem)), "origin251"},
			{GetId(typeof(SupportAndResistanceBreakoutSystem)), "origin252"},
			{GetId(typeof(T3MovingAverageCrossSystem)), "origin253"},
			{GetId(typeof(TrailingStoplossReversalLevelCrossSystem)), "origin254"},
			{GetId(typeof(TrendContinuationFactorCrossSystem)), "origin255"},
			{GetId(typeof(TrendContinuationFactorStrongTrendSystem)), "origin256"},
			{GetId(typeof(TrendTriggerFactorReversalSystem)), "origin257"},
			{GetId(typeof(TripleExponentialAverageCrossSystem)), "origin258"},
			{GetId(typeof(TripleExponentialMovingAverageCrossSystem)), "origin259"},
			{GetId(typeof(TrueStrengthIndexCrossSystem)), "origin260"},
			{GetId(typeof(UltimateOscillatorSignalLineCrossSystem)), "origin261"},
			{GetId(typeof(UltimateOscillatorCrossSystem)), "origin262"},
			{GetId(typeof(UltimateOscillatorReversalSystem)), "origin263"},
			{GetId(typeof(WilliamsPercentRangeCrossSystem)), "origin264"},
			{GetId(typeof(WilliamsPercentRangeReversalSystem)), "origin265"},
		};

		/// <summary>
		/// Example: the SystemId of RSIBollingerBandsReversalSystem yields "origin244", while a
		/// Guid not registered in Origins falls through to "origin266".
		/// </summary>
		public static string GetTradingSystemOrigin(Guid tradingSystemId)
		{
			string origin;

			// TryGetValue is used so that an unknown id gives the fallback code instead of raising
			// KeyNotFoundException.
			if ( !Origins.TryGetValue(tradingSystemId, out origin) )
			{
				return "origin266";
			}

			return origin;
		}

		/// <summary>
		/// Returns the short type name that GetId recorded; for example, the SystemId of
		/// DarvasBoxBreakoutSystem yields "DarvasBoxBreakoutSystem". Because Names and Origins
		/// share their keys, any id that GetTradingSystemOrigin recognises is recognised here too,
		/// and any other id gets "CustomSystem".
		/// </summary>
		public static string GetTradingSystemName(Guid tradingSystemId)
		{
			string name;

			if ( !Names.TryGetValue(tradingSystemId, out name) )
			{
				return "CustomSystem";
			}

			return name;
		}

		/// <summary>
		/// Called only from the Origins initializer. It returns the key used in both dictionaries
		/// and records type.Name under that key as a side effect.
		/// </summary>
		private static Guid GetId(Type type)
		{
			var attr = type.GetAttribute<TradingSystemAttribute>(false);
			// A listed type without TradingSystemAttribute does not raise an error here; it falls
			// back to Guid.Empty and is registered under that key like any other. A second such
			// type would then collide on Add.
			var id = (attr != null) ? attr.SystemId : Guid.Empty;

			// Dictionary.Add throws ArgumentException on a repeated id rather than overwriting the
			// earlier name. This throw happens before the Origins collection initializer would
			// reach the same duplicate.
			Names.Add(id, type.Name);

			return id;
		}
	}
}
