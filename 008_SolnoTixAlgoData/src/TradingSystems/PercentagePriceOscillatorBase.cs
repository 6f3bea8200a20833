/*
 * Holds the shared inputs for systems built on a Percentage Price Oscillator. It declares fast,
 * slow and signal moving-average parameters and, in OnInitialize, copies them into a newly created
 * PercentagePriceOscillatorIndicator. It overrides only OnInitialize and sets no signals itself.
 * Per-bar logic is left to subclasses, which read the indicator through the protected Indicator
 * property.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using System;

namespace SolnoTix.Algo.Data.TradingSystems
{
    public class PercentagePriceOscillatorBase : ExtendedTradingSystem
    {
        /// <summary>
        /// The setter is private, so only this class's OnInitialize assigns the indicator.
        /// Subclasses can read it but not replace it.
        /// </summary>
        protected PercentagePriceOscillatorIndicator Indicator { get; private set; }

        #region Fast Ma

        [Parameter("PPO Fast MA Price",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.Close)]
        public DataSeriesType FmaPrice { get; set; }

        /// <summary>
        /// The fast and slow periods are bounded separately with no rule between them, so a fast
        /// period above the slow one is accepted here.
        /// </summary>
        [Parameter("PPO Fast MA Periods",
            ParameterType.Integer,
            DefaultValue = 9,
            MinValue = 1,
            MaxValue = 9999)]
        public int FmaPeriods { get; set; }

        [Parameter("PPO Fast MA Type",
            ParameterType.Enumeration,
            DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType FmaType { get; set; }

        #endregion Fast Ma

        #region Slow Ma

        [Parameter("PPO Slow MA Price",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.Close)]
        public DataSeriesType SmaPrice { get; set; }

        [Parameter("PPO Slow MA Periods",
            ParameterType.Integer,
            DefaultValue = 26,
            MinValue = 1,
            MaxValue = 9999)]
        public int SmaPeriods { get; set; }

        [Parameter("PPO Slow MA Type",
            ParameterType.Enumeration,
            DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SmaType { get; set; }

        #endregion Slow Ma

        #region Signal Ma

        [Parameter("PPO Signal MA Periods",
            ParameterType.Integer,
            DefaultValue = 9,
            MinValue = 1,
            MaxValue = 9999)]
        public int SigMaPeriods { get; set; }

        [Parameter("PPO Signal MA Type",
            ParameterType.Enumeration,
            DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType SigMaType { get; set; }

        #endregion Signal Ma

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Subclass overrides must call base.OnInitialize before using Indicator, since it is
            // null until this assignment runs.
            Indicator = this.CreateIndicator<PercentagePriceOscillatorIndicator>(i =>
            {
                i.FmaPrice = FmaPrice;
                i.FmaType = FmaType;
                i.FmaPeriods = FmaPeriods;
                i.SmaPrice = SmaPrice;
                i.SmaType = SmaType;
                i.SmaPeriods = SmaPeriods;
                i.SigMaPeriods = SigMaPeriods;
                i.SigMaType = SigMaType;
            });
        }
    }
}
