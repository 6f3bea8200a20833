/*
 * Builds a trading system from a Stochastic Momentum Index indicator. OnInitialize creates the
 * indicator from the four integer parameters and also creates three constant reference series.
 * OnCalculate runs per bar index and turns crossings between the SMI line and its signal line into
 * long and short signals, then hands off to SetBuySellTriggers. The SMI outputs read straight from
 * the indicator, so they can be used only after OnInitialize has run.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;

namespace SolnoTix.Algo.Data.TradingSystems
{
    /// <summary>
    /// The %name% placeholders in Format match the parameter and output property names below, so
    /// renaming a property needs the same change here.
    /// </summary>
    [TradingSystemAttribute(
        "Stochastic Momentum Index Cross System",
        "{693F6EE6-CAAB-4F9F-9DBB-941CB13B7CFD}",
        IsOverlay = false,
        Format = "Stochastic Momentum Index Cross System\n" +
            "SMI (%lp%,%sm%,%dsmp%) = %SMI%, SMI Signal (%sig%) = %SMI_Sig%",
        Description = "\n" +
            "Overview\n\n" +
            "This trading system uses the Stochastic Momentum Index to generate signals for potential trading opportunities.\n\n" +
            "The signals are generated using the following logic:\n\n" +
            "Long Entry = SMI crosses above its Signal Line\n\n" +
            "Long Exit = SMI crosses below its Signal Line\n\n" +
            "Short Entry = SMI crosses below its Signal Line\n\n" +
            "Short Exit = SMI crosses above its Signal Line\n\n"
    )]
    public class StochasticMomentumIndexCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Created once in OnInitialize. The SMI and SMI_Sig getters dereference it, so reading
        /// them before then throws a null reference exception.
        /// </summary>
        private StochasticMomentumIndexIndicator _indicator;
        
		#region Properties
		#region Parameters

		/// <summary>
		/// Each of the four integer parameters is limited to 1..9999 by its attribute and is copied
		/// unchanged into the indicator during OnInitialize.
		/// </summary>
		[Parameter("SMI Lookback Periods", ParameterType.Integer,
            DefaultValue = 13,
            MinValue = 1,
            MaxValue = 9999
        )]
        public int lp { get; set; }

        [Parameter("SMI Smoothing Periods", ParameterType.Integer,
            DefaultValue = 25,
            MinValue = 1,
            MaxValue = 9999
        )]
        public int sm { get; set; }

        [Parameter("SMI Double Smoothing Periods", ParameterType.Integer,
            DefaultValue = 2,
            MinValue = 1,
            MaxValue = 9999
        )]
        public int dsmp { get; set; }

        [Parameter("SMI Signal Line Periods", ParameterType.Integer,
            DefaultValue = 3,
            MinValue = 1,
            MaxValue = 9999
        )]
        public int sig { get; set; }

		#endregion Parameters

		#region Outputs

		/// <summary>
		/// Both SMI outputs return the indicator's own series objects, so the plotted lines and the
		/// series used for the crossing tests are the same instances.
		/// </summary>
		[Output("SMI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Orange)]
        public IIndicatorDataSeries SMI { get { return _indicator.Smi; } }
        
        [Output("SMI Signal Line", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries SMI_Sig { get { return _indicator.SmiSig; } }

        /// <summary>
        /// The three level outputs are set only in OnInitialize through their private setters. They
        /// are drawn as fixed lines and play no part in the signal logic.
        /// </summary>
        [Output("SMI OverBought Level", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries SMI_OB { get; private set; }

        [Output("SMI OverSold Level", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries SMI_OS { get; private set; }

        [Output("SMI Zero Level", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries SMI_Zero { get; private set; }
		#endregion Outputs   	
		#endregion Properties
		
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The lambda maps each parameter onto the indicator setting with the matching name:
            // sig to Sig, sm to Sm, dsmp to Dsmp and lp to Lp.
            _indicator = CreateIndicator<StochasticMomentumIndexIndicator>(param =>
            {
                param.Sig = this.sig;
                param.Sm = this.sm;
                param.Dsmp = this.dsmp;
                param.Lp = this.lp;
            });

            // Fixed reference lines at +40, -40 and 0 feed the overbought, oversold and zero
            // outputs declared above.
            SMI_OB = CreateConstantSeries(40.0);

            SMI_OS = CreateConstantSeries(-40.0);

            SMI_Zero = CreateConstantSeries(0.0);
        }

        protected override void OnCalculate(int index)
        {
            // The short signal below reuses this test with the two series swapped, which turns it
            // into the opposite crossing.
            LongSignal[index] = All.Cross(SMI, SMI_Sig, index);

            ShortSignal[index] = All.Cross(SMI_Sig, SMI, index);

            // Called last, so it runs after both signal series hold this bar's values.
            SetBuySellTriggers(index);
        }
    }
}
