/*
 * Computes a three-stage oscillator for each bar. It takes the momentum of the chosen price over
 * Kper bars and the change in that momentum from one bar to the next (K), then smooths K twice
 * with moving averages, first into Fk and then into Fsk. Only Fsk carries an Output attribute.
 * Mom, K and Fk hold the intermediate stages so that later stages and later bars can read them.
 * OnInitialize has to create the price series before OnCalculate reads it.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Enums;
using Attribute = SolnoTix.Algo.Attributes;

namespace SolnoTix.Algo.Data.Indicators
{
    [Attribute.Indicator("Kurtosis Indicator",
        "{b96ceae0-f926-4f55-be23-a815b59460fe}",
        Format = "Kurtosis (%kprc%,%kper%,%fkper%,%fkmat%,%fskper%,%fskmat%) = %fsk%",
        IsOverlay = false,
        Description = 
@"
Kurtosis Indicator

Overview

The Kurtosis Indicator is used to help determine market sentiment.

The Kurtosis Indicator is calculated in three parts.

The Kurtosis portion is calculated by the formula:

K = n-periods momentum – n-periods momentum of 1 bar ago (current bar’s momentum value minus the previous bar’s momentum value)

The Fast Kurtosis portion is calculated by the formula:

FK = n-periods moving average of K

The Fast/Slow Kurtosis portion is calculated by the formula:

FSK = n-periods moving average of FK

Interpretation

A buy signal occurs when the Kurtosis indicator crosses above zero and a sell signal occurs when the Kurtosis indicator crosses below zero. 
")]

    [Attribute.LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    
    public class KurtosisIndicator : Indicator
    {
        #region Variables

        /// <summary>
        /// Price series chosen by Kprc. It is built once in OnInitialize and read on every bar.
        /// </summary>
        private IDataSeries _price;

        #endregion

        #region Input Parameters
        
        [Attribute.Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Kprc { get; set; }

        [Attribute.Parameter("Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int Kper { get; set; }

        [Attribute.Parameter("Smoothing Periods", ParameterType.Integer, DefaultValue = 66, MinValue = 1, MaxValue = 9999)]
        public int Fkper { get; set; }

        [Attribute.Parameter("Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType Fkmat { get; set; }

        [Attribute.Parameter("Double Smoothing Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int Fskper { get; set; }

        [Attribute.Parameter("Double Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Fskmat { get; set; }

        #endregion

        #region Output Parameters

        [Attribute.Output("(FSK)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.SkyBlue)]
        public IIndicatorDataSeries Fsk { get; set; }

        #endregion

        #region Calculation

        /// <summary>
        /// Intermediate per-bar stages. They are stored because the next stage and later bars read
        /// earlier values from them.
        /// </summary>
        public IIndicatorDataSeries Mom { get; set; }
        public IIndicatorDataSeries K { get; set; }
        public IIndicatorDataSeries Fk { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            _price = CreateSeries(Kprc);
        }

        protected override void OnCalculate(int index)
        {
            // These four steps must run in this order within a bar: each line reads the value the
            // line above just stored at index, and the averages also read earlier bars of K and
            // Fk. With Kper = 3, Mom is this bar's price minus the value All.Ref returns for
            // offset -3.
            Mom[index] = _price[index] - All.Ref(_price, index, -Kper);
            K[index] = Mom[index] - All.Ref(Mom, index, -1);
            // Fkper and Fkmat set the first smoothing of K. Fskper and Fskmat then smooth Fk again
            // on the next line.
            Fk[index] = All.Mov(index, K, Fkper, Fkmat);
            Fsk[index] = All.Mov(index, Fk, Fskper, Fskmat);
        }
    }
}
