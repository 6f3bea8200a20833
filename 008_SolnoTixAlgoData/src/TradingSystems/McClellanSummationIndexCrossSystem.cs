/*
 * Gives zero-line signals from the McClellan Summation Index. OnInitialize builds it as a
 * McClellanSummationIndexIndicator from the price, short and long period, and moving-average type
 * parameters. A constant zero series serves as the reference line. Each OnCalculate call tests the
 * index against it for crossings, which set the signals, and for its side of zero, which sets the
 * trend triggers, before SetBuySellTriggers runs.
 */
using System;
using System.ComponentModel;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("McClellan Summation Index Cross System", "{7BCF90E5-630B-4ED5-8152-118CEFA5BA71}", Format = "McClellan Summation Index Cross System\nMcClellan Sum. Index (%Pr%,%Sh%,%Lg%,%Mat%) = %McClSumIndex%",
        IsOverlay = false, Description = "\nOverview\n\nThis trading system uses the McClellan Summation Index to generate signals for potential trading opportunities.\n\nThe signals are generated using the following logic:\n\nLong Entry = McClellan Summation Index crosses above zero\n\nLong Exit = McClellan Summation Index crosses below zero\n\nShort Entry = McClellan Summation Index crosses below zero\n\nShort Exit = McClellan Summation Index crosses above zero\n")]
    public class McClellanSummationIndexCrossSystem : ExtendedTradingSystem
    {
        [Parameter("McClellan Sum. Index Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Pr { get; set; }

        [Parameter("McClellan Sum. Index Short MA Periods", ParameterType.Integer , DefaultValue = 19, MinValue = 1, MaxValue = 9999)]
        public int Sh { get; set; }

        [Parameter("McClellan Sum. Index Long MA Periods", ParameterType.Integer, DefaultValue = 39, MinValue = 1, MaxValue = 9999)]
        public int Lg { get; set; }

        [Parameter("McClellan Sum. Index MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType Mat { get; set; }

        /// <summary>
        /// Set only in OnInitialize. McClSumIndex dereferences it, so reading that output any
        /// earlier throws.
        /// </summary>
        private Data.Indicators.McClellanSummationIndexIndicator _indicator;

        [Output("McClellan Sum. Index", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries McClSumIndex { get { return _indicator.McClSumIndex; } }

        [Output("McClellan Sum. Index Zero Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries McClSumIndexZero { get; private set; }

        [Trigger("McClellan Sum. Index Long Trend")]
        public ITriggerDataSeries McClSumIndexLongTrend { get; set; }

        [Trigger("McClellan Sum. Index Short Trend")]
        public ITriggerDataSeries McClSumIndexShortTrend { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // This lambda is the only place parameters reach the indicator, so a new parameter
            // needs a line here too.
            _indicator = CreateIndicator<Data.Indicators.McClellanSummationIndexIndicator>((i) =>
            {
                i.LongPeriod = Lg;
                i.ShortPeriod = Sh;
                i.PriceType = Pr;
                i.MAType = Mat;
            });

            // Built once because the zero line never changes. Both Cross calls and both trend
            // tests compare against it.
            McClSumIndexZero = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            // Passing the index first means crossing above zero. The next line swaps the operands
            // to test crossing below.
            LongSignal[index] = All.Cross(McClSumIndex, McClSumIndexZero, index);
            ShortSignal[index] = All.Cross(McClSumIndexZero, McClSumIndex, index);

            // Strict tests on this bar's value: an index of 120 sets the long trend and -40 sets
            // the short trend. A value of 0, or NaN, sets neither.
            McClSumIndexLongTrend[index] = McClSumIndex[index] > McClSumIndexZero[index];
            McClSumIndexShortTrend[index] = McClSumIndex[index] < McClSumIndexZero[index];

            SetBuySellTriggers(index);
        }
    }
}
