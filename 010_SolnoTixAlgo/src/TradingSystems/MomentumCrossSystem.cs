/*
 * Turns a momentum indicator into trade signals by comparing it with a constant zero line.
 * OnInitialize builds the indicator from the Pr and Tpr parameters and creates the zero series.
 * OnCalculate then, for each bar index, writes cross signals and trend flags and passes them to
 * SetBuySellTriggers. Mom reads straight from the indicator, so it and everything in OnCalculate
 * depend on OnInitialize having run first.
 */
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem(DisplayName = "Momentum Cross System", ID = "{F96692E7-608D-42D3-8A69-C21F43F871B6}", IsOverlay = false,
       Format = "Momentum Cross System\r\n" +
                "Momentum (%Pr%,%Tpr%) = %Mom%",

        Description =
            @"
Overview

This trading system uses the Momentum indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Momentum crosses above zero

Long Exit = Momentum crosses below zero

Short Entry = Momentum crosses below zero

Short Exit = Momentum crosses above zero
")]

    public class MomentumCrossSystem : ExtendedTradingSystem
    {
        MomentumIndicator _indicator;

        #region Parameters

        [Parameter("Momentum Price", ParameterType = ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Pr { get; set; }

        [Parameter("Momentum Periods", ParameterType = ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Tpr { get; set; }

        #endregion

        #region Outputs

        /// <summary>
        /// Returns the indicator's series, so reading it while _indicator is still null, before
        /// OnInitialize, throws a NullReferenceException.
        /// </summary>
        [Output("Momentum", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries Mom
        {
            get { return _indicator.Momentum; }
        }

        [Output("Momentum Zero", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries MomZero { get; private set; }


        #endregion

        #region Trends

        [Trend(SolnoTix.Algo.Enums.Symbol.ArrowUp, OutputColor.Blue)]
        [Trigger(Name = "Momentum Long Trend")]
        public ITriggerDataSeries MomLongTrend { get; set; }

  
        [Trend(SolnoTix.Algo.Enums.Symbol.ArrowDown, OutputColor.Red)]
        [Trigger(Name = "Momentum Short Trend")]
        public ITriggerDataSeries MomShortTrend { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<MomentumIndicator>(i =>
            {
                i.PriceType = Pr;
                i.Period = Tpr;
            });

            // The zero level is held as a series so that All.Cross and the trend tests can index
            // it exactly like Mom.
            MomZero = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            // The short cross on the next line reuses All.Cross with the two series swapped, so
            // the two signals mirror each other.
            LongSignal[index] = All.Cross(Mom, MomZero, index);
            ShortSignal[index] = All.Cross(MomZero, Mom, index);
            // When Mom is exactly 0 or NaN, both trend flags are false, because neither strict
            // comparison holds.
            MomLongTrend[index] = Mom[index] > MomZero[index];
            MomShortTrend[index] = Mom[index] < MomZero[index];
            // This is called last so that it sees the signal and trend values just written for
            // this index.
            SetBuySellTriggers(index);
        }
    }
}
