/*
 * Turns a CCI line into long and short trade signals by comparing it, bar by bar, against two
 * user-set constant levels. OnInitialize must run first, because it builds the indicator that
 * CCIndex reads and the constant level series. OnCalculate then fills the two setup series for
 * each index. It derives the signal series from those setups according to SDS and finishes with
 * SetBuySellTriggers.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem(
        "Commodity Channel Index (CCI) Cross System",
        "{AA76D757-2578-4975-886B-3D47E68880BC}",
        Format =
            "Commodity Channel Index (CCI) Cross System\r\nCCI (%Price%,%Period%,%Mode%) = %CCIndex%, CCI LL = %CCILL%, CCI SL = %CCISL%",
        IsOverlay = false,
        Description =
            @"
Overview

This trading system uses the Commodity Channel Index (CCI) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = CCI crosses above its Long Entry Level

Short Signal = CCI crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

"
    )]
    public class CommodityChannelIndexCrossSystem : ExtendedTradingSystem
    {
        #region Private Fields

        /// <summary>
        /// Assigned in OnInitialize and dereferenced by the CCIndex getter, so reading that output
        /// before initialization throws a NullReferenceException.
        /// </summary>
        private CommodityChannelIndexIndicator _indicator;

        #endregion Private Fields

        #region Public Properties

        [Parameter("CCI Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        /// <summary>
        /// Marked IsReadOnly with the DonaldLambertFormula default, yet its value is still handed
        /// to the indicator in OnInitialize like the other settings.
        /// </summary>
        [Parameter("CCI Formula Calculation Method", ParameterType.Enumeration,
            DefaultValue = CommodityChannelIndexIndicatorMode.DonaldLambertFormula, IsReadOnly = true)]
        public CommodityChannelIndexIndicatorMode Mode { get; set; }

        [Parameter("CCI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.TypicalPrice)]
        public DataSeriesType Price { get; set; }

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        /// <summary>
        /// Kept at 0 or above, while CCISL is held between -9999 and 0. With both defaults at 0,
        /// the long and short setups test against the same zero line.
        /// </summary>
        [Parameter("CCI Long Entry Level", ParameterType.Integer, DefaultValue = 0, MinValue = 0)]
        public int CCILL { get; set; }

        [Parameter("CCI Short Entry Level ", ParameterType.Integer, DefaultValue = 0, MaxValue = 0, MinValue = -9999)]
        public int CCISL { get; set; }

        [Output("CCI", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries CCIndex
        {
            get { return _indicator.CCIndex; }
        }

        [Output("CCI Long Entry Level", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries CCILLevel { get; private set; }

        [Output("CCI Short Entry Level", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries CCISLevel { get; private set; }

        [Output("CCI OB Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries CCIOBLevel { get; private set; }

        [Output("CCI Mid Level", Color = OutputColor.Black, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries CCIMidLevel { get; private set; }

        [Output("CCI OS Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries CCIOSLevel { get; private set; }

        /// <summary>
        /// LongSetup and ShortSetup are kept as series rather than locals because SignalRemove is
        /// handed whole series together with the index.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion Public Properties

        #region Override Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<CommodityChannelIndexIndicator>(e =>
            {
                e.Mode = Mode;
                e.Period = Period;
                e.Price = Price;
            });

            // The 100, -100 and 0 lines are reference lines only. OnCalculate compares CCI against
            // CCILLevel and CCISLevel alone.
            CCIOBLevel = CreateConstantSeries(100);
            CCIOSLevel = CreateConstantSeries(-100);
            CCIMidLevel = CreateConstantSeries(0);
            CCILLevel = CreateConstantSeries(CCILL);
            CCISLevel = CreateConstantSeries(CCISL);
        }

        protected override void OnCalculate(int index)
        {
            // The short call puts the level first and CCI second, the reverse of the long call, so
            // the same helper tests the opposite direction.
            LongSetup[index] = All.Cross(CCIndex, CCILLevel, index);
            ShortSetup[index] = All.Cross(CCISLevel, CCIndex, index);
            // If is an ordinary method, so both arguments, including SignalRemove, are evaluated
            // on every bar even when AlertForAll picks the raw setup. In the other mode
            // SignalRemove receives this side's setups first and the opposite side's second.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));
            SetBuySellTriggers(index);
        }

        #endregion Override Methods
    }
}
