/*
 * Draws classic pivot levels: three resistance and three support lines derived from the
 * calculator's pivot point and the cycle's high and low, plus optional mid-levels halfway between
 * neighbouring lines. Subclasses must assign Calculator, and the pivot output itself is read
 * straight from it.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    public abstract class PivotPointsBaseIndicator : PivotPointsBaseCalculator
    {
        [Parameter("Show Mid-Levels?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo ShowMidLevels { get; set; }

        [Output("(R3)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.LightBlue)]
        public IIndicatorDataSeries Resistance3 { get; set; }

        [Output("(R3 ML)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.LightBlue)]
        public IIndicatorDataSeries ResistanceMidLevel3 { get; set; }

        [Output("(R2)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries Resistance2 { get; set; }

        [Output("(R2 ML)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries ResistanceMidLevel2 { get; set; }

        [Output("(R1)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries Resistance1 { get; set; }

        [Output("(R1 ML)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries ResistanceMidLevel1 { get; set; }

        [Output("(Pivot Point)", Style = LineStyle.Solid, Thickness = 3, Color = OutputColor.Black)]
        public IIndicatorDataSeries PivotPoint { get { return Calculator.PivotPoint; } }

        [Output("(S1 ML)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries SupportMidLevel1 { get; set; }

        [Output("(S1)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries Support1 { get; set; }

        [Output("(S2 ML)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries SupportMidLevel2 { get; set; }

        [Output("(S2)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries Support2 { get; set; }

        [Output("(S3 ML)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.LightRed)]
        public IIndicatorDataSeries SupportMidLevel3 { get; set; }

        [Output("(S3)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.LightRed)]
        public IIndicatorDataSeries Support3 { get; set; }

        protected override void OnCalculate(int index)
        {
            // The base call loads _H and _L for this index; without it, the formulas below would
            // use the values from the previous call.
            base.OnCalculate(index);

            // With pivot 100, high 110 and low 90: R1 = 200 - 90 = 110, R2 = 100 + 20 = 120, and
            // R3 = 200 + (110 - 180) = 130.
            Resistance1[index] = 2 * PivotPoint[index] - _L;
            Resistance2[index] = PivotPoint[index] + (_H - _L);
            Resistance3[index] = 2 * PivotPoint[index] + (_H - 2 * _L);

            // With the same inputs, S1 = 200 - 110 = 90, S2 = 100 - 20 = 80, and S3 = 200 - (220 -
            // 90) = 70, mirroring the resistance lines around the pivot.
            Support1[index] = 2 * PivotPoint[index] - _H;
            Support2[index] = PivotPoint[index] - (_H - _L);
            Support3[index] = 2 * PivotPoint[index] - (2 * _H - _L);

            // When ShowMidLevels is No, every mid-level is stored as NaN. With the example above
            // and mid-levels on, R1 ML = (100 + 110) / 2 = 105.
            ResistanceMidLevel1[index] = If(ShowMidLevels == YesNo.Yes, (PivotPoint[index] + Resistance1[index]) / 2, double.NaN);
            ResistanceMidLevel2[index] = If(ShowMidLevels == YesNo.Yes, (Resistance1[index] + Resistance2[index]) / 2, double.NaN);
            ResistanceMidLevel3[index] = If(ShowMidLevels == YesNo.Yes, (Resistance2[index] + Resistance3[index]) / 2, double.NaN);

            SupportMidLevel1[index] = If(ShowMidLevels == YesNo.Yes, (PivotPoint[index] + Support1[index]) / 2, double.NaN);
            SupportMidLevel2[index] = If(ShowMidLevels == YesNo.Yes, (Support1[index] + Support2[index]) / 2, double.NaN);
            SupportMidLevel3[index] = If(ShowMidLevels == YesNo.Yes, (Support2[index] + Support3[index]) / 2, double.NaN);
        }
    }
}
