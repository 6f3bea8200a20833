using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Kurtosis Indicator
    /// Overview
    /// The Kurtosis Indicator is used to help determine market sentiment.
    /// The Kurtosis Indicator is calculated in three parts.
    /// The Kurtosis portion is calculated by the formula:
    /// K = n-periods momentum – n-periods momentum of 1 bar ago (current bar’s momentum value minus the previous bar’s momentum value)
    /// The Fast Kurtosis portion is calculated by the formula:
    /// FK = n-periods moving average of K
    /// The Fast/Slow Kurtosis portion is calculated by the formula:
    /// FSK = n-periods moving average of FK
    /// Interpretation
    /// A buy signal occurs when the Kurtosis indicator crosses above zero and a sell signal occurs when the Kurtosis indicator crosses below zero. 
    /// </summary>
    [Indicator("Kurtosis Indicator", "{b96ceae0-f926-4f55-be23-a815b59460fe}",
        Format = "Kurtosis (%kprc%,%kper%,%fkper%,%fkmat%,%fskper%,%fskmat%) = %fsk%",
        IsOverlay = false,
        Description = "\r\nKurtosis Indicator\r\n\r\nOverview\r\n\r\nThe Kurtosis Indicator is used to help determine market sentiment.\r\n\r\nThe Kurtosis Indicator is calculated in three parts.\r\n\r\nThe Kurtosis portion is calculated by the formula:\r\n\r\nK = n-periods momentum – n-periods momentum of 1 bar ago (current bar’s momentum value minus the previous bar’s momentum value)\r\n\r\nThe Fast Kurtosis portion is calculated by the formula:\r\n\r\nFK = n-periods moving average of K\r\n\r\nThe Fast/Slow Kurtosis portion is calculated by the formula:\r\n\r\nFSK = n-periods moving average of FK\r\n\r\nInterpretation\r\n\r\nA buy signal occurs when the Kurtosis indicator crosses above zero and a sell signal occurs when the Kurtosis indicator crosses below zero. \r\n")]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    public class KurtosisIndicator : Indicator
    {
        #region Input Parameters

        /// <summary>
        /// Sets the price series the momentum is taken from.
        /// </summary>
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Kprc { get; set; }

        [Parameter("Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int Kper { get; set; }

        /// <summary>
        /// The default of 66 makes the first smoothing much longer than the momentum and the second
        /// smoothing.
        /// </summary>
        [Parameter("Smoothing Periods", ParameterType.Integer, DefaultValue = 66, MinValue = 1, MaxValue = 9999)]
        public int Fkper { get; set; }

        [Parameter("Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType Fkmat { get; set; }

        [Parameter("Double Smoothing Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int Fskper { get; set; }

        [Parameter("Double Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Fskmat { get; set; }

        #endregion

        #region Outputs

        /// <summary>
        /// Only the doubly smoothed line is plotted; Mom, K and Fk are working series.
        /// </summary>
        [Output("(FSK)", Color = OutputColor.LightAqua, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries Fsk { get; set; }

        public IIndicatorDataSeries Mom { get; set; }
        public IIndicatorDataSeries K { get; set; }
        public IIndicatorDataSeries Fk { get; set; }

        #endregion

        private IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = CreateSeries(Kprc);
        }

        protected override void OnCalculate(int index)
        {
            // The offset is negative, going by the sign convention Ref uses here, to look Kper
            // bars back; Mom is the price change over Kper bars.
            Mom[index] = _price[index] - ((IAnalysisToolsUtility)All).Ref(_price, index, -Kper);
            // K is the one-bar change of momentum. Example: Mom 5 now and 3 one bar back gives K =
            // 2.
            K[index] = Mom[index] - ((IAnalysisToolsUtility)All).Ref((IDataSeries)Mom, index, -1);
            // The order matters: each stage reads the series written on the line before it for the
            // same index.
            Fk[index] = All.Mov(index, K, Fkper, Fkmat);
            Fsk[index] = All.Mov(index, Fk, Fskper, Fskmat);
        }
    }
}
