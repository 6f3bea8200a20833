/*
 * Runs an overbought/oversold reversal on Chande's Dynamic Momentum Index, with separate entry and
 * exit signals, and keeps its own record of which side is active. OnInitialize builds the
 * indicator and the constant OB, OS and mid level series. OnCalculate then tests crossings of the
 * OB and OS levels and gates entries and exits with the LongTradeAlert and ShortTradeAlert flags.
 * Next it refreshes those flags from the new signals, and last it sets open and close orders
 * against the current position counts. Each call's gating depends on the flags left by the call
 * before it.
 */
using System;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.TradingSystems
{
    /// <summary>
    ///     The "Chande's Dynamic Momentum Index (DMI) Overbought/Oversold Reversal" trading system uses
    ///     Chande's's Dynamic Momentum Index to generate signals for potential trading oportunities.
    ///     A "Long Entry" signal is generated when Chande's DMI indicator crosses above its "Oversold" level.
    ///     A "Long Exit" signal is generated when Chande's DMI indicator crosses below its "Overbought" level or Chande's DMI indicator crosses below its "Oversold" level.
    ///     A "Short Entry" signal is generated when Chande's DMI indicator crosses below its "Overbought" level.
    ///     A "Short Exit" signal is generated when Chande's DMI indicator crosses above its "Oversold" level or Chande's DMI indicator crosses above its "Overbought" level.
    /// </summary>
    /// <seealso cref="SolnoTix.Algo.Data.TradingSystems.ExtendedTradingSystem" />
    /// <seealso cref="IxneDor.Algo.Interfaces.ITriggerDataSeriesProvider" />
    [TradingSystem("Chande's Dynamic Momentum Index Reversal System",
        "{8FD47B96-7EDF-4653-9111-F0738DB1C9EB}",
        Description = @"
Overview

This trading system uses Chande`s Dynamic Momentum Index to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Chande`s DMI crosses above its OverSold Level

Long Exit = Chande`s DMI crosses below its OverBought Level OR Chande`s DMI crosses below its OverSold Level

Short Entry = Chande`s DMI crosses below its OverBought Level

Short Exit = Chande`s DMI crosses above its OverSold Level OR Chande`s DMI crosses above its OverBought Level

",
        Format = "Chande's Dynamic Momentum Index Reversal System\nChande's DMI (%PriceType%,%stdevPeriods%,%stdevmaper%,%DmiPeriods%,%DmiLowerLimit%,%DmiUpperLimit%) = %DMIndex%, DMI OB/OS Levels = %CDMIOBL% / %CDMIOSL%",
        IsOverlay = false)]
    public class ChandesDynamicMomentumIndexReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        private ChandesDynamicMomentumIndexIndicator _indicator;

        #region Parameters

        /// <summary>
        /// The attribute marks this parameter read-only, with MedianPrice as its default; its value
        /// is still passed to the indicator in OnInitialize.
        /// </summary>
        [Parameter("Chande's DMI Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice, IsReadOnly = true)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Chande's DMI Standard Deviation Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1)]
        public int StdevPeriods { get; set; }

        [Parameter("Chande's DMI MA of Standard Deviation Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int StdeVmaper { get; set; }

        [Parameter("Chande's DMI MA of Standard Deviation Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType StdevMaType { get; set; }

        [Parameter("Chande's DMI Dynamic Momentum Index Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int DmiPeriods { get; set; }

        [Parameter("Chande's DMI Dynamic Periods Lower Bounds", ParameterType.Integer, DefaultValue = 3)]
        public int DmiLowerLimit { get; set; }

        [Parameter("Chande's DMI Dynamic Periods Upper Bounds", ParameterType.Integer, DefaultValue = 30)]
        public int DmiUpperLimit { get; set; }

        /// <summary>
        /// The OB level is declared from 50 to 100 and the OS level from 0 to 50; OnInitialize
        /// copies each once into a constant series.
        /// </summary>
        [Parameter("Chande's DMI OverBought Level", ParameterType.Integer, DefaultValue = 70, MinValue = 50, MaxValue = 100)]
        public int CDMIOBL { get; set; }

        [Parameter("Chande's DMI OverSold Level", ParameterType.Integer, DefaultValue = 30, MinValue = 0, MaxValue = 50)]
        public int CDMIOSL { get; set; }

        #endregion Parameters

        #region Output

        [Output("Chande's DMI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries DMIndex => _indicator.IndicatorPlot;

        [Output("Chande's DMI OB Level", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CDMIOBLevel { get; private set; }

        [Output("Chande's DMI Mid Level", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Gray)]
        public IDataSeries CDMIMidLevel { get; private set; }

        [Output("Chande's DMI OS Level", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CDMIOSLevel { get; private set; }

        #endregion Output

        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected!", "others")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Alert("Short exit signal detected!", "others")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }

        #region Locals
        
        /// <summary>
        /// These carry state between OnCalculate calls. Each is set at the end of a bar by
        /// SignalFlag over its entry and exit series, and read on the next bar to decide which
        /// entries and exits are allowed.
        /// </summary>
        private bool LongTradeAlert;
        private bool ShortTradeAlert;

        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _indicator = CreateIndicator<ChandesDynamicMomentumIndexIndicator>(i =>
            {
                i.DmiLowerLimit = DmiLowerLimit;
                i.DmiPeriods = DmiPeriods;
                i.DmiUpperLimit = DmiUpperLimit;
                i.Mode = ChandesDynamicMomentumIndexIndicatorMode.DynamicMomentumIndex;
                i.PriceType = PriceType;
                i.StdeVmaper = StdeVmaper;
                i.StdevMaType = StdevMaType;
                i.StdevPeriods = StdevPeriods;
            });
            CDMIOBLevel = CreateConstantSeries(CDMIOBL);
            CDMIOSLevel = CreateConstantSeries(CDMIOSL);
            CDMIMidLevel = CreateConstantSeries(50);
        }

        protected override void OnCalculate(int index)
        {
            // Only four distinct crossings feed these eight booleans: the DMI crossing the OS
            // level or the OB level, each in either direction. dmiShortExitOs repeats this
            // long-entry test, and dmiLongExitOb repeats the short-entry test.
            bool dmiLowerLimitLongEntry = All.Cross(DMIndex, CDMIOSLevel, index);
            bool dmiLongExitOs = All.Cross(CDMIOSLevel, DMIndex, index);
            bool dmiLongExitOb = All.Cross(CDMIOBLevel, DMIndex, index);
            bool dmiLongExit = dmiLongExitOs || dmiLongExitOb;
            bool dmiUpperLimitShortEntry = All.Cross(CDMIOBLevel, DMIndex, index);
            bool dmiShortExitOb = All.Cross(DMIndex, CDMIOBLevel, index);
            bool dmiShortExitOs = All.Cross(DMIndex, CDMIOSLevel, index);
            bool dmiShortExit = dmiShortExitOb || dmiShortExitOs;
            // The & operator binds tighter than &&, so each clause reads as a plain conjunction.
            // Because a long entry always makes dmiShortExit true, the second clause holds
            // whenever the entry crosses and no long flag is set, so a set short flag does not
            // hold the long signal back. For example, with default levels and no long flag, a DMI
            // move from 28 to 33 gives a long signal.
            LongSignal[index] = (!LongTradeAlert && !ShortTradeAlert & dmiLowerLimitLongEntry) || (!LongTradeAlert && dmiShortExit & dmiLowerLimitLongEntry);
            // An exit fires only while the long flag left by the previous bar is set, so an exit
            // crossing with no active long leaves this false.
            LongExitSignal[index] = LongTradeAlert & dmiLongExit;
            // This mirrors the long entry: a short entry always makes dmiLongExit true, so only a
            // set short flag holds it back.
            ShortSignal[index] = (!ShortTradeAlert && !LongTradeAlert & dmiUpperLimitShortEntry) || (!ShortTradeAlert && dmiLongExit & dmiUpperLimitShortEntry);
            ShortExitSignal[index] = ShortTradeAlert & dmiShortExit;
            // The flags are updated after all four signals for this bar are written, so the next
            // bar sees them with this bar's entries and exits included.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);
            // Orders are gated on the live position counts rather than on the flags. A buy opens
            // only with no buy position and closes only with at least one, so repeated long
            // signals never open a second buy.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
