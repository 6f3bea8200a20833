/*
 * Trades crossings between the TRIX line and its signal line. Both lines come from one Triple
 * Exponential Average indicator, built from the price, period and signal-period parameters. No
 * state is kept between bars: each OnCalculate call writes this bar's long and short crosses and
 * then runs the inherited trigger step. A constant zero series is also created as an output next
 * to the two TRIX lines.
 */
using System.Xml.Serialization;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Entities;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
        [TradingSystem("Triple Exponential Average (TRIX) Cross System",
        "{ECF1A270-0D29-4AE5-8C45-010457F08817}",
        Format = "Triple Exponential Average Cross System\r\nTRIX (%mapr%,%maper%) = %_TRIX%, TRIX Signal (%TRIXper%) = %TRIX_Signal%",
        IsOverlay = false,
        Description = @"
Overview

This trading system uses the Triple Exponential Average (TRIX) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = TRIX crosses above its Signal Line

Long Exit = TRIX crosses below its Signal Line

Short Entry = TRIX crosses below its Signal Line

Short Exit = TRIX crosses above its Signal Line
")]
    public class TripleExponentialAverageCrossSystem : ExtendedTradingSystem
    {
        #region Variables
        /// <summary>
        /// Assigned only in OnInitialize. _TRIX and TRIX_Signal read from it, so neither can be
        /// used before then.
        /// </summary>
        private TripleExponentialAverageIndicator _indicator;
        #endregion

        #region Inputs
        [Parameter("TRIX Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType mapr { get; set; }

        [Parameter("TRIX Periods", ParameterType.Integer, DefaultValue = 15, MinValue = 1, MaxValue = 9999)]
        public int maper { get; set; }

        [Parameter("TRIX Signal Line Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 1, MaxValue = 9999)]
        public int TRIXper { get; set; }
        
        #endregion

        #region Outputs/Triggers

        [Output("TRIX", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries _TRIX
        {
            get { return _indicator.Trix; }
        }

        [Output("TRIX Signal Line", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries TRIX_Signal
        {
            get { return _indicator.TrixSignal; }
        }

        [Output("TRIX Zero Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries TRIX_ZeroLevel { get; private set; }
        
        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The three parameters are copied in once: mapr goes to Mapr, maper to Maper and
            // TRIXper to TrixPer.
            _indicator = CreateIndicator<TripleExponentialAverageIndicator>
                (i =>
                {
                    i.Maper = maper;
                    i.Mapr = mapr;
                    i.TrixPer = TRIXper;
                });

            // A zero reference line held as a constant series. OnCalculate does not read it.
            TRIX_ZeroLevel = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            // With TRIX as the first argument, this tests TRIX crossing above its signal line. The
            // swapped call below tests the opposite crossing, as in the Description.
            LongSignal[index] = All.Cross(_TRIX, TRIX_Signal, index);
            ShortSignal[index] = All.Cross(TRIX_Signal, _TRIX, index);

            // Runs after both signal series hold this bar's values.
            SetBuySellTriggers(index);
        }
    }
}
