using System;
using System.Linq;
using System.Reflection;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using Prism.Events;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.DateRuler;
using SolnoTix.Charts.Services;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Templates.Interfaces;
using Xunit;

namespace SolnoTix.Tests.Charts
{
    /// <summary>
    /// Screen coordinates of the chart (006_SolnoTixCharts): the bar service and X transformation
    /// the chart uses, read by the date cross-hair label and the regression line.
    /// </summary>
    public class ChartCoordinatesTests
    {
        /// <summary>One-minute bars, oldest first in the argument; the chart keeps them newest first.</summary>
        private static readonly DateTime Oldest = new DateTime(2024, 1, 1, 10, 0, 0);

        private readonly ITemplateService _templates;
        private readonly BarService _bars;
        private readonly XTransformationService _x;
        private readonly IPeriodService _period = Stand<IPeriodService>.Make(c => c.MethodName == "GetPeriod" ? (object)PeriodType.Min : null);
        private readonly IDisplaySettingsService _display = Stand<IDisplaySettingsService>.Make(c =>
            c.MethodName == "GetItemWidth" ? 10m : c.MethodName == "GetZoomX" ? (object)1m : null);

        public ChartCoordinatesTests()
        {
            // No right margin beyond the one bar the chart always keeps.
            _templates = Stand<ITemplateService>.Make(c => c.MethodName == "GetAppearanceTemplate"
                ? Stand<IAppearanceTemplates>.Make(a => a.MethodName == "get_Miscellaneous" ? Stand<IMiscellaneousTemplate>.Make(m => null) : null)
                : null);
            _bars = new BarService(new EventAggregator(), _templates, null);
            // 2000 px wide, bars 10 px: index 0 (the newest bar) sits at x 1990, each older bar
            // 10 px further left.
            var size = Stand<ISizeService>.Make(c => c.MethodName == "GetWidth" ? (object)2000 : null);
            _x = new XTransformationService(_bars, _period, _display, size, null, _templates);
        }

        private void SetBars(params decimal[] oldestToNewest)
        {
            _bars.SetBars(oldestToNewest.Select((c, i) => (IDataBar)new PriceBar
            {
                Date = Oldest.AddMinutes(i),
                Open = c, High = c, Low = c, Close = c
            }).Reverse().ToList());
            _x.OnPrepareForDrawing(1);
        }

        [Theory]
        [InlineData(1975, "10:01")] // over the middle bar
        [InlineData(1995, "10:03")] // one bar right of the newest bar (10:02)
        [InlineData(1960, "09:59")] // one bar left of the oldest bar (10:00)
        public void CrossHairLabelShowsTheDateUnderTheCursor(double x, string expected)
        {
            SetBars(1, 2, 3);
            var layer = new DateCrossHairLayer(Stand<IGdiService>.Make(c => null), null, null, _templates, _bars, _period, _x, _display);

            // The label's date, which Draw formats and writes; the drawing context names WPF types,
            // which don't load here.
            var date = (DateTime?)typeof(DateCrossHairLayer).GetMethod("GetCrossHairDate", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(layer, new object[] { new System.Windows.Point(x, 50) });

            Assert.Equal(expected, date?.ToString("HH:mm"));
        }

        [Fact]
        public void RegressionLineOverTwoHundredBarsFollowsTheirCloses()
        {
            // Closes rise by 1 a bar from 100 to 299: with y = close the fitted line is
            // y = 100 + x / 10 across the 0..1990 px the bars span.
            SetBars(Enumerable.Range(100, 200).Select(c => (decimal)c).ToArray());
            var y = Stand<IYTransformationService>.Make(c => c.MethodName == "GetYByValue" ? c.Args[0] : null);
            var line = new RegressionLine { StartDate = Oldest, EndDate = Oldest.AddMinutes(199) };

            var fitted = line.GetLine(_x, y, _bars, Stand<ISizeService>.Make(c => null), LineSources.Close);

            Assert.Equal(0, fitted.Point1.X);
            Assert.Equal(100, fitted.Point1.Y, 2);
            Assert.Equal(1990, fitted.Point2.X);
            Assert.Equal(299, fitted.Point2.Y, 2);
        }
    }
}
