/*
 * Builds the stock chart template. A single static factory creates a ChartTemplate marked as
 * predefined, fills in appearance, price-bar styles, trade labels and drawing-tool defaults, and
 * returns it. The only outside input is the pair of price up and down colors read from
 * Config.Default.Colors at call time. Those colors and two brightness-adjusted variants feed the
 * Heikin-Ashi, filled candle, Renko and point-and-figure styles; nearly every other setting is a
 * fixed literal or an inherited color constant. Every step writes into sub-objects the
 * ChartTemplate constructor already created, including at least sixteen minor lines per pitchfork
 * and Fibonacci object. Any setting not named here keeps whatever the constructor gave it.
 */
#region

using System.Drawing;
using System.Drawing.Drawing2D;
using GALVENO.UI.Helpers;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.Implementation.Bars;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.Services;

#endregion

namespace SolnoTix.UI.Business.ChartTemplates
{
    /// <summary>
    /// Unqualified color names such as ColorBlack, ColorWhite, ColorYellow, ColorGray, ColorSilver,
    /// ColorRed and ColorDeepSkyBlue are not declared in this class, so they come through the
    /// Template base it derives from. The class itself holds no fields; all of its work happens in
    /// the static Create, which needs no instance.
    /// </summary>
    internal class DefaultTemplate : Template
    {
        #region Methods

        /// <summary>
        /// Builds and returns a new template on every call, so two callers never receive the same
        /// object from one call. The configured price colors are read inside the method rather than
        /// cached, so a change to Config.Default.Colors only appears in templates created after
        /// that change. The method runs top to bottom with no branches, so the result depends only
        /// on the configuration and on what the constructor prepares.
        /// </summary>
        public static ChartTemplate Create()
        {
            // Config.Default.Colors is the single configurable input in the whole method.
            // PriceUpColor and PriceDownColor pass through SerializationHelper.ToColor before use,
            // so the configuration must hold them in a form that helper accepts.
            var colors = Config.Default.Colors;
            var priceUpColor = SerializationHelper.ToColor(colors.PriceUpColor);
            var priceDownColor = SerializationHelper.ToColor(colors.PriceDownColor);
            // Border shades come from the fill colors through ColorHelper.AdjustBrightness with
            // the same factor, .7, for both directions, so up and down borders are adjusted alike.
            // Every UpBorderColor and DownBorderColor assigned below reads from these two locals,
            // so changing the factor here changes the borders of Heikin-Ashi, filled candles and
            // Renko together.
            var upColor = ColorHelper.AdjustBrightness(priceUpColor, .7f);
            var downColor = ColorHelper.AdjustBrightness(priceDownColor, .7f);
            // The nested initializers on AppearanceTemplates and Miscellaneous assign into objects
            // the constructor already created rather than replacing them. Both must therefore be
            // non-null once the constructor returns, or this line throws. Auto-scroll starts
            // switched off in this template.
            var template = new ChartTemplate(isPredefined: true)
            {
                AppearanceTemplates =
                {
                    Miscellaneous = { IsAutoScroll = false }
                }
            };

            var crossHair = template.AppearanceTemplates.CrossHair;
            crossHair.LabelColorValue = ColorYellow;
            
            // The crosshair font is replaced with a new FontTemplate instead of being edited. Any
            // font property not listed in the initializer takes the FontTemplate default rather
            // than the value the constructor set. The same replacement pattern repeats for every
            // Font and LabelFont below, each with its own instance, so no two objects share one
            // font.
            crossHair.Font = new FontTemplate { ColorValue = "#080000", Family = @"Arial", Size = 8 };
            crossHair.Line.ColorValue = ColorBlack;
            crossHair.Line.Style = DashStyle.Solid;

            // Grid lines are the only appearance line here drawn with a dotted style; the
            // crosshair line is set to solid.
            var gridLines = template.AppearanceTemplates.GridLines;
            gridLines.ColorValue = ColorSilver;
            gridLines.Style = DashStyle.Dot;

            // The ruler gets the same Arial 8 font settings as the crosshair, built as a separate
            // instance.
            var ruler = template.AppearanceTemplates.Ruler;
            ruler.LineColorValue = ColorBlack;
            ruler.BackgroundColorValue = ColorWhite;
            ruler.Font = new FontTemplate { ColorValue = "#080000", Family = @"Arial", Size = 8 };

            // Domain backgrounds use the white constant, while the overall background and the
            // spread color are hex literals rather than inherited constants. SpreadTransparency is
            // set to 100.
            var surface = template.AppearanceTemplates.Surface;
            surface.DomainsBackgroundColorValue = ColorWhite;
            surface.SpreadColorValue = "#FF8000";
            surface.SpreadTransparency = 100;
            surface.BackgroundColorValue = "#EEEEEE";

            // Bar, OHLC, line and line-dot charts use black for both up and down, so on these
            // chart types rising and falling bars share one color and ignore the configured price
            // colors. All four use a line width of 1.
            var bar = template.ChartTypes.Bar;
            bar.UpColorValue = ColorBlack;
            bar.DownColorValue = ColorBlack;
            bar.LineWidth = 1;

            var ohlc = template.ChartTypes.OhlcBar;
            ohlc.UpColorValue = ColorBlack;
            ohlc.DownColorValue = ColorBlack;
            ohlc.LineWidth = 1;

            var line = template.ChartTypes.Line;
            line.UpColorValue = ColorBlack;
            line.DownColorValue = ColorBlack;
            line.LineWidth = 1;

            var lineDot = template.ChartTypes.LineDot;
            lineDot.UpColorValue = ColorBlack;
            lineDot.DownColorValue = ColorBlack;
            lineDot.LineWidth = 1;
            // Line-dot also paints its dots black, matching its lines.
            lineDot.DotColorValue = ColorBlack;

            // Heikin-Ashi and filled Japanese candles follow the configured price colors. Bodies
            // take the raw up and down colors, and borders take the .7-adjusted variants. These
            // are set through Color-typed properties, not the ColorValue strings used elsewhere,
            // so the converted values go in directly.
            var hack = template.ChartTypes.HeikinAshiCandlestick;
            hack.UpColor = priceUpColor;
            hack.DownColor = priceDownColor;
            hack.UpBorderColor = upColor;
            hack.DownBorderColor = downColor;
            hack.LineWidth = 1;

            var jcf = template.ChartTypes.JapaneseCandlestickFilled;
            jcf.UpColor = priceUpColor;
            jcf.DownColor = priceDownColor;
            jcf.UpBorderColor = upColor;
            jcf.DownBorderColor = downColor;
            jcf.LineWidth = 1;

            // Hollow candles, unlike the filled kind, stay black for both directions and do not
            // follow the configuration.
            var jch = template.ChartTypes.JapaneseCandlestickHollow;
            jch.UpColorValue = ColorBlack;
            jch.DownColorValue = ColorBlack;
            jch.LineWidth = 1;

            // Renko uses the same four configured colors as the filled candles, along with a box
            // size of 10 and a line width of 1.
            var renko = template.ChartTypes.Renko;
            renko.BoxSize = 10;
            renko.LineWidth = 1;
            renko.DownBorderColor = downColor;
            renko.DownColor = priceDownColor;
            renko.UpBorderColor = upColor;
            renko.UpColor = priceUpColor;

            // Point-and-figure takes only the raw fill colors. No border colors or line width are
            // assigned for it here.
            var pf = template.ChartTypes.PointFigure;
            pf.DownColor = priceDownColor;
            pf.UpColor = priceUpColor;

            // Only the font color of the CurrentRate label changes, to white; every other
            // CurrentRate setting stays as the constructor made it. The local is named balance but
            // refers to CurrentRate.
            var balance = template.LabelsTemplates.CurrentRate;
            balance.Font.ColorValue = ColorWhite;

            // Stop and limit order labels receive identical settings, so editing one block without
            // the other makes the two order kinds look different. In each, border and line share
            // one hex value, the label is gray, and the text is white Arial 8.
            var stopOrder = template.LabelsTemplates.StopOrder;
            stopOrder.BorderColorValue = "#20282C";
            stopOrder.LabelColorValue = ColorGray;
            stopOrder.Line.ColorValue = "#20282C";
            stopOrder.Font = new FontTemplate { ColorValue = ColorWhite, Family = @"Arial", Size = 8 };

            var limitOrder = template.LabelsTemplates.LimitOrder;
            limitOrder.BorderColorValue = "#20282C";
            limitOrder.LabelColorValue = ColorGray;
            limitOrder.Line.ColorValue = "#20282C";
            limitOrder.Font = new FontTemplate { ColorValue = ColorWhite, Family = @"Arial", Size = 8 };

            // Attached-order labels use a yellow label with black text, and their border and line
            // share a hex value that differs from the one on the stop and limit labels.
            var attachedOrder = template.LabelsTemplates.AttachedOrder;
            attachedOrder.BorderColorValue = "#7F7F00";
            attachedOrder.LabelColorValue = ColorYellow;
            attachedOrder.Line.ColorValue = "#7F7F00";
            attachedOrder.Font = new FontTemplate { ColorValue = ColorBlack, Family = @"Arial", Size = 8 };

            // Profit and loss borders receive the same value, so this template does not tell
            // profit from loss by border color. The line and the white font match the order
            // labels.
            var position = template.LabelsTemplates.PositionTemplate;
            position.ProfitBorderColorValue = "#20282C";
            position.LossBorderColorValue = "#20282C";
            position.Line.ColorValue = "#20282C";
            position.Font = new FontTemplate { ColorValue = ColorWhite, Family = @"Arial", Size = 8 };

            // The pitchfork shows labels, and its major line is solid with width 1. Its minor
            // lines, set below, follow a common pattern: each index gets a value equal to the
            // index, all are solid with width 1, and only indices 0 and 1 are visible.
            var andrews = template.ChartObjects.ChannelObjects.AndrewsPitchfork;
            andrews.IsLabelsVisible = true;
            andrews.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = @"Arial", Size = 8 };
            andrews.MajorLine.ColorValue = "#800080";
            andrews.MajorLine.Style = DashStyle.Solid;
            andrews.MajorLine.Width = 1;
            // MinorLines is indexed directly from 0 to 15, and nothing here adds entries. The
            // constructor must therefore provide at least sixteen, or the first missing index
            // fails. The two visible lines, 0 and 1, use a hex color that differs from the major
            // line's.
            andrews.MinorLines[0].ColorValue = "#7F007F";
            andrews.MinorLines[0].Style = DashStyle.Solid;
            andrews.MinorLines[0].Width = 1;
            andrews.MinorLines[0].Visibility = true;
            andrews.MinorLines[0].Value = 0;
            andrews.MinorLines[1].ColorValue = "#7F007F";
            andrews.MinorLines[1].Style = DashStyle.Solid;
            andrews.MinorLines[1].Width = 1;
            andrews.MinorLines[1].Visibility = true;
            andrews.MinorLines[1].Value = 1;
            // Indices 2 through 15 are hidden and reuse the major line's color. They still receive
            // values matching their index; for example, index 9 gets Value 9.
            andrews.MinorLines[2].ColorValue = "#800080";
            andrews.MinorLines[2].Style = DashStyle.Solid;
            andrews.MinorLines[2].Width = 1;
            andrews.MinorLines[2].Visibility = false;
            andrews.MinorLines[2].Value = 2;
            andrews.MinorLines[3].ColorValue = "#800080";
            andrews.MinorLines[3].Style = DashStyle.Solid;
            andrews.MinorLines[3].Width = 1;
            andrews.MinorLines[3].Visibility = false;
            andrews.MinorLines[3].Value = 3;
            andrews.MinorLines[4].ColorValue = "#800080";
            andrews.MinorLines[4].Style = DashStyle.Solid;
            andrews.MinorLines[4].Width = 1;
            andrews.MinorLines[4].Visibility = false;
            andrews.MinorLines[4].Value = 4;
            andrews.MinorLines[5].ColorValue = "#800080";
            andrews.MinorLines[5].Style = DashStyle.Solid;
            andrews.MinorLines[5].Width = 1;
            andrews.MinorLines[5].Visibility = false;
            andrews.MinorLines[5].Value = 5;
            andrews.MinorLines[6].ColorValue = "#800080";
            andrews.MinorLines[6].Style = DashStyle.Solid;
            andrews.MinorLines[6].Width = 1;
            andrews.MinorLines[6].Visibility = false;
            andrews.MinorLines[6].Value = 6;
            andrews.MinorLines[7].ColorValue = "#800080";
            andrews.MinorLines[7].Style = DashStyle.Solid;
            andrews.MinorLines[7].Width = 1;
            andrews.MinorLines[7].Visibility = false;
            andrews.MinorLines[7].Value = 7;
            andrews.MinorLines[8].ColorValue = "#800080";
            andrews.MinorLines[8].Style = DashStyle.Solid;
            andrews.MinorLines[8].Width = 1;
            andrews.MinorLines[8].Visibility = false;
            andrews.MinorLines[8].Value = 8;
            andrews.MinorLines[9].ColorValue = "#800080";
            andrews.MinorLines[9].Style = DashStyle.Solid;
            andrews.MinorLines[9].Width = 1;
            andrews.MinorLines[9].Visibility = false;
            andrews.MinorLines[9].Value = 9;
            andrews.MinorLines[10].ColorValue = "#800080";
            andrews.MinorLines[10].Style = DashStyle.Solid;
            andrews.MinorLines[10].Width = 1;
            andrews.MinorLines[10].Visibility = false;
            andrews.MinorLines[10].Value = 10;
            andrews.MinorLines[11].ColorValue = "#800080";
            andrews.MinorLines[11].Style = DashStyle.Solid;
            andrews.MinorLines[11].Width = 1;
            andrews.MinorLines[11].Visibility = false;
            andrews.MinorLines[11].Value = 11;
            andrews.MinorLines[12].ColorValue = "#800080";
            andrews.MinorLines[12].Style = DashStyle.Solid;
            andrews.MinorLines[12].Width = 1;
            andrews.MinorLines[12].Visibility = false;
            andrews.MinorLines[12].Value = 12;
            andrews.MinorLines[13].ColorValue = "#800080";
            andrews.MinorLines[13].Style = DashStyle.Solid;
            andrews.MinorLines[13].Width = 1;
            andrews.MinorLines[13].Visibility = false;
            andrews.MinorLines[13].Value = 13;
            andrews.MinorLines[14].ColorValue = "#800080";
            andrews.MinorLines[14].Style = DashStyle.Solid;
            andrews.MinorLines[14].Width = 1;
            andrews.MinorLines[14].Visibility = false;
            andrews.MinorLines[14].Value = 14;
            andrews.MinorLines[15].ColorValue = "#800080";
            andrews.MinorLines[15].Style = DashStyle.Solid;
            andrews.MinorLines[15].Width = 1;
            andrews.MinorLines[15].Visibility = false;
            andrews.MinorLines[15].Value = 15;

            // The equidistant channel is not extended and is drawn solid black at width 1. It uses
            // a property named LineExtending, while the Raff and deviation channels below use
            // Extending.
            var ec = template.ChartObjects.ChannelObjects.EquidistantChannel;
            ec.LineExtending = LineExtendings.None;
            ec.ColorValue = ColorBlack;
            ec.Style = DashStyle.Solid;
            ec.Width = 1;

            // The Raff channel is computed from close prices and extended to the right.
            var raff = template.ChartObjects.ChannelObjects.RaffRegressionChannel;
            raff.LineSource = LineSources.Close;
            raff.Extending = LineExtendings.Right;
            raff.ColorValue = "#800000";
            raff.Style = DashStyle.Solid;
            raff.Width = 1;

            // The regression line also reads close prices. No extension is assigned to it here.
            var rl = template.ChartObjects.ChannelObjects.RegressionLine;
            rl.LineSource = LineSources.Close;
            rl.ColorValue = ColorBlack;
            rl.Style = DashStyle.Solid;
            rl.Width = 1;

            // The standard error and standard deviation channels share Deviation 2, the close
            // source, right extension, solid style and width 1. They differ only in color:
            // standard error uses a hex literal, and standard deviation uses black.
            var ser = template.ChartObjects.ChannelObjects.StandardErrorChannel;
            ser.Deviation = 2;
            ser.LineSource = LineSources.Close;
            ser.Extending = LineExtendings.Right;
            ser.ColorValue = "#FF8000";
            ser.Style = DashStyle.Solid;
            ser.Width = 1;

            var sdch = template.ChartObjects.ChannelObjects.StandardDeviationChannel;
            sdch.Deviation = 2;
            sdch.LineSource = LineSources.Close;
            sdch.Extending = LineExtendings.Right;
            sdch.ColorValue = ColorBlack;
            sdch.Style = DashStyle.Solid;
            sdch.Width = 1;

            // Chart line templates take a Color through their Color property rather than a
            // ColorValue string, so Color.Black from System.Drawing is held in one local and
            // shared by all five line kinds.
            var colorBlack = Color.Black;
            var chartLines = template.ChartObjects.ChartLines;
            var horizontalLine = chartLines.HorizontalLine;
            horizontalLine.Color = colorBlack;
            horizontalLine.Style = DashStyle.Solid;

            // Trend lines are not extended. The angle variant below matches them but also gets its
            // own label font.
            var trendLine = chartLines.TrendLine;
            trendLine.LineExtending = LineExtendings.None;
            trendLine.Color = colorBlack;
            trendLine.Style = DashStyle.Solid;

            var trendLineAngle = chartLines.TrendLineByAngle;
            trendLineAngle.LineExtending = LineExtendings.None;
            trendLineAngle.Color = colorBlack;
            trendLineAngle.Style = DashStyle.Solid;
            trendLineAngle.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = @"Arial", Size = 8 };

            var verticalLine = chartLines.VerticalLine;
            verticalLine.Color = colorBlack;
            verticalLine.Style = DashStyle.Solid;

            // Freehand drawings only receive a color here.
            var freeHand = chartLines.FreeHand;
            freeHand.Color = colorBlack;

            // StringAlignment.Near places comment text at the start of its area. The fill uses the
            // yellow constant, the font is black Arial 8, and Transparency is a flag set to true.
            var comment = template.ChartObjects.Comment;
            comment.Alignment = StringAlignment.Near;
            comment.FillColorValue = ColorYellow;
            comment.Font = new FontTemplate { ColorValue = ColorBlack, Family = @"Arial", Size = 8 };
            comment.Transparency = true;

            // All six Fibonacci objects below use the same sixteen level values in index order: 0,
            // 23.6, 38.2, 50, 61.8, 76.4, 78.6, 100, 123.6, 138.2, 150, 161.8, 176.4, 178.6, 200
            // and 223.6. The major and minor lines all share one hex color. They differ mainly in
            // which indices are visible and in their extension flags, and each one indexes
            // MinorLines 0 to 15 directly.
            var fibonacciObjects = template.ChartObjects.FibonacciObjects;
            var fa = fibonacciObjects.FibonacciArc;
            fa.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = @"Arial", Size = 8 };
            fa.MajorLine.ColorValue = "#0080FF";
            fa.MajorLine.Style = DashStyle.Solid;
            fa.MajorLine.Width = 1;
            // For the arc, ten of the sixteen levels are visible: indices 1 to 5 (23.6 to 76.4)
            // and 7 to 11 (100 to 161.8). Index 0, index 6 (78.6) and indices 12 to 15 are hidden.
            fa.MinorLines[0].ColorValue = "#0080FF";
            fa.MinorLines[0].Style = DashStyle.Solid;
            fa.MinorLines[0].Width = 1;
            fa.MinorLines[0].Visibility = false;
            fa.MinorLines[0].Value = 0;
            fa.MinorLines[1].ColorValue = "#0080FF";
            fa.MinorLines[1].Style = DashStyle.Solid;
            fa.MinorLines[1].Width = 1;
            fa.MinorLines[1].Visibility = true;
            fa.MinorLines[1].Value = 23.6;
            fa.MinorLines[2].ColorValue = "#0080FF";
            fa.MinorLines[2].Style = DashStyle.Solid;
            fa.MinorLines[2].Width = 1;
            fa.MinorLines[2].Visibility = true;
            fa.MinorLines[2].Value = 38.2;
            fa.MinorLines[3].ColorValue = "#0080FF";
            fa.MinorLines[3].Style = DashStyle.Solid;
            fa.MinorLines[3].Width = 1;
            fa.MinorLines[3].Visibility = true;
            fa.MinorLines[3].Value = 50;
            fa.MinorLines[4].ColorValue = "#0080FF";
            fa.MinorLines[4].Style = DashStyle.Solid;
            fa.MinorLines[4].Width = 1;
            fa.MinorLines[4].Visibility = true;
            fa.MinorLines[4].Value = 61.8;
            fa.MinorLines[5].ColorValue = "#0080FF";
            fa.MinorLines[5].Style = DashStyle.Solid;
            fa.MinorLines[5].Width = 1;
            fa.MinorLines[5].Visibility = true;
            fa.MinorLines[5].Value = 76.4;
            fa.MinorLines[6].ColorValue = "#0080FF";
            fa.MinorLines[6].Style = DashStyle.Solid;
            fa.MinorLines[6].Width = 1;
            fa.MinorLines[6].Visibility = false;
            fa.MinorLines[6].Value = 78.6;
            fa.MinorLines[7].ColorValue = "#0080FF";
            fa.MinorLines[7].Style = DashStyle.Solid;
            fa.MinorLines[7].Width = 1;
            fa.MinorLines[7].Visibility = true;
            fa.MinorLines[7].Value = 100;
            fa.MinorLines[8].ColorValue = "#0080FF";
            fa.MinorLines[8].Style = DashStyle.Solid;
            fa.MinorLines[8].Width = 1;
            fa.MinorLines[8].Visibility = true;
            fa.MinorLines[8].Value = 123.6;
            fa.MinorLines[9].ColorValue = "#0080FF";
            fa.MinorLines[9].Style = DashStyle.Solid;
            fa.MinorLines[9].Width = 1;
            fa.MinorLines[9].Visibility = true;
            fa.MinorLines[9].Value = 138.2;
            fa.MinorLines[10].ColorValue = "#0080FF";
            fa.MinorLines[10].Style = DashStyle.Solid;
            fa.MinorLines[10].Width = 1;
            fa.MinorLines[10].Visibility = true;
            fa.MinorLines[10].Value = 150;
            fa.MinorLines[11].ColorValue = "#0080FF";
            fa.MinorLines[11].Style = DashStyle.Solid;
            fa.MinorLines[11].Width = 1;
            fa.MinorLines[11].Visibility = true;
            fa.MinorLines[11].Value = 161.8;
            fa.MinorLines[12].ColorValue = "#0080FF";
            fa.MinorLines[12].Style = DashStyle.Solid;
            fa.MinorLines[12].Width = 1;
            fa.MinorLines[12].Visibility = false;
            fa.MinorLines[12].Value = 176.4;
            fa.MinorLines[13].ColorValue = "#0080FF";
            fa.MinorLines[13].Style = DashStyle.Solid;
            fa.MinorLines[13].Width = 1;
            fa.MinorLines[13].Visibility = false;
            fa.MinorLines[13].Value = 178.6;
            fa.MinorLines[14].ColorValue = "#0080FF";
            fa.MinorLines[14].Style = DashStyle.Solid;
            fa.MinorLines[14].Width = 1;
            fa.MinorLines[14].Visibility = false;
            fa.MinorLines[14].Value = 200;
            fa.MinorLines[15].ColorValue = "#0080FF";
            fa.MinorLines[15].Style = DashStyle.Solid;
            fa.MinorLines[15].Width = 1;
            fa.MinorLines[15].Visibility = false;
            fa.MinorLines[15].Value = 223.6;
            // The arc is not drawn full, and its level labels are shown.
            fa.IsFull = false;
            fa.IsLabelsVisible = true;

            var fc = fibonacciObjects.FibonacciChannel;
            fc.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = @"Arial", Size = 8 };
            fc.MajorLine.ColorValue = "#0080FF";
            fc.MajorLine.Style = DashStyle.Solid;
            fc.MajorLine.Width = 1;
            // For the channel, seven levels are visible: indices 0 to 5 (0 to 76.4) and index 7
            // (100). Index 6 and every level above 100 are hidden.
            fc.MinorLines[0].ColorValue = "#0080FF";
            fc.MinorLines[0].Style = DashStyle.Solid;
            fc.MinorLines[0].Width = 1;
            fc.MinorLines[0].Visibility = true;
            fc.MinorLines[0].Value = 0;
            fc.MinorLines[1].ColorValue = "#0080FF";
            fc.MinorLines[1].Style = DashStyle.Solid;
            fc.MinorLines[1].Width = 1;
            fc.MinorLines[1].Visibility = true;
            fc.MinorLines[1].Value = 23.6;
            fc.MinorLines[2].ColorValue = "#0080FF";
            fc.MinorLines[2].Style = DashStyle.Solid;
            fc.MinorLines[2].Width = 1;
            fc.MinorLines[2].Visibility = true;
            fc.MinorLines[2].Value = 38.2;
            fc.MinorLines[3].ColorValue = "#0080FF";
            fc.MinorLines[3].Style = DashStyle.Solid;
            fc.MinorLines[3].Width = 1;
            fc.MinorLines[3].Visibility = true;
            fc.MinorLines[3].Value = 50;
            fc.MinorLines[4].ColorValue = "#0080FF";
            fc.MinorLines[4].Style = DashStyle.Solid;
            fc.MinorLines[4].Width = 1;
            fc.MinorLines[4].Visibility = true;
            fc.MinorLines[4].Value = 61.8;
            fc.MinorLines[5].ColorValue = "#0080FF";
            fc.MinorLines[5].Style = DashStyle.Solid;
            fc.MinorLines[5].Width = 1;
            fc.MinorLines[5].Visibility = true;
            fc.MinorLines[5].Value = 76.4;
            fc.MinorLines[6].ColorValue = "#0080FF";
            fc.MinorLines[6].Style = DashStyle.Solid;
            fc.MinorLines[6].Width = 1;
            fc.MinorLines[6].Visibility = false;
            fc.MinorLines[6].Value = 78.6;
            fc.MinorLines[7].ColorValue = "#0080FF";
            fc.MinorLines[7].Style = DashStyle.Solid;
            fc.MinorLines[7].Width = 1;
            fc.MinorLines[7].Visibility = true;
            fc.MinorLines[7].Value = 100;
            fc.MinorLines[8].ColorValue = "#0080FF";
            fc.MinorLines[8].Style = DashStyle.Solid;
            fc.MinorLines[8].Width = 1;
            fc.MinorLines[8].Visibility = false;
            fc.MinorLines[8].Value = 123.6;
            fc.MinorLines[9].ColorValue = "#0080FF";
            fc.MinorLines[9].Style = DashStyle.Solid;
            fc.MinorLines[9].Width = 1;
            fc.MinorLines[9].Visibility = false;
            fc.MinorLines[9].Value = 138.2;
            fc.MinorLines[10].ColorValue = "#0080FF";
            fc.MinorLines[10].Style = DashStyle.Solid;
            fc.MinorLines[10].Width = 1;
            fc.MinorLines[10].Visibility = false;
            fc.MinorLines[10].Value = 150;
            fc.MinorLines[11].ColorValue = "#0080FF";
            fc.MinorLines[11].Style = DashStyle.Solid;
            fc.MinorLines[11].Width = 1;
            fc.MinorLines[11].Visibility = false;
            fc.MinorLines[11].Value = 161.8;
            fc.MinorLines[12].ColorValue = "#0080FF";
            fc.MinorLines[12].Style = DashStyle.Solid;
            fc.MinorLines[12].Width = 1;
            fc.MinorLines[12].Visibility = false;
            fc.MinorLines[12].Value = 176.4;
            fc.MinorLines[13].ColorValue = "#0080FF";
            fc.MinorLines[13].Style = DashStyle.Solid;
            fc.MinorLines[13].Width = 1;
            fc.MinorLines[13].Visibility = false;
            fc.MinorLines[13].Value = 178.6;
            fc.MinorLines[14].ColorValue = "#0080FF";
            fc.MinorLines[14].Style = DashStyle.Solid;
            fc.MinorLines[14].Width = 1;
            fc.MinorLines[14].Visibility = false;
            fc.MinorLines[14].Value = 200;
            fc.MinorLines[15].ColorValue = "#0080FF";
            fc.MinorLines[15].Style = DashStyle.Solid;
            fc.MinorLines[15].Width = 1;
            fc.MinorLines[15].Visibility = false;
            fc.MinorLines[15].Value = 223.6;
            fc.IsLabelsVisible = true;
            // Channel lines extend to the right.
            fc.LinesExtending = LineExtendings.Right;

            var fe = fibonacciObjects.FibonacciExpansion;
            fe.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = @"Arial", Size = 8 };
            fe.MajorLine.ColorValue = "#0080FF";
            fe.MajorLine.Style = DashStyle.Solid;
            fe.MajorLine.Width = 1;
            // For the expansion, eight levels are visible: 0, 38.2, 50, 61.8, 76.4, 100, 150 and
            // 161.8. Unlike the arc, it shows 0, hides 23.6, and skips from 100 to 150 by hiding
            // 123.6 and 138.2.
            fe.MinorLines[0].ColorValue = "#0080FF";
            fe.MinorLines[0].Style = DashStyle.Solid;
            fe.MinorLines[0].Width = 1;
            fe.MinorLines[0].Visibility = true;
            fe.MinorLines[0].Value = 0;
            fe.MinorLines[1].ColorValue = "#0080FF";
            fe.MinorLines[1].Style = DashStyle.Solid;
            fe.MinorLines[1].Width = 1;
            fe.MinorLines[1].Visibility = false;
            fe.MinorLines[1].Value = 23.6;
            fe.MinorLines[2].ColorValue = "#0080FF";
            fe.MinorLines[2].Style = DashStyle.Solid;
            fe.MinorLines[2].Width = 1;
            fe.MinorLines[2].Visibility = true;
            fe.MinorLines[2].Value = 38.2;
            fe.MinorLines[3].ColorValue = "#0080FF";
            fe.MinorLines[3].Style = DashStyle.Solid;
            fe.MinorLines[3].Width = 1;
            fe.MinorLines[3].Visibility = true;
            fe.MinorLines[3].Value = 50;
            fe.MinorLines[4].ColorValue = "#0080FF";
            fe.MinorLines[4].Style = DashStyle.Solid;
            fe.MinorLines[4].Width = 1;
            fe.MinorLines[4].Visibility = true;
            fe.MinorLines[4].Value = 61.8;
            fe.MinorLines[5].ColorValue = "#0080FF";
            fe.MinorLines[5].Style = DashStyle.Solid;
            fe.MinorLines[5].Width = 1;
            fe.MinorLines[5].Visibility = true;
            fe.MinorLines[5].Value = 76.4;
            fe.MinorLines[6].ColorValue = "#0080FF";
            fe.MinorLines[6].Style = DashStyle.Solid;
            fe.MinorLines[6].Width = 1;
            fe.MinorLines[6].Visibility = false;
            fe.MinorLines[6].Value = 78.6;
            fe.MinorLines[7].ColorValue = "#0080FF";
            fe.MinorLines[7].Style = DashStyle.Solid;
            fe.MinorLines[7].Width = 1;
            fe.MinorLines[7].Visibility = true;
            fe.MinorLines[7].Value = 100;
            fe.MinorLines[8].ColorValue = "#0080FF";
            fe.MinorLines[8].Style = DashStyle.Solid;
            fe.MinorLines[8].Width = 1;
            fe.MinorLines[8].Visibility = false;
            fe.MinorLines[8].Value = 123.6;
            fe.MinorLines[9].ColorValue = "#0080FF";
            fe.MinorLines[9].Style = DashStyle.Solid;
            fe.MinorLines[9].Width = 1;
            fe.MinorLines[9].Visibility = false;
            fe.MinorLines[9].Value = 138.2;
            fe.MinorLines[10].ColorValue = "#0080FF";
            fe.MinorLines[10].Style = DashStyle.Solid;
            fe.MinorLines[10].Width = 1;
            fe.MinorLines[10].Visibility = true;
            fe.MinorLines[10].Value = 150;
            fe.MinorLines[11].ColorValue = "#0080FF";
            fe.MinorLines[11].Style = DashStyle.Solid;
            fe.MinorLines[11].Width = 1;
            fe.MinorLines[11].Visibility = true;
            fe.MinorLines[11].Value = 161.8;
            fe.MinorLines[12].ColorValue = "#0080FF";
            fe.MinorLines[12].Style = DashStyle.Solid;
            fe.MinorLines[12].Width = 1;
            fe.MinorLines[12].Visibility = false;
            fe.MinorLines[12].Value = 176.4;
            fe.MinorLines[13].ColorValue = "#0080FF";
            fe.MinorLines[13].Style = DashStyle.Solid;
            fe.MinorLines[13].Width = 1;
            fe.MinorLines[13].Visibility = false;
            fe.MinorLines[13].Value = 178.6;
            fe.MinorLines[14].ColorValue = "#0080FF";
            fe.MinorLines[14].Style = DashStyle.Solid;
            fe.MinorLines[14].Width = 1;
            fe.MinorLines[14].Visibility = false;
            fe.MinorLines[14].Value = 200;
            fe.MinorLines[15].ColorValue = "#0080FF";
            fe.MinorLines[15].Style = DashStyle.Solid;
            fe.MinorLines[15].Width = 1;
            fe.MinorLines[15].Visibility = false;
            fe.MinorLines[15].Value = 223.6;
            // Lines extend to the right, while PercentsExtending and PricesExtending are both set
            // to LeftRight.
            fe.LinesExtending = LineExtendings.Right;
            fe.PercentsExtending = LineExtendings.LeftRight;
            fe.PricesExtending = LineExtendings.LeftRight;

            var ff = fibonacciObjects.FibonacciFan;
            ff.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = @"Arial", Size = 8 };
            ff.MajorLine.ColorValue = "#0080FF";
            ff.MajorLine.Style = DashStyle.Solid;
            ff.MajorLine.Width = 1;
            // For the fan, six levels are visible: 0, 38.2, 50, 61.8, 76.4 and 100. Everything
            // above 100 is hidden, as are 23.6 and 78.6.
            ff.MinorLines[0].ColorValue = "#0080FF";
            ff.MinorLines[0].Style = DashStyle.Solid;
            ff.MinorLines[0].Width = 1;
            ff.MinorLines[0].Visibility = true;
            ff.MinorLines[0].Value = 0;
            ff.MinorLines[1].ColorValue = "#0080FF";
            ff.MinorLines[1].Style = DashStyle.Solid;
            ff.MinorLines[1].Width = 1;
            ff.MinorLines[1].Visibility = false;
            ff.MinorLines[1].Value = 23.6;
            ff.MinorLines[2].ColorValue = "#0080FF";
            ff.MinorLines[2].Style = DashStyle.Solid;
            ff.MinorLines[2].Width = 1;
            ff.MinorLines[2].Visibility = true;
            ff.MinorLines[2].Value = 38.2;
            ff.MinorLines[3].ColorValue = "#0080FF";
            ff.MinorLines[3].Style = DashStyle.Solid;
            ff.MinorLines[3].Width = 1;
            ff.MinorLines[3].Visibility = true;
            ff.MinorLines[3].Value = 50;
            ff.MinorLines[4].ColorValue = "#0080FF";
            ff.MinorLines[4].Style = DashStyle.Solid;
            ff.MinorLines[4].Width = 1;
            ff.MinorLines[4].Visibility = true;
            ff.MinorLines[4].Value = 61.8;
            ff.MinorLines[5].ColorValue = "#0080FF";
            ff.MinorLines[5].Style = DashStyle.Solid;
            ff.MinorLines[5].Width = 1;
            ff.MinorLines[5].Visibility = true;
            ff.MinorLines[5].Value = 76.4;
            ff.MinorLines[6].ColorValue = "#0080FF";
            ff.MinorLines[6].Style = DashStyle.Solid;
            ff.MinorLines[6].Width = 1;
            ff.MinorLines[6].Visibility = false;
            ff.MinorLines[6].Value = 78.6;
            ff.MinorLines[7].ColorValue = "#0080FF";
            ff.MinorLines[7].Style = DashStyle.Solid;
            ff.MinorLines[7].Width = 1;
            ff.MinorLines[7].Visibility = true;
            ff.MinorLines[7].Value = 100;
            ff.MinorLines[8].ColorValue = "#0080FF";
            ff.MinorLines[8].Style = DashStyle.Solid;
            ff.MinorLines[8].Width = 1;
            ff.MinorLines[8].Visibility = false;
            ff.MinorLines[8].Value = 123.6;
            ff.MinorLines[9].ColorValue = "#0080FF";
            ff.MinorLines[9].Style = DashStyle.Solid;
            ff.MinorLines[9].Width = 1;
            ff.MinorLines[9].Visibility = false;
            ff.MinorLines[9].Value = 138.2;
            ff.MinorLines[10].ColorValue = "#0080FF";
            ff.MinorLines[10].Style = DashStyle.Solid;
            ff.MinorLines[10].Width = 1;
            ff.MinorLines[10].Visibility = false;
            ff.MinorLines[10].Value = 150;
            ff.MinorLines[11].ColorValue = "#0080FF";
            ff.MinorLines[11].Style = DashStyle.Solid;
            ff.MinorLines[11].Width = 1;
            ff.MinorLines[11].Visibility = false;
            ff.MinorLines[11].Value = 161.8;
            ff.MinorLines[12].ColorValue = "#0080FF";
            ff.MinorLines[12].Style = DashStyle.Solid;
            ff.MinorLines[12].Width = 1;
            ff.MinorLines[12].Visibility = false;
            ff.MinorLines[12].Value = 176.4;
            ff.MinorLines[13].ColorValue = "#0080FF";
            ff.MinorLines[13].Style = DashStyle.Solid;
            ff.MinorLines[13].Width = 1;
            ff.MinorLines[13].Visibility = false;
            ff.MinorLines[13].Value = 178.6;
            ff.MinorLines[14].ColorValue = "#0080FF";
            ff.MinorLines[14].Style = DashStyle.Solid;
            ff.MinorLines[14].Width = 1;
            ff.MinorLines[14].Visibility = false;
            ff.MinorLines[14].Value = 200;
            ff.MinorLines[15].ColorValue = "#0080FF";
            ff.MinorLines[15].Style = DashStyle.Solid;
            ff.MinorLines[15].Width = 1;
            ff.MinorLines[15].Visibility = false;
            ff.MinorLines[15].Value = 223.6;
            // Fan labels are shown, and IsExtendLines is off.
            ff.IsLabelsVisible = true;
            ff.IsExtendLines = false;

            var fr = fibonacciObjects.FibonacciRetracement;
            fr.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = @"Arial", Size = 8 };
            fr.MajorLine.ColorValue = "#0080FF";
            fr.MajorLine.Style = DashStyle.Solid;
            fr.MajorLine.Width = 1;
            // Retracement minor lines receive only a color, a visibility and a value; their
            // per-level Style and Width are not assigned here, so those come from the constructor.
            // Thirteen levels are visible: every index except 6 (78.6), 13 (178.6) and 15 (223.6).
            fr.MinorLines[0].ColorValue = "#0080FF";
            fr.MinorLines[0].Visibility = true;
            fr.MinorLines[0].Value = 0;
            fr.MinorLines[1].ColorValue = "#0080FF";
            fr.MinorLines[1].Visibility = true;
            fr.MinorLines[1].Value = 23.6;
            fr.MinorLines[2].ColorValue = "#0080FF";
            fr.MinorLines[2].Visibility = true;
            fr.MinorLines[2].Value = 38.2;
            fr.MinorLines[3].ColorValue = "#0080FF";
            fr.MinorLines[3].Visibility = true;
            fr.MinorLines[3].Value = 50;
            fr.MinorLines[4].ColorValue = "#0080FF";
            fr.MinorLines[4].Visibility = true;
            fr.MinorLines[4].Value = 61.8;
            fr.MinorLines[5].ColorValue = "#0080FF";
            fr.MinorLines[5].Visibility = true;
            fr.MinorLines[5].Value = 76.4;
            fr.MinorLines[6].ColorValue = "#0080FF";
            fr.MinorLines[6].Visibility = false;
            fr.MinorLines[6].Value = 78.6;
            fr.MinorLines[7].ColorValue = "#0080FF";
            fr.MinorLines[7].Visibility = true;
            fr.MinorLines[7].Value = 100;
            fr.MinorLines[8].ColorValue = "#0080FF";
            fr.MinorLines[8].Visibility = true;
            fr.MinorLines[8].Value = 123.6;
            fr.MinorLines[9].ColorValue = "#0080FF";
            fr.MinorLines[9].Visibility = true;
            fr.MinorLines[9].Value = 138.2;
            fr.MinorLines[10].ColorValue = "#0080FF";
            fr.MinorLines[10].Visibility = true;
            fr.MinorLines[10].Value = 150;
            fr.MinorLines[11].ColorValue = "#0080FF";
            fr.MinorLines[11].Visibility = true;
            fr.MinorLines[11].Value = 161.8;
            fr.MinorLines[12].ColorValue = "#0080FF";
            fr.MinorLines[12].Visibility = true;
            fr.MinorLines[12].Value = 176.4;
            fr.MinorLines[13].ColorValue = "#0080FF";
            fr.MinorLines[13].Visibility = false;
            fr.MinorLines[13].Value = 178.6;
            fr.MinorLines[14].ColorValue = "#0080FF";
            fr.MinorLines[14].Visibility = true;
            fr.MinorLines[14].Value = 200;
            fr.MinorLines[15].ColorValue = "#0080FF";
            fr.MinorLines[15].Visibility = false;
            fr.MinorLines[15].Value = 223.6;
            // Retracement lines are not extended, while the percent and price extensions are
            // LeftRight, the same as for the expansion.
            fr.LinesExtending = LineExtendings.None;
            fr.PercentsExtending = LineExtendings.LeftRight;
            fr.PricesExtending = LineExtendings.LeftRight;

            var fte = fibonacciObjects.FibonacciTimeExtension;
            fte.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = @"Arial", Size = 8 };
            fte.MajorLine.ColorValue = "#0080FF";
            fte.MajorLine.Style = DashStyle.Solid;
            fte.MajorLine.Width = 1;
            // The time extension shows the same thirteen levels as the retracement, hiding only
            // indices 6, 13 and 15. Style and Width are assigned for indices 0 to 11; indices 12
            // to 15 receive only a color, a visibility and a value.
            fte.MinorLines[0].ColorValue = "#0080FF";
            fte.MinorLines[0].Style = DashStyle.Solid;
            fte.MinorLines[0].Width = 1;
            fte.MinorLines[0].Visibility = true;
            fte.MinorLines[0].Value = 0;
            fte.MinorLines[1].ColorValue = "#0080FF";
            fte.MinorLines[1].Style = DashStyle.Solid;
            fte.MinorLines[1].Width = 1;
            fte.MinorLines[1].Visibility = true;
            fte.MinorLines[1].Value = 23.6;
            fte.MinorLines[2].ColorValue = "#0080FF";
            fte.MinorLines[2].Style = DashStyle.Solid;
            fte.MinorLines[2].Width = 1;
            fte.MinorLines[2].Visibility = true;
            fte.MinorLines[2].Value = 38.2;
            fte.MinorLines[3].ColorValue = "#0080FF";
            fte.MinorLines[3].Style = DashStyle.Solid;
            fte.MinorLines[3].Width = 1;
            fte.MinorLines[3].Visibility = true;
            fte.MinorLines[3].Value = 50;
            fte.MinorLines[4].ColorValue = "#0080FF";
            fte.MinorLines[4].Style = DashStyle.Solid;
            fte.MinorLines[4].Width = 1;
            fte.MinorLines[4].Visibility = true;
            fte.MinorLines[4].Value = 61.8;
            fte.MinorLines[5].ColorValue = "#0080FF";
            fte.MinorLines[5].Style = DashStyle.Solid;
            fte.MinorLines[5].Width = 1;
            fte.MinorLines[5].Visibility = true;
            fte.MinorLines[5].Value = 76.4;
            fte.MinorLines[6].ColorValue = "#0080FF";
            fte.MinorLines[6].Style = DashStyle.Solid;
            fte.MinorLines[6].Width = 1;
            fte.MinorLines[6].Visibility = false;
            fte.MinorLines[6].Value = 78.6;
            fte.MinorLines[7].ColorValue = "#0080FF";
            fte.MinorLines[7].Style = DashStyle.Solid;
            fte.MinorLines[7].Width = 1;
            fte.MinorLines[7].Visibility = true;
            fte.MinorLines[7].Value = 100;
            fte.MinorLines[8].ColorValue = "#0080FF";
            fte.MinorLines[8].Style = DashStyle.Solid;
            fte.MinorLines[8].Width = 1;
            fte.MinorLines[8].Visibility = true;
            fte.MinorLines[8].Value = 123.6;
            fte.MinorLines[9].ColorValue = "#0080FF";
            fte.MinorLines[9].Style = DashStyle.Solid;
            fte.MinorLines[9].Width = 1;
            fte.MinorLines[9].Visibility = true;
            fte.MinorLines[9].Value = 138.2;
            fte.MinorLines[10].ColorValue = "#0080FF";
            fte.MinorLines[10].Style = DashStyle.Solid;
            fte.MinorLines[10].Width = 1;
            fte.MinorLines[10].Visibility = true;
            fte.MinorLines[10].Value = 150;
            fte.MinorLines[11].ColorValue = "#0080FF";
            fte.MinorLines[11].Style = DashStyle.Solid;
            fte.MinorLines[11].Width = 1;
            fte.MinorLines[11].Visibility = true;
            fte.MinorLines[11].Value = 161.8;
            fte.MinorLines[12].ColorValue = "#0080FF";
            fte.MinorLines[12].Visibility = true;
            fte.MinorLines[12].Value = 176.4;
            fte.MinorLines[13].ColorValue = "#0080FF";
            fte.MinorLines[13].Visibility = false;
            fte.MinorLines[13].Value = 178.6;
            fte.MinorLines[14].ColorValue = "#0080FF";
            fte.MinorLines[14].Visibility = true;
            fte.MinorLines[14].Value = 200;
            fte.MinorLines[15].ColorValue = "#0080FF";
            fte.MinorLines[15].Visibility = false;
            fte.MinorLines[15].Value = 223.6;
            // Time extension labels are shown.
            fte.IsLabelsVisible = true;

            // The Gann line, grid and fan share one hex color and a solid style. Width 1 is
            // assigned to the Gann line and to the minor lines of the grid and fan.
            var gannLine = template.ChartObjects.GannObjects.GannLine.Line;
            gannLine.ColorValue = "#008040";
            gannLine.Style = DashStyle.Solid;
            gannLine.Width = 1;

            var grid = template.ChartObjects.GannObjects.GannGrid;
            grid.MinorLine.ColorValue = "#008040";
            grid.MinorLine.Style = DashStyle.Solid;
            grid.MinorLine.Width = 1;
            grid.MajorLine.ColorValue = "#008040";
            grid.MajorLine.Style = DashStyle.Solid;

            var fan = template.ChartObjects.GannObjects.GannFan;
            fan.MinorLine.ColorValue = "#008040";
            fan.MinorLine.Style = DashStyle.Solid;
            fan.MinorLine.Width = 1;
            fan.MajorLine.ColorValue = "#008040";
            fan.MajorLine.Style = DashStyle.Solid;

            // Each labeled shape gets a solid width-1 border, a fill, a black Arial 8 label font
            // and visible labels. The fill strings have eight hex digits, while the border strings
            // written as literals have six.
            var ellipse = template.ChartObjects.LabeledChartShapes.EllipseTemplate;
            ellipse.BorderColorValue = ColorDeepSkyBlue;
            ellipse.BorderStyle = DashStyle.Solid;
            ellipse.BorderWidth = 1;
            ellipse.FillColorValue = "#807DA5FF";
            ellipse.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = @"Arial", Size = 8 };
            ellipse.LabelVisiblity = true;

            // The parallelogram follows the same pattern as the ellipse, with a border given as a
            // hex literal instead of an inherited constant.
            var parallelogram = template.ChartObjects.LabeledChartShapes.ParallelogramTemplate;
            parallelogram.BorderColorValue = "#CECE00";
            parallelogram.BorderStyle = DashStyle.Solid;
            parallelogram.BorderWidth = 1;
            parallelogram.FillColorValue = "#80FFFF80";
            parallelogram.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = @"Arial", Size = 8 };
            parallelogram.LabelVisiblity = true;

            // The triangle's border uses the red constant, and its fill is again an eight-digit
            // hex string.
            var triangle = template.ChartObjects.LabeledChartShapes.TriangleTemplate;
            triangle.BorderColorValue = ColorRed;
            triangle.BorderStyle = DashStyle.Solid;
            triangle.BorderWidth = 1;
            triangle.FillColorValue = "#80FF8080";
            triangle.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = @"Arial", Size = 8 };
            triangle.LabelVisiblity = true;

            // Chart symbols use the red constant and the Normal size.
            var symbol = template.ChartObjects.Symbol;
            symbol.ColorValue = ColorRed;
            symbol.Size = SymbolSize.Normal;

            // The template is returned with no further checks, and any property not assigned above
            // keeps its constructor value.
            return template;
        }

        #endregion
    }
}
