/*
 * Shared base for the alligator line indicators. It builds one price series, then at each index
 * smooths it with Indicators.Wilders over three periods and writes each result into Lip, Teeth or
 * Jaw at the index minus that line's shift.
 */
namespace SolnoTix.Algo.Indicators
{
    using System;
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    public class ChaosGatorIndicatorBase : Indicator
    {
        private IDataSeries _price;
        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice, IsReadOnly = true)]
        public DataSeriesType PriceType { get; set; }
        [Parameter("Lip Period", ParameterType.Integer, DefaultValue = 5, IsReadOnly = true)] 
        public int LipPeriod { get; set; }
        [Parameter("Lip Horizontal Shift", ParameterType.BarsForward, DefaultValue = 3, IsReadOnly = true)] 
        public int LipHorizontalShift { get; set; }
        [Parameter("Teeth Period", ParameterType.Integer, DefaultValue = 8, IsReadOnly = true)] 
        public int TeethPeriod { get; set; }
        [Parameter("Teeth Horizontal Shift", ParameterType.BarsForward, DefaultValue = 5, IsReadOnly = true)] 
        public int TeethHorizontalShift { get; set; }
        [Parameter("Jaw Period", ParameterType.Integer, DefaultValue = 13, IsReadOnly = true)] 
        public int JawPeriod { get; set; }
        [Parameter("Jaw Horizontal Shift", ParameterType.BarsForward, DefaultValue = 8, IsReadOnly = true)] 
        public int JawHorizontalShift { get; set; }

        /// <summary>
        /// Virtual so that a subclass can override the three line properties to attach Output
        /// styles, as the alligator class does.
        /// </summary>
        public virtual IIndicatorDataSeries Lip { get; set; }
        public virtual IIndicatorDataSeries Teeth { get; set; }
        public virtual IIndicatorDataSeries Jaw { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // With the defaults, calculating index 20 stores the 5-period value at Lip[17], the
            // 8-period value at Teeth[15] and the 13-period value at Jaw[12].
            Lip[index - LipHorizontalShift] = Indicators.Wilders(index, _price, LipPeriod);
            Teeth[index - TeethHorizontalShift] = Indicators.Wilders(index, _price, TeethPeriod);
            Jaw[index - JawHorizontalShift] = Indicators.Wilders(index, _price, JawPeriod);
        }
    }
}
