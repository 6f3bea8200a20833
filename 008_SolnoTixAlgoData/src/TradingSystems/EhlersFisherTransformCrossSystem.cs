/*
 * Raises long and short triggers from crossings between an Ehlers Fisher Transform and its signal
 * line, then passes them to SetBuySellTriggers for auto trading. OnInitialize must run before
 * OnCalculate, because the Fisher and SignalLine outputs read the indicator it creates.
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
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
#endregion //Namespaces
namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Ehlers Fisher Transform Cross System", "{84B03C22-7851-44B6-8B9F-A59393C743C2}",
        Format = "Ehlers Fisher Transform Cross System\n" +
                 "Fisher Transform (%PriceType%,%Period%) = %fisher%\n" +
                 "Fisher Transform Signal = %SignalLine%",
        IsOverlay = false,
        Description = "\n" +
                      "Overview\n\n" +
                      "This trading system uses Ehlers Fisher Transform to generate signals for potential trading opportunities.\n\n" +
                      "The signals are generated using the following logic:\n\n" +
                      "Long Entry = Fisher crosses above its Signal Line\n\n" +
                      "Long Exit = Fisher crosses below its Signal Line\n\n" +
                      "Short Entry = Fisher crosses below its Signal Line\n\n" +
                      "Short Exit = Fisher crosses above its Signal Line\n\n")]
    public class EhlersFisherTransformCrossSystem : ExtendedTradingSystem
    {
        #region Private Variables
        /// <summary>
        /// Null until OnInitialize assigns it; both output getters dereference it.
        /// </summary>
        EhlersFisherTransformIndicator _indicator;
        #endregion //Private Variables

        #region Properties
        /// <summary>
        /// Selects the price series the transform is computed from; the default is the median
        /// price.
        /// </summary>
        [Parameter("Ehlers Fisher Transform Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Ehlers Fisher Transform Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Output("Fisher", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries Fisher { get { return _indicator.Fisher; } }

        [Output("Signal Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Yellow)]
        public IIndicatorDataSeries SignalLine { get { return _indicator.SignalLine; } }
        #endregion //Properties

        #region Gen Methods
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Only Period and PriceType are handed to the indicator.
            _indicator = CreateIndicator<EhlersFisherTransformIndicator>(i =>
            {
                i.Period = Period;
                i.PriceType = PriceType;
            });
        }

        protected override void OnCalculate(int index)
        {
            // The two triggers call All.Cross with the same pair of series in swapped order, so
            // one crossing direction counts as long and the other as short. No flags or filters
            // gate them before SetBuySellTriggers.
            LongSignal[index] = All.Cross(Fisher, SignalLine, index);
            ShortSignal[index] = All.Cross(SignalLine, Fisher, index);

            // Set Buys and Sells for auto trading=======================
            SetBuySellTriggers(index);
        }
        #endregion //Gen Methods
    }
}
