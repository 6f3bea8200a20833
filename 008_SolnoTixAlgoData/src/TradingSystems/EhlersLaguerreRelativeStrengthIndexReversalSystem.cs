/*
 * Runs a Laguerre RSI reversal system that enters at the oversold and overbought levels and exits
 * on any of three level crossings. OnInitialize creates the indicator and constant series for the
 * two user levels, plus a mid line fixed at 50. Each OnCalculate marks zone triggers, computes
 * crossings, and sets entry and exit triggers gated by two flags kept from the previous call. It
 * then refreshes those flags and raises orders when the position counts reported by Trading allow.
 */
#region Namespaces
using System.ComponentModel;
using System.Resources;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
#endregion //Namespaces
namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Ehlers Laguerre Relative Strength Index Reversal System", "{69EFA571-573D-4968-820C-E3C11AC39FCB}",
        Format = "Ehlers Laguerre Relative Strength Index Reversal System\n" +
                 "LRSI (%Price%,%DampingFactor%) = %LRSI%, LRSI OB/OS Levels = %LRSIOBL% / %LRSIOSL%",
        IsOverlay = false,
        Description = "\n" +
                      "Overview\n\n" +
                      "This trading system uses Ehlers Laguerre Relative Strength Index indicator to generate signals for potential trading opportunities.\n\n" +
                      "The signals are generated using the following logic:\n\n" +
                      "Long Entry = Laguerre RSI crosses above its OverSold Level\n\n" +
                      "Long Exit = Laguerre RSI crosses below its OverBought Level, its Mid Level, or its OverSold Level\n\n" +
                      "Short Entry = Laguerre RSI crosses below its OverBought Level\n\n" +
                      "Short Exit = Laguerre RSI crosses above its OverSold Level, its Mid Level, or its OverBought Level\n\n")]
    public class EhlersLaguerreRelativeStrengthIndexReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        #region Private Variables
        EhlersLaguerreRelativeStrengthIndexIndicator _indicator;
        /// <summary>
        /// These flags start as false and carry long and short state between calls of OnCalculate;
        /// they are read before they are recomputed.
        /// </summary>
        bool LongTradeAlert;
        bool ShortTradeAlert;
        #endregion //Private Variables

        #region Properties

        [Parameter("Laguerre RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("Laguerre RSI Damping Factor", ParameterType.Double, DefaultValue = 0.5, MinValue = 0.5, MaxValue = 0.85)]
        public double DampingFactor { get; set; }

        /// <summary>
        /// The overbought range is 50 to 100 and the oversold range is 0 to 50, so the two ranges
        /// meet only at 50.
        /// </summary>
        [Parameter("Laguerre RSI OverBought Level", ParameterType.Integer, DefaultValue = 80, MinValue = 50, MaxValue = 100)]
        public int LRSIOBL { get; set; }

        [Parameter("Laguerre RSI OverSold Level", ParameterType.Integer, DefaultValue = 20, MinValue = 0, MaxValue = 50)]
        public int LRSIOSL { get; set; }


        [Output("LRSI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Chartreuse)]
        public IIndicatorDataSeries LRSI { get { return _indicator.Lrsi; } }

        [Output("Laguerre RSI OB Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries LRSIOBLevel { get; private set; }

        [Output("Laguerre RSI Mid Level", Color = OutputColor.DarkGray, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries LRSIMidLevel { get; private set; }

        [Output("Laguerre RSI OS Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries LRSIOSLevel { get; private set; }

        [Trigger("Laguerre RSI OB Zone")]
        [Trend(Symbol.ArrowDown, OutputColor.Red, SymbolColor = OutputColor.Red)]
        public ITriggerDataSeries LRSIOBZone { get; set; }

        [Trigger("Laguerre RSI OS Zone")]
        [Trend(Symbol.ArrowUp, OutputColor.Blue, SymbolColor = OutputColor.Blue)]
        public ITriggerDataSeries LRSIOSZone { get; set; }

        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected!", "others")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Alert("Short exit signal detected!", "others")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }

        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }        
        #endregion //Properties

        #region Gen Methods
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<EhlersLaguerreRelativeStrengthIndexIndicator>(i =>
            {
                i.DampingFactor = DampingFactor;
                i.Price = Price;
            });

            // Create the Constant Data Series =======================================================
            LRSIOBLevel = CreateConstantSeries(LRSIOBL);
            LRSIOSLevel = CreateConstantSeries(LRSIOSL);
            LRSIMidLevel = CreateConstantSeries(50);
        }

        protected override void OnCalculate(int index)
        {
            // Trigger the OB/OS Zones           
            LRSIOBZone[index] = LRSI[index] >= LRSIOBLevel[index];
            // Both comparisons are inclusive, so an LRSI value exactly on a level marks its zone.
            // If OB is set to 100 or OS to 0, entering that zone needs the extreme value itself.
            LRSIOSZone[index] = LRSI[index] <= LRSIOSLevel[index];

            // Conditional Expressions ===============================================================
            var crossOverOS = All.Cross(LRSI, LRSIOSLevel, index);
            // All three long-exit crossings pass the level first and LRSI second, the same order
            // as the short-entry crossing.
            var crossUnderOS = All.Cross(LRSIOSLevel, LRSI, index);
            var crossUnderOB = All.Cross(LRSIOBLevel, LRSI, index);
            var crossUnderMid = All.Cross(LRSIMidLevel, LRSI, index);

            var longExitOptions = crossUnderOS || crossUnderOB || crossUnderMid;

            // crossOverOB repeats the crossUnderOB call, and crossOverOS2 repeats crossOverOS. Go
            // by argument order rather than names: the level comes first for the short entry and
            // the long exits, and LRSI comes first for the long entry and the short exits.
            var crossOverOB = All.Cross(LRSIOBLevel, LRSI, index);
            var crossUnderOB2 = All.Cross(LRSI, LRSIOBLevel, index);
            var crossOverOS2 = All.Cross(LRSI, LRSIOSLevel, index);
            var crossOverMid = All.Cross(LRSI, LRSIMidLevel, index);

            var shortExitOptions = crossUnderOB2 || crossOverOS2 || crossOverMid;


            // Create the Long and Short Signals ======================================================                       
            LongSignal[index] =
                (!LongTradeAlert && !ShortTradeAlert && crossOverOS) ||
                (!LongTradeAlert && shortExitOptions && crossOverOS);

            // Because crossOverOS is part of shortExitOptions, the LongSignal expression above
            // reduces to !LongTradeAlert && crossOverOS. An open short state does not block a long
            // entry, since the same crossing ends the short.
            LongExitSignal[index] = LongTradeAlert && longExitOptions;

            // Likewise, crossOverOB is part of longExitOptions, so this reduces to
            // !ShortTradeAlert && crossOverOB.
            ShortSignal[index] =
                (!ShortTradeAlert && !LongTradeAlert && crossOverOB) ||
                (!ShortTradeAlert && longExitOptions && crossOverOB);

            // A short exit fires only while the short flag left by the previous call is set.
            ShortExitSignal[index] = ShortTradeAlert && shortExitOptions;

            // Set the Flags for Signal Alerts =========================================================            
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            // Both flags are recomputed only after all four triggers are written, so this bar's
            // triggers are judged against the earlier state.
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Auto Trade Methods ======================================================================
            OpenBuy[index] = base.Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            // Opens need a zero count on their side and closes need at least one, so a repeated
            // entry trigger raises no open while a position on that side exists.
            CloseBuy[index] = base.Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = base.Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = base.Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }  
        #endregion //Gen Methods
    }
}
