/*
 * Turns the Directional Movement System indicator into long and short signals. OnInitialize builds
 * one indicator from Period and Mode, and OnCalculate reads its +DI and -DI lines at each bar
 * index. A cross of +DI over -DI gives a long signal and the opposite cross a short one, while two
 * trend triggers record which line is on top. SetBuySellTriggers then acts on those signals.
 * OnInitialize has to run before any Output getter is read, since all three getters go through the
 * indicator field.
 */
namespace SolnoTix.Algo.Data.TradingSystems
{
    using IxneDor.Algo.Interfaces;

    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Data.Indicators;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    [TradingSystem(
        "Directional Movement Index Cross System",
        "{1E0A8D2F-A5CE-4CDE-B5D9-FB7ABA7BFCDB}",
        Format = "Directional Movement Index Cross System\n" +
            "+DI (%Period%) = %PlusDI%, -DI (%Period%) = %MinusDI%\n" +
            "ADX (%Period%,%Mode%) = %ADX%",
        IsOverlay = false,
        Description = "\n" +
            "Overview\n\n" +
            "This trading system uses the Directional Movement Index to generate signals for potential trading opportunities.\n\n" +
            "The signals are generated using the following logic:\n\n" +
            "Long Entry = +DI crosses above -DI\n\n"+
            "Long Exit = +DI crosses below -DI\n\n" +
            "Short Entry = +DI crosses below -DI\n\n"+
            "Short Exit = +DI crosses above -DI\n\n")]
    public class DirectionalMovementIndexCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Assigned in OnInitialize; the three Output getters dereference it, so reading them
        /// before initialization hits a null field.
        /// </summary>
        private DirectionalMovementSystemIndicator _indicator;

        [Parameter("DMI / ADX Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        [Parameter("ADX Type", ParameterType.Enumeration, DefaultValue = DirectionalMovementSystemIndicatorMode.ADX)]
        public DirectionalMovementSystemIndicatorMode Mode { get; set; }

        [Output("+DI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries PlusDI { get { return _indicator.PlusDI; } }

        [Output("-DI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries MinusDI { get { return _indicator.MinusDI; } }

        [Output("ADX", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Teal)]
        public IIndicatorDataSeries ADX { get { return _indicator.FinalADX; } }

        [Trigger("DMI Long Trend")]
        public ITriggerDataSeries DmiLongTrend { get; set; }
        [Trigger("DMI Short Trend")]
        public ITriggerDataSeries DmiShortTrend { get; set; }

        protected override void OnInitialize() 
        {
            base.OnInitialize();
            _indicator = CreateIndicator<DirectionalMovementSystemIndicator>(i =>
            {
                i.Mode = this.Mode;
                i.Period = this.Period;
                // The ADX smoothing length reuses Period, so one parameter drives both the DI and
                // ADX lengths; with the default, both are 14.
                i.SmoothingPeriod = this.Period;
            });
        }

        protected override void OnCalculate(int index) 
        {
            // Cross is called with the same two series in both argument orders, so the long and
            // short signals are the two directions of one crossing, matching the entry rules in
            // the description.
            LongSignal[index] = All.Cross(PlusDI, MinusDI, index);
            ShortSignal[index] = All.Cross(MinusDI, PlusDI, index);
            // The comparisons are strict, so on a bar where +DI equals -DI neither trend trigger
            // is set.
            DmiLongTrend[index] = PlusDI[index] > MinusDI[index];
            DmiShortTrend[index] = PlusDI[index] < MinusDI[index];
            // Called after the signal and trend series are written for this index, so it sees the
            // current bar's values.
            SetBuySellTriggers(index);
        }
    }
}
