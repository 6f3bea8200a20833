/*
 * Builds a chart template on each call to the static Create method and returns it. Create keeps no
 * state between calls. It constructs a ChartTemplate, then overwrites settings one property at a
 * time, in this order: appearance (auto-scroll, crosshair, grid, ruler, surface), price-series
 * colors, order and position labels, and drawing-object defaults. Colors come from the unqualified
 * Color* members, which resolve through the Template base class, from hex strings assigned to
 * ColorValue properties, or from System.Drawing.Color values assigned to Color properties.
 * Anything Create does not assign keeps the value the ChartTemplate constructor produced. The
 * MinorLines lists are written at indexes 0 to 15 and never added to, so those entries must
 * already exist.
 */
using System.Drawing.Drawing2D;

namespace SolnoTix.UI.Business.ChartTemplates
{
    /// <summary>
    /// Represents a black template.
    /// </summary>
    public class BlackTemplate : Template
    {
        #region Methods

        /// <summary>
        /// Creates this instance.
        /// </summary>
        public static Charts.Templates.Implementation.ChartTemplate Create()
        {
            // One font object is reused for several elements: Ruler.Font, Comment.Font, and the
            // LabelFont of the ellipse, parallelogram and triangle shapes. The crosshair, the
            // order and position labels, and the pitchfork and Fibonacci labels each get a
            // FontTemplate built inline. Editing this initializer therefore restyles those five
            // shared-font elements together. To change one of them alone, give it its own
            // FontTemplate rather than touching this one.
            var fontTemplate = new Charts.Templates.Implementation.FontTemplate { ColorValue = ColorSilver, Family = "Arial", Size = 8};
            // The constructor argument is passed straight through, and what it selects is decided
            // inside ChartTemplate. Every assignment below overwrites a value this constructor
            // already produced. Any property that Create never mentions keeps the constructor's
            // value, for example the family and size of fonts where only a color is changed. The
            // nested objects reached below are read, never created, so the constructor must leave
            // them in place; a missing one would make its first access throw.
            var template = new Charts.Templates.Implementation.ChartTemplate(true);
            // Nothing later in Create touches Miscellaneous, so this assignment alone decides the
            // auto-scroll flag that callers receive.
            template.AppearanceTemplates.Miscellaneous.IsAutoScroll = false;
            // The crosshair label uses a ColorGray fill, a ColorSilver border and white text in
            // its own FontTemplate. The stop and limit order labels further down repeat that
            // scheme. The one difference is the line, which is gray here and silver for the
            // orders. A restyle meant to keep crosshair and order labels matching has to edit both
            // places.
            template.AppearanceTemplates.CrossHair.LabelColorValue = ColorGray;
            template.AppearanceTemplates.CrossHair.Font = new Charts.Templates.Implementation.FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8};
            // The crosshair line color and its style are set by separate assignments. The later
            // Style assignment makes the line solid, the same style given to the grid lines just
            // below.
            template.AppearanceTemplates.CrossHair.Line.ColorValue = ColorGray;
            template.AppearanceTemplates.CrossHair.BorderColorValue = ColorSilver;
            template.AppearanceTemplates.CrossHair.Line.Style = DashStyle.Solid;
            // The grid lines and the ruler line are given the same hex string, so they draw in one
            // color. The ruler background and the surface domains background each use their own
            // hex string. String colors go through the ColorValue properties. The chart-line group
            // further down instead takes System.Drawing.Color values through Color properties, so
            // both ways of setting a color are in use.
            template.AppearanceTemplates.GridLines.ColorValue = "#303030";
            template.AppearanceTemplates.GridLines.Style = DashStyle.Solid;
            template.AppearanceTemplates.Ruler.LineColorValue = "#303030";
            template.AppearanceTemplates.Ruler.BackgroundColorValue = "#404040";
            // The ruler text uses the shared fontTemplate, so it stays identical to the comment
            // and shape label fonts unless one of them is given a separate object.
            template.AppearanceTemplates.Ruler.Font = fontTemplate;
            // Three surface colors are set here. The overall background is ColorBlack, the same
            // member that LineDot later uses for its dots, so changing ColorBlack in the base
            // class affects both.
            template.AppearanceTemplates.Surface.DomainsBackgroundColorValue = "#343434";
            template.AppearanceTemplates.Surface.SpreadColorValue = ColorWhite;
            // SpreadTransparency is a number (100), paired with a white spread color. How this
            // number maps to opacity is decided by the surface template, so check that scale
            // before picking another value.
            template.AppearanceTemplates.Surface.SpreadTransparency = 100;
            template.AppearanceTemplates.Surface.BackgroundColorValue = ColorBlack;
            // Every price-series type from here to PointFigure uses ColorDeepSkyBlue for up and
            // ColorRed for down. There is no single shared up/down setting, so changing the pair
            // means editing each chart type block. LineWidth is 1 in every block that sets it.
            // PointFigure is the one block with no width.
            template.ChartTypes.Bar.UpColorValue = ColorDeepSkyBlue;
            template.ChartTypes.Bar.DownColorValue = ColorRed;
            template.ChartTypes.Bar.LineWidth = 1;
            template.ChartTypes.OhlcBar.UpColorValue = ColorDeepSkyBlue;
            template.ChartTypes.OhlcBar.DownColorValue = ColorRed;
            template.ChartTypes.OhlcBar.LineWidth = 1;
            template.ChartTypes.Line.UpColorValue = ColorDeepSkyBlue;
            template.ChartTypes.Line.DownColorValue = ColorRed;
            template.ChartTypes.Line.LineWidth = 1;
            // LineDot repeats the Line settings value for value and adds one extra property, its
            // dot color.
            template.ChartTypes.LineDot.UpColorValue = ColorDeepSkyBlue;
            template.ChartTypes.LineDot.DownColorValue = ColorRed;
            template.ChartTypes.LineDot.LineWidth = 1;
            // LineDot is the only chart type in Create given a dot color. It reuses ColorBlack,
            // matching the surface background.
            template.ChartTypes.LineDot.DotColorValue = ColorBlack;
            // HeikinAshiCandlestick and JapaneseCandlestickFilled both get ColorGray borders in
            // each direction on top of the shared body colors. Renko later uses the same gray for
            // its borders. These border colors are separate from the up and down body colors, so
            // bodies can be recolored without touching borders.
            template.ChartTypes.HeikinAshiCandlestick.UpColorValue = ColorDeepSkyBlue;
            template.ChartTypes.HeikinAshiCandlestick.DownColorValue = ColorRed;
            template.ChartTypes.HeikinAshiCandlestick.UpBorderColorValue = ColorGray;
            template.ChartTypes.HeikinAshiCandlestick.DownBorderColorValue = ColorGray;
            template.ChartTypes.HeikinAshiCandlestick.LineWidth = 1;
            template.ChartTypes.JapaneseCandlestickFilled.UpColorValue = ColorDeepSkyBlue;
            template.ChartTypes.JapaneseCandlestickFilled.DownColorValue = ColorRed;
            template.ChartTypes.JapaneseCandlestickFilled.UpBorderColorValue = ColorGray;
            template.ChartTypes.JapaneseCandlestickFilled.DownBorderColorValue = ColorGray;
            template.ChartTypes.JapaneseCandlestickFilled.LineWidth = 1;
            // The hollow Japanese candlestick sets body colors and width but no up or down border
            // colors. Its borders therefore stay as the constructor made them, unlike the other
            // two candlestick types and Renko.
            template.ChartTypes.JapaneseCandlestickHollow.UpColorValue = ColorDeepSkyBlue;
            template.ChartTypes.JapaneseCandlestickHollow.DownColorValue = ColorRed;
            template.ChartTypes.JapaneseCandlestickHollow.LineWidth = 1;
            // Renko gets a BoxSize of 10 plus the usual blue/red body and gray border scheme. The
            // unit of the box size is defined by the Renko chart type, not by this template.
            template.ChartTypes.Renko.BoxSize = 10;
            template.ChartTypes.Renko.LineWidth = 1;
            template.ChartTypes.Renko.DownBorderColorValue = ColorGray;
            template.ChartTypes.Renko.DownColorValue = ColorRed;
            template.ChartTypes.Renko.UpBorderColorValue = ColorGray;
            template.ChartTypes.Renko.UpColorValue = ColorDeepSkyBlue;
            // PointFigure sets only the up and down colors. Its line width and every other setting
            // keep the constructor's values.
            template.ChartTypes.PointFigure.DownColorValue = ColorRed;
            template.ChartTypes.PointFigure.UpColorValue = ColorDeepSkyBlue;
            // This chained assignment runs right to left. Color.FromArgb(128, 128, 128) builds an
            // opaque gray: the three-argument overload sets alpha to 255. That value is stored in
            // Line.Color, then BorderColor, then LabelColor, and the whole expression's value also
            // initializes the local color. The local therefore has LabelColor's type, which must
            // accept System.Drawing.Color, because the local is reassigned to Color.Red before the
            // chart-line block.
            var color = template.LabelsTemplates.CurrentRate.LabelColor = template.LabelsTemplates.CurrentRate.BorderColor = template.LabelsTemplates.CurrentRate.Line.Color = System.Drawing.Color.FromArgb(128, 128, 128);
            // Only the color of the current-rate label's existing font is changed. Unlike the
            // order and position labels it is not given a new FontTemplate, so its family and size
            // remain whatever the constructor set.
            template.LabelsTemplates.CurrentRate.Font.ColorValue = ColorWhite;
            // Stop and limit order labels get identical settings: silver border and line, gray
            // label, and white Arial text of size 8. Each receives its own FontTemplate built
            // inline rather than sharing one. A later change to one order type's font object
            // therefore leaves the other's alone.
            template.LabelsTemplates.StopOrder.BorderColorValue = ColorSilver;
            template.LabelsTemplates.StopOrder.LabelColorValue = ColorGray;
            template.LabelsTemplates.StopOrder.Line.ColorValue = ColorSilver;
            template.LabelsTemplates.StopOrder.Font = new Charts.Templates.Implementation.FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
            template.LabelsTemplates.LimitOrder.BorderColorValue = ColorSilver;
            template.LabelsTemplates.LimitOrder.LabelColorValue = ColorGray;
            template.LabelsTemplates.LimitOrder.Line.ColorValue = ColorSilver;
            template.LabelsTemplates.LimitOrder.Font = new Charts.Templates.Implementation.FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
            // Attached orders break from the stop/limit pattern. Border and line share one hex
            // string, the label uses ColorYellow, and the text uses ColorBlack instead of white,
            // still Arial at size 8.
            template.LabelsTemplates.AttachedOrder.BorderColorValue = "#7F7F00";
            template.LabelsTemplates.AttachedOrder.LabelColorValue = ColorYellow;
            template.LabelsTemplates.AttachedOrder.Line.ColorValue = "#7F7F00";
            template.LabelsTemplates.AttachedOrder.Font = new Charts.Templates.Implementation.FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            // Profit and loss borders are both ColorSilver. A position label looks the same on
            // either side until these two values are made to differ.
            template.LabelsTemplates.PositionTemplate.ProfitBorderColorValue = ColorSilver;
            template.LabelsTemplates.PositionTemplate.LossBorderColorValue = ColorSilver;
            template.LabelsTemplates.PositionTemplate.Line.ColorValue = ColorSilver;
            // Position text is white Arial at size 8 in a separate FontTemplate. It matches the
            // stop and limit order fonts value for value but is a distinct object.
            template.LabelsTemplates.PositionTemplate.Font = new Charts.Templates.Implementation.FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
            // The Andrews pitchfork shows its labels. Its major line and all sixteen minor lines
            // are solid with width 1, in the hex string that the Gann objects reuse further down.
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.IsLabelsVisible = true;
            // The pitchfork label font takes the same hex string as its lines, so labels and lines
            // share one color. Recoloring the pitchfork means changing the font, the major line
            // and all sixteen minor-line strings.
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.LabelFont = new Charts.Templates.Implementation.FontTemplate { ColorValue = "#0000FF", Family = "Arial", Size = 8};
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Width = 1;
            // Minor lines are addressed directly by index, 0 through 15. Only entries 0 and 1 are
            // made visible; 2 to 15 are fully styled but hidden, so showing one later needs only
            // its Visibility flag. The code writes existing entries and adds none, so it depends
            // on MinorLines already holding at least sixteen.
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Visibility = true;
            // The pitchfork's Value is the plain index: entry n carries n, so MinorLines[5].Value
            // is 5. This differs from the Fibonacci objects below, whose entries carry the decimal
            // levels 0 to 223.6 rather than their index.
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Value = 0;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Visibility = true;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Value = 1;
            // From index 2 onward the pitchfork sets Visibility to false while still writing
            // color, style, width and value. A hidden entry switched on later therefore already
            // looks like entries 0 and 1.
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Visibility = false;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Value = 2;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Visibility = false;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Value = 3;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Visibility = false;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Value = 4;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Visibility = false;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Value = 5;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Visibility = false;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Value = 6;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Visibility = false;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Value = 7;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Visibility = false;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Value = 8;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Visibility = false;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Value = 9;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Visibility = false;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Value = 10;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Visibility = false;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Value = 11;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Visibility = false;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Value = 12;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Visibility = false;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Value = 13;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Visibility = false;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Value = 14;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].ColorValue = "#0000FF";
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Width = 1;
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Visibility = false;
            // Index 15 is the last pitchfork entry written. All sixteen end up solid, width 1 and
            // one color, and two of them are visible.
            template.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Value = 15;
            // The equidistant channel extends its lines both left and right. It shares one hex
            // string, solid style and width 1 with the four regression-based objects that follow.
            template.ChartObjects.ChannelObjects.EquidistantChannel.LineExtending = SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            template.ChartObjects.ChannelObjects.EquidistantChannel.ColorValue = "#FF00FF";
            template.ChartObjects.ChannelObjects.EquidistantChannel.Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.EquidistantChannel.Width = 1;
            // The Raff regression channel, regression line, standard error channel and standard
            // deviation channel all select LineSources.Open. Choosing a different source for one
            // of them means editing that object's block alone.
            template.ChartObjects.ChannelObjects.RaffRegressionChannel.LineSource = SolnoTix.Charts.ChartObjects.Implementations.Enums.LineSources.Open;
            template.ChartObjects.ChannelObjects.RaffRegressionChannel.Extending = SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            template.ChartObjects.ChannelObjects.RaffRegressionChannel.ColorValue = "#FF00FF";
            template.ChartObjects.ChannelObjects.RaffRegressionChannel.Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.RaffRegressionChannel.Width = 1;
            // The regression line is the one regression object without an extending setting in
            // this section, so its extension is the constructor's. The other three use
            // LineExtendings.LeftRight.
            template.ChartObjects.ChannelObjects.RegressionLine.LineSource = SolnoTix.Charts.ChartObjects.Implementations.Enums.LineSources.Open;
            template.ChartObjects.ChannelObjects.RegressionLine.ColorValue = "#FF00FF";
            template.ChartObjects.ChannelObjects.RegressionLine.Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.RegressionLine.Width = 1;
            // The standard error and standard deviation channels both use Deviation = 2. Their
            // settings match in every property written, so a change meant for both must be made in
            // both blocks.
            template.ChartObjects.ChannelObjects.StandardErrorChannel.Deviation = 2;
            template.ChartObjects.ChannelObjects.StandardErrorChannel.LineSource = SolnoTix.Charts.ChartObjects.Implementations.Enums.LineSources.Open;
            template.ChartObjects.ChannelObjects.StandardErrorChannel.Extending = SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            template.ChartObjects.ChannelObjects.StandardErrorChannel.ColorValue = "#FF00FF";
            template.ChartObjects.ChannelObjects.StandardErrorChannel.Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.StandardErrorChannel.Width = 1;
            template.ChartObjects.ChannelObjects.StandardDeviationChannel.Deviation = 2;
            template.ChartObjects.ChannelObjects.StandardDeviationChannel.LineSource = SolnoTix.Charts.ChartObjects.Implementations.Enums.LineSources.Open;
            template.ChartObjects.ChannelObjects.StandardDeviationChannel.Extending = SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            template.ChartObjects.ChannelObjects.StandardDeviationChannel.ColorValue = "#FF00FF";
            template.ChartObjects.ChannelObjects.StandardDeviationChannel.Style = DashStyle.Solid;
            template.ChartObjects.ChannelObjects.StandardDeviationChannel.Width = 1;
            // The local color is reassigned to Color.Red. From here it supplies the horizontal,
            // trend, trend-by-angle, vertical and freehand line colors, and the label font colors
            // of both trend line types. Changing this one assignment recolors that whole group
            // together.
            color = System.Drawing.Color.Red;
            template.ChartObjects.ChartLines.HorizontalLine.Color = color;
            template.ChartObjects.ChartLines.HorizontalLine.Style = DashStyle.Solid;
            template.ChartObjects.ChartLines.HorizontalLine.Width = 1;
            // Trend lines extend left and right, are solid and have width 1. TrendLineByAngle
            // receives exactly the same three settings.
            template.ChartObjects.ChartLines.TrendLine.LineExtending = SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            template.ChartObjects.ChartLines.TrendLine.Color = color;
            template.ChartObjects.ChartLines.TrendLine.Style = DashStyle.Solid;
            template.ChartObjects.ChartLines.TrendLine.Width = 1;
            // Only the color of the existing label font is set, so the trend line label keeps the
            // family and size the constructor gave it. The same holds for TrendLineByAngle.
            template.ChartObjects.ChartLines.TrendLine.LabelFont.Color = color;
            template.ChartObjects.ChartLines.TrendLineByAngle.LineExtending = SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            template.ChartObjects.ChartLines.TrendLineByAngle.Color = color;
            template.ChartObjects.ChartLines.TrendLineByAngle.Style = DashStyle.Solid;
            template.ChartObjects.ChartLines.TrendLineByAngle.Width = 1;
            template.ChartObjects.ChartLines.TrendLineByAngle.LabelFont.Color = color;
            // Vertical and freehand lines receive only the color. Their style and width, unlike
            // the other chart lines, stay as constructed.
            template.ChartObjects.ChartLines.VerticalLine.Color = color;
            template.ChartObjects.ChartLines.FreeHand.Color = color;
            // Comment text is aligned with StringAlignment.Near, which is the leading edge in
            // System.Drawing terms. Comments also get a white fill, the shared fontTemplate and
            // Transparency enabled.
            template.ChartObjects.Comment.Alignment = System.Drawing.StringAlignment.Near;
            template.ChartObjects.Comment.FillColorValue = ColorWhite;
            template.ChartObjects.Comment.Font = fontTemplate;
            // Comment.Transparency is a boolean, whereas the surface uses the numeric
            // SpreadTransparency. They are separate settings written independently.
            template.ChartObjects.Comment.Transparency = true;
            // The Fibonacci arc uses ColorYellow for its label font, major line and minor lines.
            // The label font is a fresh FontTemplate, so arc labels do not follow the shared
            // fontTemplate.
            template.ChartObjects.FibonacciObjects.FibonacciArc.LabelFont = new Charts.Templates.Implementation.FontTemplate { ColorValue = ColorYellow, Family = "Arial", Size = 8};
            template.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.ColorValue = ColorYellow;
            // Each Fibonacci object in Create draws its major line with DashStyle.Dot. Minor lines
            // are solid wherever a style is written, which sets the base line apart from the
            // levels by style alone, since both are the same color.
            template.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Style = DashStyle.Dot;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Width = 1;
            // The six Fibonacci objects use the same sixteen values in ascending order. Indexes 0
            // to 7 hold 0, 23.6, 38.2, 50, 61.8, 76.4, 78.6 and 100. Indexes 8 to 13 hold 100 plus
            // the values at indexes 1 to 6. Indexes 14 and 15 hold 200 and 223.6, which is 200 +
            // 23.6. The visible subset differs per object.
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Width = 1;
            // On the arc, level 0 is hidden. Indexes 1 to 5 (23.6 to 76.4) and 7 to 11 (100 to
            // 161.8) are shown, ten levels in all. Index 6 (78.6) and indexes 12 to 15 are hidden.
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Value = 0;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Value = 23.6;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Value = 38.2;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Value = 50;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Value = 61.8;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Value = 76.4;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Visibility = false;
            // 78.6 at index 6 is hidden in the arc and in every other Fibonacci object in Create.
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Value = 78.6;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Visibility = true;
            // Index 7 holds 100 in all six Fibonacci objects and is visible in all of them.
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Value = 100;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Visibility = true;
            // Worked example of the upper range: index 8 is 100 + 23.6 = 123.6, and index 11 is
            // 100 + 61.8 = 161.8. Following the same rule, index 13 is 100 + 78.6 = 178.6.
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Value = 123.6;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Value = 138.2;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Value = 150;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Value = 161.8;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Visibility = false;
            // The arc hides everything from 176.4 upward, so its highest visible level is 161.8 at
            // index 11.
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Value = 176.4;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Value = 178.6;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Value = 200;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Value = 223.6;
            // IsFull false and visible labels are the arc's own switches. The arc sets no
            // extending option at all.
            template.ChartObjects.FibonacciObjects.FibonacciArc.IsFull = false;
            template.ChartObjects.FibonacciObjects.FibonacciArc.IsLabelsVisible = true;
            // The channel's label font and dotted major line match the arc's. Like the arc, it
            // writes Style and Width on all sixteen minor lines, so none of them relies on
            // constructor defaults for those two.
            template.ChartObjects.FibonacciObjects.FibonacciChannel.LabelFont = new Charts.Templates.Implementation.FontTemplate { ColorValue = ColorYellow, Family = "Arial", Size = 8};
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Style = DashStyle.Dot;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Width = 1;
            // The channel shows indexes 0 to 5 and 7, that is 0, 23.6, 38.2, 50, 61.8, 76.4 and
            // 100: seven levels. 78.6 and every level above 100 are hidden.
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Value = 0;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Value = 23.6;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Value = 38.2;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Value = 50;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Value = 61.8;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Value = 76.4;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Value = 78.6;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Value = 100;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Value = 123.6;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Value = 138.2;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Value = 150;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Value = 161.8;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Value = 176.4;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Value = 178.6;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Value = 200;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Value = 223.6;
            template.ChartObjects.FibonacciObjects.FibonacciChannel.IsLabelsVisible = true;
            // The channel extends its lines both ways. The expansion and retracement instead leave
            // their lines unextended and extend only through their PercentsExtending and
            // PricesExtending settings.
            template.ChartObjects.FibonacciObjects.FibonacciChannel.LinesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.LabelFont = new Charts.Templates.Implementation.FontTemplate { ColorValue = ColorYellow, Family = "Arial", Size = 8};
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Style = DashStyle.Dot;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Value = 0;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Width = 1;
            // The expansion hides 23.6 at index 1, which the arc, channel, retracement and time
            // extension all show. The fan is the other Fibonacci object hiding it.
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Value = 23.6;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Value = 38.2;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Value = 50;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Value = 61.8;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Value = 76.4;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Value = 78.6;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Value = 100;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Value = 123.6;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Value = 138.2;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Width = 1;
            // The expansion shows 150 and 161.8 (indexes 10 and 11) while hiding 123.6 and 138.2
            // (indexes 8 and 9). Its visible set is 0, 38.2, 50, 61.8, 76.4, 100, 150 and 161.8:
            // eight of sixteen.
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Value = 150;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Value = 161.8;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Value = 176.4;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Value = 178.6;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Value = 200;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Value = 223.6;
            // LinesExtending is None, while PercentsExtending and PricesExtending are LeftRight.
            // The retracement below uses exactly the same three values.
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.LinesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.None;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.PercentsExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            template.ChartObjects.FibonacciObjects.FibonacciExpansion.PricesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            // The fan keeps the dotted yellow major line. Its visible set is indexes 0, 2 to 5 and
            // 7, that is 0, 38.2, 50, 61.8, 76.4 and 100. These six are the fewest of any
            // Fibonacci object here.
            template.ChartObjects.FibonacciObjects.FibonacciFan.LabelFont = new Charts.Templates.Implementation.FontTemplate { ColorValue = ColorYellow, Family = "Arial", Size = 8};
            template.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Style = DashStyle.Dot;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Value = 0;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Value = 23.6;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Value = 38.2;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Value = 50;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Value = 61.8;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Value = 76.4;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Value = 78.6;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Value = 100;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Value = 123.6;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Value = 138.2;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Value = 150;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Value = 161.8;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Value = 176.4;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Value = 178.6;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Value = 200;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Value = 223.6;
            template.ChartObjects.FibonacciObjects.FibonacciFan.IsLabelsVisible = true;
            // The fan controls extension through the boolean IsExtendLines, set false. The
            // channel, expansion and retracement use LineExtendings values instead, so the two
            // kinds are not interchangeable.
            template.ChartObjects.FibonacciObjects.FibonacciFan.IsExtendLines = false;
            // The retracement uses the same yellow label font and dotted major line as the other
            // Fibonacci objects. It and the time extension show the most levels, thirteen each.
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.LabelFont = new Charts.Templates.Implementation.FontTemplate { ColorValue = ColorYellow, Family = "Arial", Size = 8};
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Style = DashStyle.Dot;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Value = 0;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Value = 23.6;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Value = 38.2;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Value = 50;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Value = 61.8;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Value = 76.4;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Value = 78.6;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Value = 100;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].ColorValue = ColorYellow;
            // From index 8 to 15 the retracement writes only ColorValue, Visibility and Value.
            // Those entries keep the Style and Width the constructor produced. A change to those
            // constructor defaults therefore reaches entries 8 to 15 but not 0 to 7, which are set
            // to solid and width 1 here.
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Value = 123.6;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Value = 138.2;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Value = 150;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Value = 161.8;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Value = 176.4;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].ColorValue = ColorYellow;
            // Index 13 (178.6) and index 15 (223.6) are hidden, while 200 between them, at index
            // 14, is shown.
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Value = 178.6;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Value = 200;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Value = 223.6;
            // As with the expansion, lines stay unextended and only PercentsExtending and
            // PricesExtending reach left and right.
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.LinesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.None;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.PercentsExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            template.ChartObjects.FibonacciObjects.FibonacciRetracement.PricesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            // The time extension's visible set equals the retracement's: every level except 78.6,
            // 178.6 and 223.6, thirteen in total.
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.LabelFont = new Charts.Templates.Implementation.FontTemplate { ColorValue = ColorYellow, Family = "Arial", Size = 8};
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Style = DashStyle.Dot;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Value = 0;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Value = 23.6;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Value = 38.2;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Value = 50;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Value = 61.8;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Value = 76.4;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Value = 78.6;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Value = 100;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Value = 123.6;
            // Index 9 writes no Style or Width, unlike its neighbours 8, 10 and 11. The same is
            // true of indexes 12 to 15. Those entries keep the constructor's style and width.
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Value = 138.2;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Value = 150;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Style = DashStyle.Solid;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Width = 1;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Value = 161.8;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Value = 176.4;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Value = 178.6;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Visibility = true;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Value = 200;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].ColorValue = ColorYellow;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Visibility = false;
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Value = 223.6;
            // Only labels are turned on for the time extension. No extending setting is assigned,
            // so that behaviour is the constructor's.
            template.ChartObjects.FibonacciObjects.FibonacciTimeExtension.IsLabelsVisible = true;
            // The Gann line, grid and fan reuse the pitchfork's hex string, all solid. Width 1 is
            // set for the Gann line and for the minor lines of grid and fan. Their major lines get
            // color and style only, so their width is the constructor's.
            template.ChartObjects.GannObjects.GannLine.Line.ColorValue = "#0000FF";
            template.ChartObjects.GannObjects.GannLine.Line.Style = DashStyle.Solid;
            template.ChartObjects.GannObjects.GannLine.Line.Width = 1;
            template.ChartObjects.GannObjects.GannGrid.MinorLine.ColorValue = "#0000FF";
            template.ChartObjects.GannObjects.GannGrid.MinorLine.Style = DashStyle.Solid;
            template.ChartObjects.GannObjects.GannGrid.MinorLine.Width = 1;
            template.ChartObjects.GannObjects.GannGrid.MajorLine.ColorValue = "#0000FF";
            template.ChartObjects.GannObjects.GannGrid.MajorLine.Style = DashStyle.Solid;
            template.ChartObjects.GannObjects.GannFan.MinorLine.ColorValue = "#0000FF";
            template.ChartObjects.GannObjects.GannFan.MinorLine.Style = DashStyle.Solid;
            template.ChartObjects.GannObjects.GannFan.MinorLine.Width = 1;
            template.ChartObjects.GannObjects.GannFan.MajorLine.ColorValue = "#0000FF";
            template.ChartObjects.GannObjects.GannFan.MajorLine.Style = DashStyle.Solid;
            // Ellipse, parallelogram and triangle receive identical settings. Each gets a silver
            // solid border of width 1, the same fill string, the shared fontTemplate, and labels
            // turned on. Restyling one shape type alone means editing only its block and, for its
            // font, giving it a separate FontTemplate.
            template.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderColorValue = ColorSilver;
            template.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderStyle = DashStyle.Solid;
            template.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderWidth = 1;
            // The shape fill is an eight-digit hex string, whereas the other strings in Create use
            // six digits. How the extra digit pair is read is up to the ColorValue parser.
            template.ChartObjects.LabeledChartShapes.EllipseTemplate.FillColorValue = "#80CCCCCC";
            template.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelFont = fontTemplate;
            template.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelVisiblity = true;
            template.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderColorValue = ColorSilver;
            template.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderStyle = DashStyle.Solid;
            template.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderWidth = 1;
            template.ChartObjects.LabeledChartShapes.ParallelogramTemplate.FillColorValue = "#80CCCCCC";
            template.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelFont = fontTemplate;
            template.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelVisiblity = true;
            template.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderColorValue = ColorSilver;
            template.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderStyle = DashStyle.Solid;
            template.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderWidth = 1;
            template.ChartObjects.LabeledChartShapes.TriangleTemplate.FillColorValue = "#80CCCCCC";
            template.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelFont = fontTemplate;
            template.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelVisiblity = true;
            // Symbols use ColorRed and SymbolSize.Normal. This is the one setting in Create whose
            // enum comes from the SolnoTix.Algo namespace rather than the chart namespaces.
            template.ChartObjects.Symbol.ColorValue = ColorRed;
            template.ChartObjects.Symbol.Size = SolnoTix.Algo.Enums.SymbolSize.Normal;
            // Returns the newly built instance. Create keeps no reference to it and no cache, so
            // each call produces a separate template with its own fontTemplate.
            return template;
        }

        #endregion
    }
}
