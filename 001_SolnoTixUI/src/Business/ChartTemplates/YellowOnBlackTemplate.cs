/*
 * Builds one fully populated chart style with a black drawing surface, white axes and labels, and
 * yellow price series, exposed as a single static factory on a Template subclass. Create
 * constructs a CIChart, then walks its nested template tree in a fixed order: appearance, chart
 * types, price and order labels, then drawing objects. It overwrites individual properties and
 * returns that same instance. Names such as ColorWhite, ColorBlack, ColorYellow, ColorGray,
 * ColorRed and ColorSilver are not declared in this class, so they resolve from the Template base.
 * Each call builds its own chart and its own fonts, and no state is kept between calls.
 */
using GALVENO.UI.Helpers.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;

using CIChart = SolnoTix.Charts.Templates.Implementation.ChartTemplate;
using FontTemplate = SolnoTix.Charts.Templates.Implementation.FontTemplate;

namespace SolnoTix.UI.Business.ChartTemplates
{
    /// <summary>
    /// Defines implementation of the black yellow template.
    /// </summary>
    internal class YellowOnBlackTemplate : Template
    {
        #region Methods

        /// <summary>
        /// Creates new black yellow template.
        /// </summary>
        /// <returns>Black yellow template.</returns>
        public static CIChart Create()
        {
            // One label font is built up front and reused by reference-free name later. It goes to
            // TrendLine.LabelFont and to the ellipse, parallelogram and triangle label fonts. The
            // same value therefore reaches four properties. If FontTemplate is a reference type,
            // changing the font of one of those objects through its existing instance would also
            // change the other three within this result. Assigning a new font replaces only that
            // one. Each Create call makes a fresh defaultChartFont, so nothing is shared across
            // results.
            var defaultChartFont = new FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
            // Every property this method does not touch keeps whatever value this constructor call
            // supplies. Several later lines also depend on the constructor having created nested
            // objects. These include the MinorLines collections with at least sixteen entries
            // each, CurrentRate.Font, TrendLineByAngle.LabelFont and every Line sub-object. Those
            // lines dereference or index them instead of assigning new ones. If any were null or
            // shorter, Create would throw partway through and return nothing.
            var result = new CIChart(true);

            // Auto scrolling is switched off for charts built from this template. The rest of the
            // method deals only with colors, line styles, fonts and drawing-object defaults, so
            // this is the single behavioral switch in the Miscellaneous group.
            result.AppearanceTemplates.Miscellaneous.IsAutoScroll = false;
            // The crosshair label is painted white and its font is black (next line). That keeps
            // the label text readable against the white label fill, while the crosshair line and
            // border are also white against the black surface set further down.
            result.AppearanceTemplates.CrossHair.LabelColorValue = ColorWhite;
            // Like every FontTemplate created in this method, this one uses family "Arial" at size
            // 8. Only the color differs between fonts. If the default typeface changes, every `new
            // FontTemplate` initializer in Create must be edited, because there is no shared font
            // constant apart from defaultChartFont.
            result.AppearanceTemplates.CrossHair.Font = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            result.AppearanceTemplates.CrossHair.Line.ColorValue = ColorWhite;
            result.AppearanceTemplates.CrossHair.Line.Style = DashStyle.Solid;
            result.AppearanceTemplates.CrossHair.BorderColorValue = ColorWhite;
            // Grid lines are the only appearance element given a literal hex color instead of one
            // of the inherited color names. They use the Dot style, so together with the Fibonacci
            // major lines they are the only dotted lines in the template. Every other DashStyle
            // assigned in Create is Solid.
            result.AppearanceTemplates.GridLines.ColorValue = "#778899";
            result.AppearanceTemplates.GridLines.Style = DashStyle.Dot;
            // The ruler repeats the scheme used throughout: white line, black background and white
            // Arial 8 text. It matches the surface backgrounds set just below, so the scale area
            // does not stand out from the plot area.
            result.AppearanceTemplates.Ruler.LineColorValue = ColorWhite;
            result.AppearanceTemplates.Ruler.BackgroundColorValue = ColorBlack;
            result.AppearanceTemplates.Ruler.Font = new FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
            // Both the domains background and the overall surface background are set to black.
            // These are separate properties, and changing only one would leave the other at its
            // black value, which can produce visible seams between panes.
            result.AppearanceTemplates.Surface.DomainsBackgroundColorValue = ColorBlack;
            result.AppearanceTemplates.Surface.SpreadColorValue = ColorWhite;
            // The spread is drawn white, with its transparency property set to 100. The scale of
            // that number (whether 100 means opaque or fully transparent) is defined by the
            // Surface template, not here. Check it before changing the value.
            result.AppearanceTemplates.Surface.SpreadTransparency = 100;
            result.AppearanceTemplates.Surface.BackgroundColorValue = ColorBlack;
            // Bar, OHLC bar, line and line-with-dots series all get yellow for both up and down.
            // For these four chart types, direction is therefore not shown by color. Each also
            // gets LineWidth 1. To make rising and falling periods distinguishable, change the
            // DownColorValue lines in each pair.
            result.ChartTypes.Bar.UpColorValue = ColorYellow;
            result.ChartTypes.Bar.DownColorValue = ColorYellow;
            result.ChartTypes.Bar.LineWidth = 1;
            result.ChartTypes.OhlcBar.UpColorValue = ColorYellow;
            result.ChartTypes.OhlcBar.DownColorValue = ColorYellow;
            result.ChartTypes.OhlcBar.LineWidth = 1;
            result.ChartTypes.Line.UpColorValue = ColorYellow;
            result.ChartTypes.Line.DownColorValue = ColorYellow;
            result.ChartTypes.Line.LineWidth = 1;
            // The line-with-dots type has an extra DotColorValue, also yellow, so the markers
            // blend with the line. It is the only chart type here with a dot color.
            result.ChartTypes.LineDot.UpColorValue = ColorYellow;
            result.ChartTypes.LineDot.DownColorValue = ColorYellow;
            result.ChartTypes.LineDot.LineWidth = 1;
            result.ChartTypes.LineDot.DotColorValue = ColorYellow;
            // Heikin Ashi candles separate direction by body fill: up bodies are black
            // (hollow-looking on the black surface) and down bodies are white. Both get a yellow
            // border so the black up bodies remain visible at all. Dropping the UpBorderColorValue
            // assignment would leave up candles with whatever border the constructor set, possibly
            // invisible against black.
            result.ChartTypes.HeikinAshiCandlestick.UpColorValue = ColorBlack;
            result.ChartTypes.HeikinAshiCandlestick.DownColorValue = ColorWhite;
            result.ChartTypes.HeikinAshiCandlestick.UpBorderColorValue = ColorYellow;
            result.ChartTypes.HeikinAshiCandlestick.DownBorderColorValue = ColorYellow;
            result.ChartTypes.HeikinAshiCandlestick.LineWidth = 1;
            // Filled Japanese candlesticks use exactly the same four colors as Heikin Ashi above:
            // black up body, white down body, yellow borders on both, width 1. Keep the two blocks
            // in step if the scheme changes, because nothing links them.
            result.ChartTypes.JapaneseCandlestickFilled.UpColorValue = ColorBlack;
            result.ChartTypes.JapaneseCandlestickFilled.DownColorValue = ColorWhite;
            result.ChartTypes.JapaneseCandlestickFilled.UpBorderColorValue = ColorYellow;
            result.ChartTypes.JapaneseCandlestickFilled.DownBorderColorValue = ColorYellow;
            result.ChartTypes.JapaneseCandlestickFilled.LineWidth = 1;
            // Hollow candlesticks differ from the filled kind: up is yellow and down is white. No
            // border colors are assigned for this type, so its borders come from the constructor.
            result.ChartTypes.JapaneseCandlestickHollow.UpColorValue = ColorYellow;
            result.ChartTypes.JapaneseCandlestickHollow.DownColorValue = ColorWhite;
            result.ChartTypes.JapaneseCandlestickHollow.LineWidth = 1;
            // Renko gets BoxSize 10 plus the same black/white fill and yellow border scheme as the
            // candle types. BoxSize is the only non-color, non-width chart-type setting in the
            // method. Its unit is defined by the Renko template.
            result.ChartTypes.Renko.BoxSize = 10;
            result.ChartTypes.Renko.LineWidth = 1;
            result.ChartTypes.Renko.DownBorderColorValue = ColorYellow;
            result.ChartTypes.Renko.DownColorValue = ColorWhite;
            result.ChartTypes.Renko.UpBorderColorValue = ColorYellow;
            result.ChartTypes.Renko.UpColorValue = ColorBlack;
            // Point and figure uses white for down and yellow for up. No line width is set for it,
            // so its width stays at the constructor's value.
            result.ChartTypes.PointFigure.DownColorValue = ColorWhite;
            result.ChartTypes.PointFigure.UpColorValue = ColorYellow;
            // A chained assignment works right to left. Color.White goes to LabelColor, the same
            // value to Line.Color, then to BorderColor. In C# the value of an assignment
            // expression is the assigned value, so all three receive Color.White without reading a
            // getter back. Unlike the neighbouring lines, this one uses System.Drawing.Color
            // properties rather than the string-based ColorValue ones.
            result.LabelsTemplates.CurrentRate.BorderColor = result.LabelsTemplates.CurrentRate.Line.Color = result.LabelsTemplates.CurrentRate.LabelColor = Color.White;
            // The current-rate label keeps its existing Font object and only its color is changed
            // to black, giving black text on the white label set above. This relies on
            // CurrentRate.Font already being non-null after construction. The order and
            // pending-order labels below instead receive brand-new FontTemplate instances.
            result.LabelsTemplates.CurrentRate.Font.ColorValue = ColorBlack;
            // Stop and limit order labels share one look: white border and line, gray label fill,
            // and white Arial 8 text. The two blocks are written out separately, so a change to
            // one order type must be repeated for the other if they should stay alike.
            result.LabelsTemplates.StopOrder.BorderColorValue = ColorWhite;
            result.LabelsTemplates.StopOrder.LabelColorValue = ColorGray;
            result.LabelsTemplates.StopOrder.Line.ColorValue = ColorWhite;
            result.LabelsTemplates.StopOrder.Font = new FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
            result.LabelsTemplates.LimitOrder.BorderColorValue = ColorWhite;
            result.LabelsTemplates.LimitOrder.LabelColorValue = ColorGray;
            result.LabelsTemplates.LimitOrder.Line.ColorValue = ColorWhite;
            result.LabelsTemplates.LimitOrder.Font = new FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
            // Attached orders are styled apart from stop and limit orders. Border and line use a
            // literal hex string, the label fill is yellow, and the text is black rather than
            // white. This makes them the only order labels with dark text.
            result.LabelsTemplates.AttachedOrder.BorderColorValue = "#7F7F00";
            result.LabelsTemplates.AttachedOrder.LabelColorValue = ColorYellow;
            result.LabelsTemplates.AttachedOrder.Line.ColorValue = "#7F7F00";
            result.LabelsTemplates.AttachedOrder.Font = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            // Profit and loss borders are both white, so position labels do not signal profit
            // versus loss through border color under this template. The line and font are white
            // too. No label fill color is set for positions, so that comes from the constructor.
            result.LabelsTemplates.PositionTemplate.ProfitBorderColorValue = ColorWhite;
            result.LabelsTemplates.PositionTemplate.LossBorderColorValue = ColorWhite;
            result.LabelsTemplates.PositionTemplate.Line.ColorValue = ColorWhite;
            result.LabelsTemplates.PositionTemplate.Font = new FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
            // Andrews pitchfork labels are made visible, and the label font, major line and every
            // minor line use the same literal hex color. Each is solid and width 1, so the whole
            // tool draws in one color.
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.IsLabelsVisible = true;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.LabelFont = new FontTemplate { ColorValue = "#0000FF", Family = "Arial", Size = 8 };
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Width = 1;
            // The pitchfork's sixteen minor-line slots are indexed 0 through 15, and each slot's
            // Value is set equal to its index. Only slots 0 and 1 (values 0 and 1) are made
            // visible. Slots 2–15 are configured but hidden, so a user can switch them on with
            // color, style and width already in place. Adding a seventeenth slot needs the
            // collection itself to be larger.
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Visibility = true;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Value = 0;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Visibility = true;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Value = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Width = 1;
            // From here to index 15 the pitchfork slots differ from one another only in Value and
            // all have Visibility false. For example, slot 7 gets Value 7. Turning one on changes
            // how many pitchfork lines appear by default, with no other edit needed.
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Value = 2;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Value = 3;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Value = 4;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Value = 5;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Value = 6;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Value = 7;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Value = 8;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Value = 9;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Value = 10;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Value = 11;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Value = 12;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Value = 13;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Value = 14;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Width = 1;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Visibility = false;
            result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Value = 15;
            // Equidistant channel lines extend to the right. They use the same hex color, Solid
            // style and width 1 as the pitchfork. This template names its extension property
            // LineExtending. The regression-based channels below use a property called Extending,
            // so copy the matching name when editing either block.
            result.ChartObjects.ChannelObjects.EquidistantChannel.LineExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            result.ChartObjects.ChannelObjects.EquidistantChannel.ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.EquidistantChannel.Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.EquidistantChannel.Width = 1;
            // The Raff regression channel computes from Close values and extends right. The
            // LineSources and LineExtendings enums are referred to through a partly qualified
            // namespace path because no using directive imports them.
            result.ChartObjects.ChannelObjects.RaffRegressionChannel.LineSource = Charts.ChartObjects.Implementations.Enums.LineSources.Close;
            result.ChartObjects.ChannelObjects.RaffRegressionChannel.Extending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            result.ChartObjects.ChannelObjects.RaffRegressionChannel.ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.RaffRegressionChannel.Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.RaffRegressionChannel.Width = 1;
            // The regression line gets a Close line source but no extension setting, unlike the
            // channels around it. Its extension is left at the constructor's value.
            result.ChartObjects.ChannelObjects.RegressionLine.LineSource = Charts.ChartObjects.Implementations.Enums.LineSources.Close;
            result.ChartObjects.ChannelObjects.RegressionLine.ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.RegressionLine.Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.RegressionLine.Width = 1;
            // The standard error channel and the standard deviation channel below are configured
            // identically: Deviation 2, Close source, right extension, one hex color, solid, width
            // 1. The Deviation value is a plain multiplier setting on the template. Its meaning in
            // drawing is defined where the channel is rendered.
            result.ChartObjects.ChannelObjects.StandardErrorChannel.Deviation = 2;
            result.ChartObjects.ChannelObjects.StandardErrorChannel.LineSource = Charts.ChartObjects.Implementations.Enums.LineSources.Close;
            result.ChartObjects.ChannelObjects.StandardErrorChannel.Extending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            result.ChartObjects.ChannelObjects.StandardErrorChannel.ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.StandardErrorChannel.Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.StandardErrorChannel.Width = 1;
            // A second identical block, kept separate from the standard error one. Changing
            // Deviation for one channel type does not affect the other.
            result.ChartObjects.ChannelObjects.StandardDeviationChannel.Deviation = 2;
            result.ChartObjects.ChannelObjects.StandardDeviationChannel.LineSource = Charts.ChartObjects.Implementations.Enums.LineSources.Close;
            result.ChartObjects.ChannelObjects.StandardDeviationChannel.Extending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            result.ChartObjects.ChannelObjects.StandardDeviationChannel.ColorValue = "#0000FF";
            result.ChartObjects.ChannelObjects.StandardDeviationChannel.Style = DashStyle.Solid;
            result.ChartObjects.ChannelObjects.StandardDeviationChannel.Width = 1;
            // ColorRed is converted once to a System.Drawing.Color through
            // SerializationHelper.ToColor, then reused for the horizontal, trend, angled-trend and
            // vertical lines. Color is a struct, so each property receives its own copy. A later
            // change to one line's color cannot leak into the others. Any failure of that
            // conversion would surface here before the chart-line block runs.
            Color chartLineColor = SerializationHelper.ToColor(ColorRed);
            result.ChartObjects.ChartLines.HorizontalLine.Color = chartLineColor;
            result.ChartObjects.ChartLines.HorizontalLine.Style = DashStyle.Solid;
            result.ChartObjects.ChartLines.HorizontalLine.Width = 1;
            // Trend lines extend right and use the shared red color, Solid style and width 1.
            // Their label font is defaultChartFont, the white Arial 8 font built at the top.
            result.ChartObjects.ChartLines.TrendLine.LineExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            result.ChartObjects.ChartLines.TrendLine.Color = chartLineColor;
            result.ChartObjects.ChartLines.TrendLine.Style = DashStyle.Solid;
            result.ChartObjects.ChartLines.TrendLine.Width = 1;
            // Only the trend line among the chart-line types receives defaultChartFont as its
            // label font. Horizontal and vertical lines get no label font assignment here.
            result.ChartObjects.ChartLines.TrendLine.LabelFont = defaultChartFont;
            result.ChartObjects.ChartLines.TrendLineByAngle.LineExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            result.ChartObjects.ChartLines.TrendLineByAngle.Color = chartLineColor;
            result.ChartObjects.ChartLines.TrendLineByAngle.Style = DashStyle.Solid;
            result.ChartObjects.ChartLines.TrendLineByAngle.Width = 1;
            // The angled trend line keeps its existing LabelFont object and only its Color is set
            // to the converted red. Its label text therefore matches the line, unlike the plain
            // trend line whose label is white. This member access compiles only because
            // LabelFont's type is a class: setting a member on a struct returned by a property is
            // a compile error in C#. It also needs the constructor to have created that font.
            result.ChartObjects.ChartLines.TrendLineByAngle.LabelFont.Color = chartLineColor;
            // The vertical line completes the four line types sharing chartLineColor. All four are
            // solid and width 1, so only orientation tells them apart.
            result.ChartObjects.ChartLines.VerticalLine.Color = chartLineColor;
            result.ChartObjects.ChartLines.VerticalLine.Style = DashStyle.Solid;
            result.ChartObjects.ChartLines.VerticalLine.Width = 1;
            // StringAlignment.Near aligns comment text to the near edge of its layout box, which
            // is the left side in left-to-right text. The comment also gets a white fill, silver
            // text and Transparency set to true. How transparency combines with the white fill is
            // decided by the Comment object when drawing.
            result.ChartObjects.Comment.Alignment = StringAlignment.Near;
            result.ChartObjects.Comment.FillColorValue = ColorWhite;
            // Silver text on a white fill is a low-contrast pair. It is set as a separate new
            // FontTemplate, so adjusting it does not touch any other font in the template.
            result.ChartObjects.Comment.Font = new FontTemplate { ColorValue = ColorSilver, Family = "Arial", Size = 8 };
            result.ChartObjects.Comment.Transparency = true;
            // Each Fibonacci tool from here on uses the same scheme. The label font is yellow
            // Arial 8, the major line is red, Dot style, width 1, and the minor lines are yellow,
            // Solid, width 1. All of them share one sequence of sixteen level values. Only the
            // per-slot Visibility flags, and a few extension switches, differ between tools.
            result.ChartObjects.FibonacciObjects.FibonacciArc.LabelFont = new FontTemplate { ColorValue = ColorYellow, Family = "Arial", Size = 8 };
            // The major line is the only dotted line style given to Fibonacci tools. Changing the
            // dotted look for all tools means editing six separate MajorLine.Style lines: arc,
            // channel, expansion, fan, retracement and time extension.
            result.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.ColorValue = ColorRed;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Style = DashStyle.Dot;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Width = 1;
            // The sixteen minor-line Values used by every Fibonacci tool, in slot order, are: 0,
            // 23.6, 38.2, 50, 61.8, 76.4, 78.6, 100, 123.6, 138.2, 150, 161.8, 176.4, 178.6, 200,
            // 223.6. Slots 8–15 equal slots 1–8 plus 100; for example, slot 9 is 38.2 + 100 =
            // 138.2. Keep that relation if a value is edited.
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Width = 1;
            // For the arc, slot 0 (value 0) is hidden, unlike every other Fibonacci tool in this
            // template, which shows slot 0. The arc starts drawing from the 23.6 level.
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Value = 0;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Value = 23.6;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Value = 38.2;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Value = 50;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Value = 61.8;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Value = 76.4;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Visibility = false;
            // Slot 6 (78.6) is hidden for the arc. This is consistent across all six Fibonacci
            // tools here: every one of them leaves slot 6 invisible.
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Value = 78.6;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Visibility = true;
            // Arc slots 7 through 11 (100, 123.6, 138.2, 150, 161.8) are visible. Counting slots
            // 1–5 as well, the arc shows ten levels by default.
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Value = 100;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Value = 123.6;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Value = 138.2;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Value = 150;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Value = 161.8;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Visibility = false;
            // Arc slots 12 through 15 (176.4, 178.6, 200, 223.6) are configured but hidden.
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Value = 176.4;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Value = 178.6;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Value = 200;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Value = 223.6;
            // IsFull false and IsLabelsVisible true finish the arc setup. The arc has no
            // line-extension setting, unlike the channel, expansion and retracement tools.
            result.ChartObjects.FibonacciObjects.FibonacciArc.IsFull = false;
            result.ChartObjects.FibonacciObjects.FibonacciArc.IsLabelsVisible = true;
            // The Fibonacci channel uses the shared scheme with its own new label font instance.
            // Its visibility pattern is narrower than the arc's: slots 0–5 and slot 7 show, giving
            // seven visible levels from 0 through 100.
            result.ChartObjects.FibonacciObjects.FibonacciChannel.LabelFont = new FontTemplate { ColorValue = ColorYellow, Family = "Arial", Size = 8 };
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.ColorValue = ColorRed;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Style = DashStyle.Dot;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Width = 1;
            // Channel slot 0 (value 0) is visible, so the channel draws its base level, unlike the
            // arc.
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Value = 0;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Value = 23.6;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Value = 38.2;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Value = 50;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Value = 61.8;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Value = 76.4;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Visibility = false;
            // Slot 6 (78.6) is hidden, as in every Fibonacci tool in this method.
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Value = 78.6;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Visibility = true;
            // Slot 7 (100) is the channel's highest visible level. Every slot after it is hidden.
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Value = 100;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Visibility = false;
            // Channel slots 8–15 (123.6 through 223.6) are all hidden, so the channel never shows
            // levels beyond 100 by default.
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Value = 123.6;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Value = 138.2;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Value = 150;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Value = 161.8;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Value = 176.4;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Value = 178.6;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Value = 200;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Value = 223.6;
            // Channel labels are shown and channel lines extend to the right, matching the other
            // channel-type objects configured earlier.
            result.ChartObjects.FibonacciObjects.FibonacciChannel.IsLabelsVisible = true;
            result.ChartObjects.FibonacciObjects.FibonacciChannel.LinesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            // Fibonacci expansion uses the shared scheme. Its visible slots are 0, 2, 3, 4, 5, 7,
            // 10 and 11. That is values 0, 38.2, 50, 61.8, 76.4, 100, 150 and 161.8, eight levels
            // in all, with gaps at 23.6, 78.6, 123.6 and 138.2.
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.LabelFont = new FontTemplate { ColorValue = ColorYellow, Family = "Arial", Size = 8 };
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.ColorValue = ColorRed;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Style = DashStyle.Dot;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Width = 1;
            // Expansion slot 0 (value 0) is shown.
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Value = 0;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Width = 1;
            // Slot 1 (23.6) is hidden for the expansion. The fan below does the same, while the
            // arc, channel, retracement and time extension show it.
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Value = 23.6;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Value = 38.2;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Value = 50;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Value = 61.8;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Value = 76.4;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Value = 78.6;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Value = 100;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Value = 123.6;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Value = 138.2;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Visibility = true;
            // Slots 10 and 11 (150 and 161.8) are visible for the expansion even though slots 8
            // and 9 are hidden. Only the expansion skips over hidden levels to show these two
            // beyond 100.
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Value = 150;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Value = 161.8;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Value = 176.4;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Value = 178.6;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Value = 200;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Value = 223.6;
            // The expansion's level lines are not extended (None), but its percent and price
            // labels extend right. The retracement below uses the same three settings. These are
            // the only two tools with separate percent and price extension properties here.
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.LinesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.None;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.PercentsExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            result.ChartObjects.FibonacciObjects.FibonacciExpansion.PricesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            // The Fibonacci fan uses the shared scheme. Its visible slots are 0, 2, 3, 4, 5 and 7,
            // that is values 0, 38.2, 50, 61.8, 76.4 and 100, six levels. Every slot after 7 is
            // hidden.
            result.ChartObjects.FibonacciObjects.FibonacciFan.LabelFont = new FontTemplate { ColorValue = ColorYellow, Family = "Arial", Size = 8 };
            result.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.ColorValue = ColorRed;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Style = DashStyle.Dot;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Value = 0;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Width = 1;
            // Fan slot 1 (23.6) is hidden, the same as the expansion.
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Value = 23.6;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Value = 38.2;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Value = 50;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Value = 61.8;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Value = 76.4;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Value = 78.6;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Value = 100;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Value = 123.6;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Value = 138.2;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Value = 150;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Value = 161.8;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Value = 176.4;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Value = 178.6;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Value = 200;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Value = 223.6;
            // Fan labels are shown and IsExtendLines is false. The fan exposes a boolean for
            // extension where the channel, expansion and retracement use LineExtendings enum
            // values.
            result.ChartObjects.FibonacciObjects.FibonacciFan.IsLabelsVisible = true;
            result.ChartObjects.FibonacciObjects.FibonacciFan.IsExtendLines = false;
            // Fibonacci retracement uses the shared scheme and shows the widest set of levels.
            // Slots 0–5 and 7–12 are visible, slot 14 (200) is visible, and slots 6, 13 and 15 are
            // hidden. That is thirteen visible levels.
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.LabelFont = new FontTemplate { ColorValue = ColorYellow, Family = "Arial", Size = 8 };
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.ColorValue = ColorRed;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Style = DashStyle.Dot;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Width = 1;
            // Retracement slots 0 through 7 receive all five settings: color, style, width,
            // visibility and value.
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Value = 0;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Value = 23.6;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Value = 38.2;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Value = 50;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Value = 61.8;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Value = 76.4;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Value = 78.6;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Value = 100;
            // From slot 8 on, the retracement block sets only color, visibility and value. Style
            // and width for slots 8–15 therefore come from the chart's constructor, not from the
            // Solid/width 1 used for slots 0–7. A change of the minor-line style here only reaches
            // slots 0–7 unless matching Style and Width lines are added.
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Value = 123.6;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Value = 138.2;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Value = 150;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Value = 161.8;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Value = 176.4;
            // Slot 13 (178.6) is hidden while its neighbours 12 (176.4) and 14 (200) are shown, so
            // the retracement skips this single level.
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Value = 178.6;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].ColorValue = ColorYellow;
            // Slot 14 (200) is visible for retracement and time extension only. The arc, channel,
            // expansion and fan hide it.
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Value = 200;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Value = 223.6;
            // Retracement level lines are not extended, while percent and price labels extend to
            // the right, the same as the expansion.
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.LinesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.None;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.PercentsExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            result.ChartObjects.FibonacciObjects.FibonacciRetracement.PricesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            // Fibonacci time extension shares the retracement's visibility pattern exactly. Slots
            // 0–5, 7–12 and 14 are visible, and slots 6, 13 and 15 are hidden, for thirteen
            // visible levels. Slots 0–11 get full style and width settings.
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.LabelFont = new FontTemplate { ColorValue = ColorYellow, Family = "Arial", Size = 8 };
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.ColorValue = ColorRed;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Style = DashStyle.Dot;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Value = 0;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Value = 23.6;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Value = 38.2;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Value = 50;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Value = 61.8;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Value = 76.4;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Value = 78.6;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Value = 100;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Value = 123.6;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Value = 138.2;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Value = 150;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Style = DashStyle.Solid;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Width = 1;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Value = 161.8;
            // From slot 12 on, the time extension sets only color, visibility and value. Slots
            // 12–15 keep the constructor's style and width, a shorter range than the
            // retracement's, which starts at slot 8.
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Value = 176.4;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Value = 178.6;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Visibility = true;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Value = 200;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].ColorValue = ColorYellow;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Visibility = false;
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Value = 223.6;
            // Time extension labels are shown. No line-extension property is assigned for this
            // tool.
            result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.IsLabelsVisible = true;
            // All Gann objects use the same literal hex color as the channel objects and the Solid
            // style. The plain Gann line gets width 1 for its single Line.
            result.ChartObjects.GannObjects.GannLine.Line.ColorValue = "#0000FF";
            result.ChartObjects.GannObjects.GannLine.Line.Style = DashStyle.Solid;
            result.ChartObjects.GannObjects.GannLine.Line.Width = 1;
            result.ChartObjects.GannObjects.GannGrid.MinorLine.ColorValue = "#0000FF";
            result.ChartObjects.GannObjects.GannGrid.MinorLine.Style = DashStyle.Solid;
            result.ChartObjects.GannObjects.GannGrid.MinorLine.Width = 1;
            // The Gann grid's major line receives color and style but no width, so only its minor
            // line is pinned to width 1. The major width stays at the constructor's value. The
            // Gann fan below follows the same pattern.
            result.ChartObjects.GannObjects.GannGrid.MajorLine.ColorValue = "#0000FF";
            result.ChartObjects.GannObjects.GannGrid.MajorLine.Style = DashStyle.Solid;
            result.ChartObjects.GannObjects.GannFan.MinorLine.ColorValue = "#0000FF";
            result.ChartObjects.GannObjects.GannFan.MinorLine.Style = DashStyle.Solid;
            result.ChartObjects.GannObjects.GannFan.MinorLine.Width = 1;
            // As with the grid, the Gann fan's major line gets no width assignment here, while its
            // minor line is set to width 1.
            result.ChartObjects.GannObjects.GannFan.MajorLine.ColorValue = "#0000FF";
            result.ChartObjects.GannObjects.GannFan.MajorLine.Style = DashStyle.Solid;
            // The ellipse, parallelogram and triangle shapes are configured identically. Border
            // and fill use the same eight-digit hex string, the border is Solid width 1, labels
            // are visible, and the label font is the shared defaultChartFont. The string is passed
            // on as-is, and how its digits map to color channels is decided by whatever parses
            // ColorValue.
            result.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderColorValue = "#800000FF";
            result.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderStyle = DashStyle.Solid;
            result.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderWidth = 1;
            result.ChartObjects.LabeledChartShapes.EllipseTemplate.FillColorValue = "#800000FF";
            // The three shapes and the trend line all receive the defaultChartFont value from the
            // top of the method. A label-font change meant only for ellipses should assign a new
            // FontTemplate rather than editing this shared one. The property name LabelVisiblity
            // is spelled as the template declares it.
            result.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelFont = defaultChartFont;
            result.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelVisiblity = true;
            result.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderColorValue = "#800000FF";
            result.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderStyle = DashStyle.Solid;
            result.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderWidth = 1;
            result.ChartObjects.LabeledChartShapes.ParallelogramTemplate.FillColorValue = "#800000FF";
            result.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelFont = defaultChartFont;
            result.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelVisiblity = true;
            result.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderColorValue = "#800000FF";
            result.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderStyle = DashStyle.Solid;
            result.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderWidth = 1;
            result.ChartObjects.LabeledChartShapes.TriangleTemplate.FillColorValue = "#800000FF";
            result.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelFont = defaultChartFont;
            result.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelVisiblity = true;
            // The symbol object uses the inherited red color name as a string, not the converted
            // chartLineColor. Its size comes from the SymbolSize enum, referenced through a partly
            // qualified namespace path.
            result.ChartObjects.Symbol.ColorValue = ColorRed;
            result.ChartObjects.Symbol.Size = Algo.Enums.SymbolSize.Big;
            // The same CIChart created at the start is returned, now carrying every assignment
            // above. Because only locals were used, each caller owns its result outright. Editing
            // it does not affect other charts built by later calls.
            return result;
        }

        #endregion
    }
}
