/*
 * Builds a configurable MACD system on ExtendedTradingSystem. Eight parameters choose the price,
 * period and moving-average type for the fast, slow and signal averages, and OnInitialize passes
 * them to a MovingAverageConvergenceDivergenceIndicator. The Fast, Signal and OsMA outputs read
 * straight from that indicator, so a derived system must call base.OnInitialize before it reads
 * them. The outputs are virtual so a subclass can redeclare them with different display attributes
 * and still return the same values.
 */
using System;
using System.ComponentModel;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.TradingSystems
{
    public class MACDSystemBase : ExtendedTradingSystem
    {
        [Parameter("MACD Fast MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FastPriceType { get; set; }

        [Parameter("MACD Fast MA Periods", ParameterType.Integer, DefaultValue = 12, MinValue = 1)]
        public int FastPeriod { get; set; }

        [Parameter("MACD Fast MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType FastMaType { get; set; }

        [Parameter("MACD Slow MA Periods", ParameterType.Integer, DefaultValue = 26, MinValue = 1)]
        public int SlowPeriod { get; set; }

        [Parameter("MACD Slow MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SlowPriceType { get; set; }

        [Parameter("MACD Slow MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SlowMaType { get; set; }

        [Parameter("MACD Signal MA Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 1)]
        public int SignalPeriod { get; set; }

        [Parameter("MACD Signal MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SignalMaType { get; set; }

        /// <summary>
        /// Null until OnInitialize assigns it, and every output getter dereferences it, so reading
        /// Fast, Signal or OsMA any earlier throws a NullReferenceException.
        /// </summary>
        private Data.Indicators.MovingAverageConvergenceDivergenceIndicator _indicator;

        [Output("MACD Fast Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public virtual IIndicatorDataSeries Fast { get { return _indicator.Fast; } }

        [Output("MACD Signal Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public virtual IIndicatorDataSeries Signal { get { return _indicator.Signal; } }

        [Output("MACD Histogram", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.AliceBlue)]
        public virtual IIndicatorDataSeries OsMA { get { return _indicator.OsMA; } }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The setup lambda copies each parameter onto the new indicator. A parameter added to
            // this class changes the MACD only if it is also copied here.
            _indicator = CreateIndicator<Data.Indicators.MovingAverageConvergenceDivergenceIndicator>((i) =>
            {
                i.SignalMaType = SignalMaType;
                i.FastMaType = FastMaType;
                i.FastPeriod = FastPeriod;
                i.FastPriceType = FastPriceType;
                i.SignalPeriod = SignalPeriod;
                i.SlowMaType = SlowMaType;
                i.SlowPeriod = SlowPeriod;
                i.SlowPriceType = SlowPriceType;
            });
        }
    }
}
