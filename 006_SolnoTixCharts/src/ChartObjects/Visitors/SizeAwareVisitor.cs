/*
 * Base class for chart object visitors that need screen geometry to hit-test objects. It holds the
 * template, X and Y transformation, size and bar services, and the constructor rejects a null for
 * any of them. Horizontal and vertical levels become full-width or full-height bands two margins
 * thick. A symbol becomes a padded box around its measured text, and vector lines become a Line
 * tested by distance to the segment. SelectionMargin is the default tolerance, while the AsRect
 * variants use a margin of 1.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxneDor.Helpers;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.ChartObjects.Constants;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using Symbol = SolnoTix.Charts.ChartObjects.Implementations.Symbol;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
    public abstract class SizeAwareVisitor : ChartObjectVisitorBase
    {
        /// <summary>
        /// Click tolerance in pixels, used both for line bands and for segment distance.
        /// </summary>
        public static readonly int SelectionMargin = 5;

        protected ISizeService SizeService { get; private set; }

        protected IBarService BarService { get; private set; }
        protected ITemplateService TemplateService { get; private set; }

        protected IXTransformationService XTransformationService { get; private set; }

        protected IYTransformationService YTransformationService { get; private set; }

        protected SizeAwareVisitor(
            ITemplateService templateService,
            IXTransformationService xTransformationService,
            IYTransformationService yTransformationService,
            ISizeService sizeService,
            IBarService barService)
        {
            if (templateService == null)
                throw new ArgumentNullException("templateService");

            if (xTransformationService == null)
                throw new ArgumentNullException("xTransformationService");

            if (yTransformationService == null)
                throw new ArgumentNullException("yTransformationService");

            if (sizeService == null)
                throw new ArgumentNullException("sizeService");

            if (barService == null)
                throw new ArgumentNullException("barService");

            TemplateService = templateService;
            SizeService = sizeService;
            BarService = barService;
            XTransformationService = xTransformationService;
            YTransformationService = yTransformationService;
        }

        /// <summary>
        /// The text is measured with the symbol's own size, or the template's default size when it
        /// has none. The box is centred on the symbol's date and value and padded on every side.
        /// Example: 40×20 text at (100,200) with padding 3 gives Rectangle(77,187,46,26).
        /// </summary>
        protected Rectangle GetSymbolRect(Symbol symbol)
        {
            var text = symbol.Text;
            var size =
                TextRenderer.MeasureText(
                    text,
                    (symbol.Size ?? TemplateService.GetChartObjectTemplates().Symbol.Size).ToFont());

            var x = XTransformationService.GetScreenXByDate(symbol.Date);
            var y = YTransformationService.GetYByValue(symbol.Value).ToInt();
            return new Rectangle(
                x - SymbolConstants.ContentPadding - (size.Width/2),
                y - SymbolConstants.ContentPadding - (size.Height/2),
                size.Width + (SymbolConstants.ContentPadding*2),
                size.Height + (SymbolConstants.ContentPadding*2));
        }

        protected Rectangle GetLineAsRect(decimal value)
        {
            return GetLineRect(value, 1);
        }

        protected Rectangle GetLineRect(decimal value)
        {
            return GetLineRect(value, SelectionMargin);
        }

        protected Rectangle GetLineRect(decimal value, int margin)
        {
            // The band starts margin pixels above the level's y and is 2·margin tall. Example: y
            // 120 with margin 5 covers rows 115 to 125 across the full width.
            int y = YTransformationService.GetYByValue(value).ToInt() - margin;
            return new Rectangle(0, y, SizeService.GetWidth(), margin*2);
        }

        protected Rectangle GetVerticalLineAsRect(VerticalLine line)
        {
            return GetVerticalLineRect(line, 1);
        }

        protected Rectangle GetVerticalLineRect(VerticalLine line)
        {
            return GetVerticalLineRect(line, SelectionMargin);
        }

        protected Rectangle GetVerticalLineRect(VerticalLine line, int margin)
        {
            // Same band as for levels, turned vertical, spanning the whole height around the
            // date's screen X.
            return new Rectangle(XTransformationService.GetScreenXByDate(line.Date) - margin, 0, margin*2, SizeService.GetHeight());
        }

        protected bool IsInLineArea(VectorChartLine line, LineExtendings extending, Point clickPoint)
        {
            // The line is extended as requested before testing, so a click near the extended part
            // also counts.
            return IsInLineArea(LineExtension.ToLine(line, extending, XTransformationService, YTransformationService, SizeService), clickPoint);
        }

        protected static bool IsInLineArea(Line line, Point clickPoint)
        {
            // The test is inclusive, so exactly 5 pixels away is still a hit. When the
            // perpendicular foot falls outside the segment, the nearer end point's distance is
            // used instead.
            return line.DistanceFromSegment(clickPoint) <= SelectionMargin;
        }

        protected Line ToLine(ChannelObjectBase channelObject, IChannelObjectTemplate channelTemplate)
        {
            return ToLine(channelObject, channelTemplate, LineExtendings.None);
        }

        protected Line ToLine(ChannelObjectBase channelObject, IChannelObjectTemplate channelTemplate, LineExtendings extending)
        {
            // The template's LineSource is passed through to tell the channel object which line to
            // produce.
            return channelObject.GetLine(XTransformationService, YTransformationService, BarService, SizeService, channelTemplate.LineSource, extending);
        }

        /// <summary>
        /// An indicator without an adapter is never hit. Otherwise the primitives of every output
        /// are rebuilt on each call, and the first one containing the click returns true.
        /// </summary>
        protected bool IsInOutputArea(AlgorithmObjectBase indicator, Point clickPoint)
        {
            if (!indicator.HasAdapter)
            {
                return false;
            }

            // The click is converted to a System.Windows.Point because that is the type passed to
            // InBound.
            var point = new System.Windows.Point(clickPoint.X, clickPoint.Y);
            return indicator
                .Outputs
                .Any(
                    output => indicator
                        .CreatePrimitives(output, XTransformationService, YTransformationService, SizeService, BarService)
                        .Any(line => line.InBound(point)));
        }
    }
}
