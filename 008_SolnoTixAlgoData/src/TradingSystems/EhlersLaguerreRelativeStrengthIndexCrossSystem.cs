/*
 * Turns crossings of a Laguerre RSI with two user-set entry levels into long and short setups, and
 * then into signals. OnInitialize builds the indicator from price and damping factor, constant
 * series for the two entry levels, and fixed lines at 80, 50 and 20. Each OnCalculate writes the
 * raw setups first, because the signal step reads them back. With SDS at AlertForAll a signal
 * copies its setup; otherwise All.SignalRemove derives it from both setup series.
 * SetBuySellTriggers then turns the signals into auto-trade orders.
 */
#region Namespaces
using System.ComponentModel;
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
    [TradingSystem("Ehlers Laguerre Relative Strength Index Cross System", "{0B3A3DAE-309A-461E-BE49-3BF6DA6223AE}",
        Format = "Ehlers Laguerre Relative Strength Index Cross System\n" +
                 "LRSI (%Price%,%DampingFactor%) = %LRSI%, LRSI LL = %LRSILL%, LRSI SL = %LRSISL%",
        IsOverlay = false,
        Description = "\n" +
                      "Overview\n\n" +
                      "This trading system uses Ehlers Laguerre Relative Strength Index indicator to generate signals for potential trading opportunities.\n\n" +
                      "The signals are generated using the following logic:\n\n" +
                      "Long Signal = Laguerre RSI crosses above its Long Entry Level\n\n" +
                      "Short Signal = Laguerre RSI crosses below its Short Entry Level\n\n" +
                      "You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an \"always in the market\" system.\n\n" +
                      "Note: This system`s Auto-Trade mode will always attempt to request orders based on the \"always in the market\" method of generating signals to help ensure that only one position is open at any given time even if the option to \"Alert for ALL Signals\" is in use.\n\n")]
    public class EhlersLaguerreRelativeStrengthIndexCrossSystem : ExtendedTradingSystem
    {
        #region Private Variables        
        EhlersLaguerreRelativeStrengthIndexIndicator _indicator;
        #endregion //Private Variables

        #region Properties
        [Parameter("Laguerre RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// Limited to the range 0.5 to 0.85 and passed to the indicator as is.
        /// </summary>
        [Parameter("Laguerre RSI Damping Factor", ParameterType.Double, DefaultValue = 0.5, MinValue = 0.5, MaxValue = 0.85)]
        public double DampingFactor { get; set; }

        /// <summary>
        /// The long level ranges from 50 to 100 and the short level from 0 to 50. Both default to
        /// 50, so by default both crossings are measured against 50.
        /// </summary>
        [Parameter("Laguerre RSI Long Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 50, MaxValue = 100)]
        public int LRSILL { get; set; }

        [Parameter("Laguerre RSI Short Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 0, MaxValue = 50)]
        public int LRSISL { get; set; }

        /// <summary>
        /// AlertForAll passes every setup through unchanged; any other value routes the signals
        /// through All.SignalRemove.
        /// </summary>
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }


        [Output("LRSI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Chartreuse)]
        public IIndicatorDataSeries LRSI { get { return _indicator.Lrsi; } }

        [Output("Laguerre RSI Long Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries LRSILLevel { get; private set; }

        [Output("Laguerre RSI Short Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries LRSISLevel { get; private set; }

        [Output("Laguerre RSI OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries LRSIOBLevel { get; private set; }

        [Output("Laguerre RSI Mid Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.DarkGray)]
        public IDataSeries LRSIMidLevel { get; private set; }

        [Output("Laguerre RSI OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries LRSIOSLevel { get; private set; }

        /// <summary>
        /// Raw crossing results with no Trigger or Output attribute, written in OnCalculate before
        /// the signals that read them.
        /// </summary>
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
            LRSIOBLevel = CreateConstantSeries(80);
            // The OB, OS and mid lines are fixed at 80, 20 and 50 and serve only as plotted
            // outputs; OnCalculate reads only the two entry-level series.
            LRSIOSLevel = CreateConstantSeries(20);
            LRSIMidLevel = CreateConstantSeries(50);
            // The entry levels are read from the parameters here, once per initialization.
            LRSILLevel = CreateConstantSeries(LRSILL);
            LRSISLevel = CreateConstantSeries(LRSISL);
        }

        protected override void OnCalculate(int index)
        {
            // The argument order is reversed between these two calls: LRSI comes first for the
            // long setup and the level comes first for the short one. With both levels at 50, one
            // crossing direction through 50 sets LongSetup and the opposite direction sets
            // ShortSetup.
            LongSetup[index] = All.Cross(LRSI, LRSILLevel, index);
            ShortSetup[index] = All.Cross(LRSISLevel, LRSI, index);

            // Create the Long and Short Signals ============================                       
            LongSignal[index] = SDS == SignalMethod.AlertForAll ? LongSetup[index] : All.SignalRemove(LongSetup, ShortSetup, index);
            // SignalRemove takes its own setup first and the opposing setup second, so the long
            // and short calls mirror each other.
            ShortSignal[index] = SDS == SignalMethod.AlertForAll ? ShortSetup[index] : All.SignalRemove(ShortSetup, LongSetup, index);

            // Set Buys and Sells for auto trading=======================
            SetBuySellTriggers(index);
        }      
        #endregion //Gen Methods
    }
}
