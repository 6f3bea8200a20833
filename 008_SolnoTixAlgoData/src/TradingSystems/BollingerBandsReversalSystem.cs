/*
 * Reversal variant of the Bollinger Bands system, which fills ShortSetup and LongSetup from
 * one-bar and two-bar candle patterns at the bands; the base class turns these into signals and
 * triggers. The one-bar short pattern is a down bar that closes under the Upper Band after its
 * High reached that band. The two-bar form moves the band touch to the previous up bar and
 * requires the current down bar to close under that bar's Open. The long patterns mirror this at
 * the Lower Band, and either pattern alone sets the setup.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Bollinger Bands Reversal System", "{94B917E0-D926-4155-8CB8-C46E6D4682C6}",
        Format =
            "Bollinger Bands Reversal System\nUB / MB / LB (%Price%,%Period%,%MAType%,%StandardDeviations%) = %UB% / %MB% / %LB%",
        IsOverlay = true, Description = @"
Overview

This trading system uses the Bollinger Bands to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price reverses from the Lower Bollinger Band using either a 1-bar or 2-bar reversal formation.

Long 1-Bar Formation = Close price > Open price AND Close price > Lower Band AND Low price <= Lower Band

Long 2-Bar Formation = Close price > Open price AND Close price > Lower Band AND Close price > Open price 1 bar ago AND Close price 1 bar ago < Open price 1 bar ago AND Low price 1 bar ago <= Lower Band 1 bar ago


Short Signal = Price reverses from the Upper Bollinger Band using either a 1-bar or 2-bar reversal formation.

Short 1-Bar Formation = Close price < Open price AND Close price < Upper Band AND High price >= Upper Band

Short 2-Bar Formation = Close price < Open price AND Close price < Upper Band AND Close price < Open price 1 bar ago AND Close price 1 bar ago > Open price 1 bar ago AND High price 1 bar ago >= Upper Band 1 bar ago

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.
")]
    public class BollingerBandsReversalSystem : BollingerBandsSystemBase
    {
        // The Open series is needed only by this variant, so it is kept here rather than in the
        // base class.
        private IDataSeries _o;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // base.OnInitialize runs first, so C, H and L already exist when this system adds the
            // Open series.
            _o = CreateSeries(DataSeriesType.Open);
        }

        // Ref with -1 reads the value one bar before index. This is how the two-bar patterns
        // compare the current bar with the previous one.
        protected override void IntermediateCalculations(int index)
        {
            // Short Formation Bar # 1
            var shortformation1 = C[index].Less(_o[index])
                .AND(C[index].Less(UB[index]))
                .AND(H[index].GreaterOrEqual(UB[index]));

            // Short Formation Bar #2
            var shortformation2 = C[index].Less(_o[index])
                .AND(C[index].Less(UB[index]))
                .AND(C[index].Less(AnalysisTools.Ref(_o, index, -1)))
                .AND(AnalysisTools.Ref(C, index, -1).Greater(AnalysisTools.Ref(_o, index, -1)))
                .AND(AnalysisTools.Ref(H, index, -1).GreaterOrEqual(AnalysisTools.Ref(UB, index, -1)));

            // Each chained comparison yields a flag that AND combines. Testing each pattern's
            // result with Equal(1) and joining the results with OR makes the setup true when
            // either pattern matched.
            ShortSetup[index] = shortformation1.Equal(1).OR(shortformation2.Equal(1)).ToBool();

            // Long Formation Bar # 1
            var longformation1 = C[index].Greater(_o[index])
                .AND(C[index].Greater(LB[index]))
                .AND(L[index].LessOrEqual(LB[index]));

            // Long Formation Bar #2
            var longformation2 = C[index].Greater(_o[index])
                .AND(C[index].Greater(LB[index]))
                .AND(C[index].Greater(AnalysisTools.Ref(_o, index, -1)))
                .AND(AnalysisTools.Ref(C, index, -1).Less(AnalysisTools.Ref(_o, index, -1)))
                .AND(AnalysisTools.Ref(L, index, -1).LessOrEqual(AnalysisTools.Ref(LB, index, -1)));

            // Example: Open 100, Close 102, Low 97 and Lower Band 98 give Close > Open, Close >
            // band and Low <= band. The one-bar long pattern therefore sets LongSetup.
            LongSetup[index] = longformation1.Equal(1).OR(longformation2.Equal(1)).ToBool();
        }
    }
}
