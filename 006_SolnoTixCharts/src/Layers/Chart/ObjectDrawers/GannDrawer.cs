/*
 * Draws Gann lines, fans and grids through LineDrawerBase.Draw, filling any colour, width or style
 * the object leaves unset from the Gann templates. Each object converts itself into a screen line
 * plus an extending mode, using the x/y transformation services, the period service and the price
 * decimal places. A fan draws its major line first and then its minor lines over it. A grid draws
 * its minor lines first and then its major line last, so the major line covers them. Only the
 * major line passes the object's IsSelected flag; minor lines always pass false.
 */
namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
    using System;
    using IxneDor.Collections;
    using Charts.Drawing;
    using Charts.ChartObjects.Implementations;
    using Charts.ChartObjects.Visitors.Helpers;
    using Charts.Interfaces;

    public class GannDrawer : LineDrawerBase
    {
        private readonly IPeriodService _periodService;

        public GannDrawer(IGdiService gdiService, IModelTracker modelTracker, 
            IXTransformationService xTransformationService,
            IYTransformationService yTransformationService,
            ISizeService sizeService, IDrawingContext graphics,
            ITemplateService templateService, 
            IPeriodService periodService)
            : base(gdiService, modelTracker, xTransformationService, yTransformationService, sizeService, graphics, templateService)
        {
            // The period service is needed by every ToLine and GetMinorLines call, so a null one
            // is rejected here rather than on the first draw.
            if (periodService == null)
            {
                throw new ArgumentNullException("periodService");
            }

            _periodService = periodService;
        }

        public void Draw(GannLine gannLine)
        {
            // ToLine returns a pair: Item1 is the screen line and Item2 is the extending mode to
            // draw it with.
            var line = gannLine.ToLine(XTransformationService, _periodService, YTransformationService, PriceDecimalPlaces);
            var lineExtending = line.Item2;

            Draw(line.Item1,
                gannLine.Color ?? Templates.GannObjects.GannLine.Line.Color,
                gannLine.Width ?? Templates.GannObjects.GannLine.Line.Width,
                gannLine.Style ?? Templates.GannObjects.GannLine.Line.Style,
                lineExtending,
                gannLine.IsSelected);
        }

        public void DrawFan(GannFan gannFan)
        {
            var line = gannFan.ToLine(XTransformationService, _periodService, YTransformationService, PriceDecimalPlaces);
            var lineExtending = line.Item2;

            Draw(line.Item1,
                gannFan.Color ?? Templates.GannObjects.GannFan.MajorLine.Color,
                gannFan.Width ?? Templates.GannObjects.GannFan.MajorLine.Width,
                gannFan.Style ?? Templates.GannObjects.GannFan.MajorLine.Style,
                lineExtending,
                gannFan.IsSelected);

            // The minor-line colour, width and style are resolved once and shared by all minor
            // lines. Each fan minor line gets its own extending from GetGannFanExtending.
            var color = gannFan.MinorLineColor ?? Templates.GannObjects.GannFan.MinorLine.Color;
            var width = gannFan.MinorLineWidth ?? Templates.GannObjects.GannFan.MinorLine.Width;
            var style = gannFan.MinorLineStyle ?? Templates.GannObjects.GannFan.MinorLine.Style;

            gannFan.GetMinorLines(XTransformationService, _periodService, YTransformationService, SizeService, PriceDecimalPlaces)
                .ForEach(l => Draw(l, color, width, style, gannFan.GetGannFanExtending(l), false));
        }

        public void DrawGrid(GannGrid gannGrid)
        {
            var color = gannGrid.MinorLineColor ?? Templates.GannObjects.GannGrid.MinorLine.Color;
            var width = gannGrid.MinorLineWidth ?? Templates.GannObjects.GannGrid.MinorLine.Width;
            var style = gannGrid.MinorLineStyle ?? Templates.GannObjects.GannGrid.MinorLine.Style;

            // Unlike the fan, all grid minor lines share the grid's single Extending value. They
            // also need the size service, which ToLine does not take.
            gannGrid.GetMinorLines(XTransformationService, _periodService, YTransformationService, SizeService, PriceDecimalPlaces)
                .ForEach(l => Draw(l, color, width, style, gannGrid.Extending,false));

            // The same locals are reused for the major line once the minor lines are done. The
            // major line takes its own template fallbacks, separate from the minor ones.
            color = gannGrid.Color ?? Templates.GannObjects.GannGrid.MajorLine.Color;
            width = gannGrid.Width ?? Templates.GannObjects.GannGrid.MajorLine.Width;
            style = gannGrid.Style ?? Templates.GannObjects.GannGrid.MajorLine.Style;

            var line = gannGrid.ToLine(XTransformationService, _periodService, YTransformationService, PriceDecimalPlaces);
            var lineExtending = line.Item2;

            Draw(line.Item1, color, width ,style, lineExtending, gannGrid.IsSelected);
        }
    }
}
