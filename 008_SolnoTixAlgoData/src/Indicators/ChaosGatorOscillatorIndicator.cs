using System;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>
    /// Computes the shifted alligator lines (lip, teeth, jaw) that the gator oscillator is derived
    /// from.
    /// </summary>
    public class ChaosGatorIndicatorBase : Indicator
    {
        #region Private Variables

        /// <summary>
        /// Price series selected by PriceType, created once in OnInitialize.
        /// </summary>
        private IDataSeries _price;

        #endregion

        #region Properties

        /// <summary>
        /// Property that holds the PriceType.
        /// </summary>
        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice, IsReadOnly = true)]
        public DataSeriesType PriceType { get; set; }

        /// <summary>
        /// Property that holds the LipPeriod.
        /// </summary>
        [Parameter("Lip Period", ParameterType.Integer, DefaultValue = 5, IsReadOnly = true)]
        public int LipPeriod { get; set; }

        /// <summary>
        /// Property that holds the LipHorizontalShift.
        /// </summary>
        [Parameter("Lip Horizontal Shift", ParameterType.Integer, DefaultValue = 3, IsReadOnly = true)]
        public int LipHorizontalShift { get; set; }

        /// <summary>
        /// Property that holds the TeethPeriod.
        /// </summary>
        [Parameter("Teeth Period", ParameterType.Integer, DefaultValue = 8, IsReadOnly = true)]
        public int TeethPeriod { get; set; }

        /// <summary>
        /// Property that holds the TeethHorizontalShift.
        /// </summary>
        [Parameter("Teeth Horizontal Shift", ParameterType.Integer, DefaultValue = 5, IsReadOnly = true)]
        public int TeethHorizontalShift { get; set; }

        /// <summary>
        /// Property that holds the JawPeriod.
        /// </summary>
        [Parameter("Jaw Period", ParameterType.Integer, DefaultValue = 13, IsReadOnly = true)]
        public int JawPeriod { get; set; }

        /// <summary>
        /// Property that holds the JawHorizontalShift.
        /// </summary>
        [Parameter("Jaw Horizontal Shift", ParameterType.Integer, DefaultValue = 8, IsReadOnly = true)]
        public int JawHorizontalShift { get; set; }

        /// <summary>
        /// Property that holds the Lip.
        /// </summary>
        public virtual IIndicatorDataSeries Lip { get; set; }

        /// <summary>
        /// Property that holds the Teeth.
        /// </summary>
        public virtual IIndicatorDataSeries Teeth { get; set; }

        /// <summary>
        /// Property that holds the Jaw.
        /// </summary>
        public virtual IIndicatorDataSeries Jaw { get; set; }

        #endregion

        /// <summary>
        /// Builds the price series that feeds all three Wilders averages.
        /// </summary>
        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        /// <summary>
        /// Each line is drawn that many bars back, so a subclass reading Lip, Teeth or Jaw at index
        /// sees only values written earlier. With the default jaw shift of 8, Jaw[index] is filled
        /// when index + 8 is calculated.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            // The write target is index minus the shift, which is negative for the first few bars.
            Lip[index - LipHorizontalShift] = Indicators.Wilders(index, _price, LipPeriod);
            Teeth[index - TeethHorizontalShift] = Indicators.Wilders(index, _price, TeethPeriod);
            Jaw[index - JawHorizontalShift] = Indicators.Wilders(index, _price, JawPeriod);
        }
    }

    // Histograms of the distances between alligator lines: positive bars from teeth to jaw, and
    // negative (mirrored) bars from teeth to lip.
    [Indicator("Chaos Gator Oscillator", "{2FC5C0C8-996F-45E9-8815-B338752298C8}",
        Format =
            "Chaos Gator Osc. (%PriceType%,%PriceType%,%PriceType%,%JawPeriod%)\n" +
            "GatorUp-Green = %GatorUpGreen%, GatorUp-Red = %GatorUpRed%\n" +
            "GatorDown-Green = %GatorDownGreen%, GatorDown-Red = %GatorDownRed%",
        IsOverlay = false,
        Description =
            "Chaos Gator Oscillator\n"+
            "\n"+
            "Overview\n"+
            "\n"+
            "The Chaos Gator Oscillator is discussed by Bill M. Williams, PhD in his 'Trading Chaos' book(s).\n"+
            "\n"+
            "Interpretation\n"+
            "\n"+
            "Bill Williams' 'Trading Chaos' book(s) describe some basic (and advanced) concepts for trading using the Chaos Gator Oscillator as part of a larger, more inclusive Chaos-based trading methodology. \n"+
            "\n"+
            "For a full, detailed description of Bill Williams' Chaos trading methods, please refer to:\n"+
            "\n"+
            "'Trading Chaos: Applying Expert Techniques to Maximize Your Profits' by Bill M. Williams, PhD (1995)\n"+
            "\n"+
            "'New Trading Dimensions: How to Profit from Chaos in Stocks, Bonds, and Commodities' by Bill M. Williams, PhD (1998)\n"+
            "\n"+
            "'Trading Chaos: Maximize Profits with Proven Technical Techniques' by Bill M. Williams, PhD (2004)")]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dash)]
    public class ChaosGatorOscillatorIndicator : ChaosGatorIndicatorBase
    {
        /// <summary>
        /// Property that holds the Gator Up - Green.
        /// </summary>
        [Output("Gator Up - Green", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.DeepSkyBlue)]
        public IIndicatorDataSeries GatorUpGreen { get; set; }

        /// <summary>
        /// Property that holds the Gator Up - Red.
        /// </summary>
        [Output("Gator Up - Red", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries GatorUpRed { get; set; }

        /// <summary>
        /// Property that holds the Gator Down - Green.
        /// </summary>
        [Output("Gator Down - Green", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.DeepSkyBlue)]
        public IIndicatorDataSeries GatorDownGreen { get; set; }

        /// <summary>
        /// Property that holds the Gator Down - Red.
        /// </summary>
        [Output("Gator Down - Red", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries GatorDownRed { get; set; }

        // Computes the histogram bars from the shifted lines of the base class.
        protected override void OnCalculate(int index)
        {
            // Must run first so that this bar's shifted line values are written before they are
            // read below.
            base.OnCalculate(index);

            //GatorUpGreen = Abs(Teeth - Jaw);
            GatorUpGreen[index] = Math.Abs(Teeth[index] - Jaw[index]);

            //GatorUpRed = IIf(GatorUpGreen < Ref(GatorUpGreen, -1), GatorUpGreen, null);
            this.GatorUpRed[index] = GatorUpGreen[index] < All.Ref(GatorUpGreen, index, -1) ? GatorUpGreen[index] : double.NaN;

            //GatorDownGreen = -Abs(Teeth - Lip);
            GatorDownGreen[index] = -Math.Abs(Teeth[index] - Lip[index]);

            //GatorDownRed = IIf(GatorDownGreen > Ref(GatorDownGreen, -1), GatorDownGreen, null);
            this.GatorDownRed[index] = GatorDownGreen[index] > All.Ref(GatorDownGreen, index, -1) ? GatorDownGreen[index] : double.NaN;
        }
    }
}
