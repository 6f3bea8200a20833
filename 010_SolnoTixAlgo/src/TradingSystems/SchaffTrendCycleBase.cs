/*
 * Shared base for trading systems built on the Schaff Trend Cycle. It exposes the indicator's
 * input parameters, creates the indicator from them during initialization, and publishes its line
 * plus constant overbought and oversold lines. Derived systems reach the indicator through the
 * protected Indicator property once OnInitialize has run.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    public class SchaffTrendCycleBase : ExtendedTradingSystem
    {
        protected SchaffTrendCycleIndicator Indicator { get; private set; }

        [Parameter("Schaff TC Price", ParameterType.Enumeration, 1, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType price { get; set; }

        [Parameter("Schaff TC Short-Term Periods", ParameterType.Integer, 2, DefaultValue = 23, MinValue = 1, MaxValue = 9999)]
        public int Sh { get; set; }

        [Parameter("Schaff TC Long-Term Periods", ParameterType.Integer, 3, DefaultValue = 50, MinValue = 1, MaxValue = 9999)]
        public int Lg { get; set; }

        [Parameter("Schaff TC Cycle Periods", ParameterType.Integer, 4, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int Cycle { get; set; }

        /// <summary>
        /// Virtual so a derived system can override it. This level is limited to 50 to 100 and the
        /// oversold level to 0 to 50, so the two can meet at 50 but never cross.
        /// </summary>
        [Parameter("Schaff TC OverBought Level", ParameterType.Integer, 5, DefaultValue = 70, MinValue = 50, MaxValue = 100)]
        public virtual int STCOBL { get; set; }

        [Parameter("Schaff TC OverSold Level", ParameterType.Integer, 6, DefaultValue = 30, MinValue = 0, MaxValue = 50)]
        public virtual int STCOSL { get; set; }

        /// <summary>
        /// Reads through Indicator, so this output has no value until OnInitialize has created it.
        /// </summary>
        [Output("Schaff TC", Color = OutputColor.DarkRed, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries STCycle { get { return Indicator.StCycle; } }

        [Output("Schaff TC OB Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries STCOBLevel { get; private set; }

        [Output("Schaff TC OS Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries STCOSLevel { get; private set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The four inputs are copied into the indicator here; changing them afterwards does
            // not reconfigure it.
            Indicator = CreateIndicator<SchaffTrendCycleIndicator>(p =>
                {
                    p.Price = price;
                    p.Lg = Lg;
                    p.Sh = Sh;
                    p.Cycle = Cycle;
                });

            // The levels are read once here, so later changes to STCOBL or STCOSL do not move
            // these constant lines.
            STCOBLevel = CreateConstantSeries(STCOBL);
            STCOSLevel = CreateConstantSeries(STCOSL);
        }
    }

}
