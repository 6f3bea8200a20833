using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Detrended Price Oscillator (DPO)
    /// 
    /// Overview
    /// 
    /// The Detrended Price Oscillator (DPO), described in Steven Achelis' book "Technical Analysis A-Z", 
    /// attempts to eliminate the trend in prices by filtering out cycles longer than its moving average. It 
    /// accomplishes this by comparing the current price to a moving of price (n/2)+1 periods ago. By 
    /// detrending prices, shorter-term cycles are more easily identified allowing for a quicker 
    /// determination of potential overbought and oversold levels.
    /// 
    /// Interpretation
    /// 
    /// The Detrended Price Oscillator can be used in a variety of ways:
    /// 
    /// Identifying Overbought/oversold Conditions: Identifying common overbought and oversold values based 
    /// on observation of past behavior of the DPO, trade long when the DPO crosses below and then back above 
    /// the oversold value and trade short when the DPO crosses above and then back below the overbought value. 
    /// 
    /// Going with the trend: The DPO can also be used to signal long trades when the DPO crosses above the 
    /// zero line and short trades when it crosses below the zero line.
    ///
    /// Divergence: Look for divergence between the DPO and the instrument's price; bullish divergence occurs 
    /// when the DPO makes a higher low while price makes a lower low; bearish divergence occurs when the DPO 
    /// makes a lower high while the price makes a higher high.
    /// </summary>

    [Indicator(
        "Detrended Price Oscillator (DPO)",
        "{B0773E51-A325-4F27-8C80-2DAAC861BD2F}",
        Format = "DPO (%PriceType%,%Period%) = %DPOsc%",
        Description = "\r\nDetrended Price Oscillator (DPO)\r\n\r\n" +
            "Overview\r\n\r\n" +
            "The Detrended Price Oscillator (DPO), described in Steven Achelis' book \"Technical Analysis A-Z\", attempts to eliminate the trend in prices by filtering out cycles longer than its moving average. It accomplishes this by comparing the current price to a moving of price (n/2)+1 periods ago. By detrending prices, shorter-term cycles are more easily identified allowing for a quicker determination of potential overbought and oversold levels.\r\n\r\n" +
            "Interpretation\r\n\r\n" +
            "The Detrended Price Oscillator can be used in a variety of ways:\r\n\r\n" +
            "Identifying Overbought/oversold Conditions: Identifying common overbought and oversold values based on observation of past behavior of the DPO, trade long when the DPO crosses below and then back above the oversold value and trade short when the DPO crosses above and then back below the overbought value. \r\n\r\n" +
            "Going with the trend: The DPO can also be used to signal long trades when the DPO crosses above the zero line and short trades when it crosses below the zero line.\r\n\r\n" +
            "Divergence: Look for divergence between the DPO and the instrument's price; bullish divergence occurs when the DPO makes a higher low while price makes a lower low; bearish divergence occurs when the DPO makes a lower high while the price makes a higher high.\r\n",

IsOverlay = false
    )]

    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    public class DetrendedPriceOscillatorIndicator : Indicator
    {
        #region Public properties

        // Length of the simple average; it also sets how far back the average is read, through
        // _shift.
        [Parameter("Period", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Output("Osc", Color = OutputColor.Blue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries DPOsc { get; set; }

        // Unplotted series of the simple average, kept so that values from earlier bars can be
        // read back from it.
        public IIndicatorDataSeries SMA { get; set; }
        #endregion

        private IDataSeries _price;
        private int _shift;

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
            // Integer division: the default of 20 gives 20 / 2 + 1 = 11, and a period of 5 gives
            // 3.
            _shift = (Period / 2) + 1;
        }

        // The average must be written for this bar first, but the subtraction uses the average
        // from _shift bars earlier (index + _shift is older), which was computed on an earlier
        // call. Until that many bars exist, the earlier average is unavailable.
        protected override void OnCalculate(int index)
        {
            SMA[index] = Indicators.Mov(index, _price, Period, MovingAverageType.Simple);
            DPOsc[index] = _price[index] - (SMA[index + _shift]);
        }
    }
}
