/*
 * Builds one fixed chart appearance preset with green price series on a dark surface and returns
 * it to the caller. The single static factory starts from a freshly constructed ChartTemplate and
 * then overwrites chosen properties in place: general appearance, price-series styles, order and
 * position labels, and the default look of each drawing tool. Colours are given as named members
 * such as ColorWhite and ColorGreen, reached through the Template base, as literal hex strings, or
 * as System.Drawing.Color values, depending on which property is being set. No state is kept
 * between calls, so each call yields a new template object that the caller owns.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SolnoTix.UI.Business.ChartTemplates
{
    /// <summary>
    /// Adds no fields or instance members of its own; it derives from Template only to reach the
    /// named colour members used below, and the whole preset lives in the static Create method.
    /// </summary>
    internal class GreenOnBlackTemplate : Template
    {
        /// <summary>
        /// Returns a fully configured ChartTemplate in one call; nothing needs to run before it and
        /// nothing is cached, so calling it twice produces two independent templates whose later
        /// edits do not affect each other. The body is a flat run of property writes, and apart
        /// from the two local variables and the chained assignment for the current-rate label,
        /// their order does not matter. Any property it never touches keeps whatever value the
        /// ChartTemplate constructor gave it, so removing a line falls back to that value rather
        /// than leaving a gap.
        /// </summary>
        public static Charts.Templates.Implementation.ChartTemplate Create()
        {
            // One font object is built here and assigned later to the ellipse, parallelogram and
            // triangle shape templates, so those three receive the same instance from this single
            // local. Every other font in this method is created inline with its own new
            // FontTemplate. Every FontTemplate built in this method uses Family "Arial" and Size
            // 8; only the colour varies between them.
            var fontTemplate = new Charts.Templates.Implementation.FontTemplate
            {
                ColorValue = ColorWhite,
                Family = "Arial",
                Size = 8
            };

            // The constructor argument is passed as true; the code below assumes the nested
            // template groups it walks into already exist, including MinorLines collections that
            // can be indexed up to 15 and font objects that are mutated rather than replaced. A
            // null group or a shorter collection would throw at the first access, before the
            // template is returned.
            var chartTemplate = new Charts.Templates.Implementation.ChartTemplate(true);
            // Miscellaneous appearance gets only this one setting: automatic scrolling is switched
            // off by default for charts that use this preset.
            chartTemplate.AppearanceTemplates.Miscellaneous.IsAutoScroll = false;
            // The crosshair label colour is ColorWhite while its font, set next, uses ColorBlack,
            // so the text colour is kept different from the label colour; setting both to the same
            // member would make them identical.
            chartTemplate.AppearanceTemplates.CrossHair.LabelColorValue = ColorWhite;
            // Assigning a new FontTemplate replaces the crosshair's font object outright, so
            // family, size and colour all come from this initializer and none of the constructor's
            // font settings survive.
            chartTemplate.AppearanceTemplates.CrossHair.Font = new Charts.Templates.Implementation.FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };
            // Crosshair line, line style and border all take ColorWhite and a solid dash style,
            // matching the label colour set just above.
            chartTemplate.AppearanceTemplates.CrossHair.Line.ColorValue = ColorWhite;
            chartTemplate.AppearanceTemplates.CrossHair.Line.Style = DashStyle.Solid;
            chartTemplate.AppearanceTemplates.CrossHair.BorderColorValue = ColorWhite;
            // Grid lines use a literal hex string instead of a named colour member, drawn with a
            // dotted dash style so they read as lighter than the solid crosshair and ruler lines.
            chartTemplate.AppearanceTemplates.GridLines.ColorValue = "#778899";
            chartTemplate.AppearanceTemplates.GridLines.Style = DashStyle.Dot;
            // Ruler line and font use ColorWhite over a ColorBlack background, the same pairing
            // the surface uses below.
            chartTemplate.AppearanceTemplates.Ruler.LineColorValue = ColorWhite;
            chartTemplate.AppearanceTemplates.Ruler.BackgroundColorValue = ColorBlack;
            // Like the crosshair font, this replaces the ruler's font object as a whole instead of
            // adjusting the one the constructor made.
            chartTemplate.AppearanceTemplates.Ruler.Font = new Charts.Templates.Implementation.FontTemplate
            {
                ColorValue = ColorWhite,
                Family = "Arial",
                Size = 8
            };
            // Both the domains background and the overall surface background are ColorBlack,
            // giving the dark backdrop that the green series and white labels are drawn against.
            chartTemplate.AppearanceTemplates.Surface.DomainsBackgroundColorValue = ColorBlack;
            // The spread colour is ColorWhite and its transparency is the integer 100; this is a
            // number, unlike the boolean Transparency flag used for comments further down.
            chartTemplate.AppearanceTemplates.Surface.SpreadColorValue = ColorWhite;
            chartTemplate.AppearanceTemplates.Surface.SpreadTransparency = 100;
            chartTemplate.AppearanceTemplates.Surface.BackgroundColorValue = ColorBlack;
            // Bar, OHLC bar, line and line-with-dot series all set UpColorValue and DownColorValue
            // to the same ColorGreen, so in this preset rising and falling periods are not told
            // apart by colour for these four chart types.
            chartTemplate.ChartTypes.Bar.UpColorValue = ColorGreen;
            chartTemplate.ChartTypes.Bar.DownColorValue = ColorGreen;
            chartTemplate.ChartTypes.Bar.LineWidth = 1;
            // OHLC bars repeat the bar settings exactly: green in both directions and a line width
            // of 1.
            chartTemplate.ChartTypes.OhlcBar.UpColorValue = ColorGreen;
            chartTemplate.ChartTypes.OhlcBar.DownColorValue = ColorGreen;
            chartTemplate.ChartTypes.OhlcBar.LineWidth = 1;
            // Line charts follow the same rule, with both directions ColorGreen and width 1.
            chartTemplate.ChartTypes.Line.UpColorValue = ColorGreen;
            chartTemplate.ChartTypes.Line.DownColorValue = ColorGreen;
            chartTemplate.ChartTypes.Line.LineWidth = 1;
            // The dot-line type also sets DotColorValue, and it matches the line colour, so dots
            // and connecting segments all render in ColorGreen.
            chartTemplate.ChartTypes.LineDot.UpColorValue = ColorGreen;
            chartTemplate.ChartTypes.LineDot.DownColorValue = ColorGreen;
            chartTemplate.ChartTypes.LineDot.LineWidth = 1;
            chartTemplate.ChartTypes.LineDot.DotColorValue = ColorGreen;
            // Heikin-Ashi candles separate direction by body fill, ColorBlack for up and
            // ColorWhite for down, while both border colours are ColorGreen; an up candle is
            // therefore a green outline around a body the same colour as the background.
            chartTemplate.ChartTypes.HeikinAshiCandlestick.UpColorValue = ColorBlack;
            chartTemplate.ChartTypes.HeikinAshiCandlestick.DownColorValue = ColorWhite;
            chartTemplate.ChartTypes.HeikinAshiCandlestick.UpBorderColorValue = ColorGreen;
            chartTemplate.ChartTypes.HeikinAshiCandlestick.DownBorderColorValue = ColorGreen;
            chartTemplate.ChartTypes.HeikinAshiCandlestick.LineWidth = 1;
            // Filled Japanese candlesticks use exactly the same four colours and width as the
            // Heikin-Ashi candles above, so the two candle types look the same in this preset.
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.UpColorValue = ColorBlack;
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.DownColorValue = ColorWhite;
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.UpBorderColorValue = ColorGreen;
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.DownBorderColorValue = ColorGreen;
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.LineWidth = 1;
            // Hollow candlesticks set only body colours, up ColorGreen and down ColorWhite, and no
            // border colours, so their outlines come from the constructor defaults.
            chartTemplate.ChartTypes.JapaneseCandlestickHollow.UpColorValue = ColorGreen;
            chartTemplate.ChartTypes.JapaneseCandlestickHollow.DownColorValue = ColorWhite;
            chartTemplate.ChartTypes.JapaneseCandlestickHollow.LineWidth = 1;
            // Renko sets a box size of 10 alongside its colours; the colour scheme itself copies
            // the filled candles, with ColorBlack and ColorWhite bodies inside ColorGreen borders.
            chartTemplate.ChartTypes.Renko.BoxSize = 10;
            chartTemplate.ChartTypes.Renko.LineWidth = 1;
            chartTemplate.ChartTypes.Renko.DownBorderColorValue = ColorGreen;
            chartTemplate.ChartTypes.Renko.DownColorValue = ColorWhite;
            chartTemplate.ChartTypes.Renko.UpBorderColorValue = ColorGreen;
            chartTemplate.ChartTypes.Renko.UpColorValue = ColorBlack;
            // Point-and-figure gets only direction colours, ColorWhite down and ColorGreen up, and
            // no line width, so its width keeps the constructor value.
            chartTemplate.ChartTypes.PointFigure.DownColorValue = ColorWhite;
            chartTemplate.ChartTypes.PointFigure.UpColorValue = ColorGreen;
            // C# assignment is right-associative, so Color.White is first stored in LabelColor,
            // then that same value is written to Line.Color and finally to BorderColor. These
            // three properties take System.Drawing.Color values rather than the string-based
            // ColorValue properties used elsewhere, which is why Color.White appears here instead
            // of ColorWhite.
            chartTemplate.LabelsTemplates.CurrentRate.BorderColor =
                chartTemplate.LabelsTemplates.CurrentRate.Line.Color =
                    chartTemplate.LabelsTemplates.CurrentRate.LabelColor = Color.White;
            // Only the colour of the existing current-rate font is changed here; no new
            // FontTemplate is assigned, so its family and size stay as the constructor set them.
            chartTemplate.LabelsTemplates.CurrentRate.Font.ColorValue = ColorBlack;
            // Stop-order labels use ColorWhite for border and line and ColorGray for the label
            // itself, with a fresh white Arial 8 font.
            chartTemplate.LabelsTemplates.StopOrder.BorderColorValue = ColorWhite;
            chartTemplate.LabelsTemplates.StopOrder.LabelColorValue = ColorGray;
            chartTemplate.LabelsTemplates.StopOrder.Line.ColorValue = ColorWhite;
            chartTemplate.LabelsTemplates.StopOrder.Font = new Charts.Templates.Implementation.FontTemplate
            {
                ColorValue = ColorWhite,
                Family = "Arial",
                Size = 8
            };
            // Limit-order labels repeat the stop-order settings value for value, so the two order
            // kinds look the same in this preset; changing one set does not change the other.
            chartTemplate.LabelsTemplates.LimitOrder.BorderColorValue = ColorWhite;
            chartTemplate.LabelsTemplates.LimitOrder.LabelColorValue = ColorGray;
            chartTemplate.LabelsTemplates.LimitOrder.Line.ColorValue = ColorWhite;
            chartTemplate.LabelsTemplates.LimitOrder.Font = new Charts.Templates.Implementation.FontTemplate
            {
                ColorValue = ColorWhite,
                Family = "Arial",
                Size = 8
            };
            // Attached-order labels differ from the stop and limit ones: border and line take the
            // literal string "#7F7F00", the label uses ColorYellow, and the font is ColorBlack, so
            // the text colour differs from the label colour.
            chartTemplate.LabelsTemplates.AttachedOrder.BorderColorValue = "#7F7F00";
            chartTemplate.LabelsTemplates.AttachedOrder.LabelColorValue = ColorYellow;
            chartTemplate.LabelsTemplates.AttachedOrder.Line.ColorValue = "#7F7F00";
            chartTemplate.LabelsTemplates.AttachedOrder.Font = new Charts.Templates.Implementation.FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };
            // Position labels give profit and loss the same ColorWhite border, so in this preset
            // the border colour alone does not show whether a position is in profit or in loss.
            chartTemplate.LabelsTemplates.PositionTemplate.ProfitBorderColorValue = ColorWhite;
            chartTemplate.LabelsTemplates.PositionTemplate.LossBorderColorValue = ColorWhite;
            chartTemplate.LabelsTemplates.PositionTemplate.Line.ColorValue = ColorWhite;
            chartTemplate.LabelsTemplates.PositionTemplate.Font = new Charts.Templates.Implementation.FontTemplate
            {
                ColorValue = ColorWhite,
                Family = "Arial",
                Size = 8
            };
            // Andrews pitchfork labels are on and drawn in the same "#0000FF" string used for its
            // major and minor lines, so labels and lines share one colour.
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.IsLabelsVisible = true;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.LabelFont = new Charts.Templates.Implementation
                .FontTemplate
            {
                ColorValue = "#0000FF",
                Family = "Arial",
                Size = 8
            };
            // The pitchfork's major line is solid with width 1; its minor lines below use the same
            // colour, style and width, so only visibility and value distinguish them.
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Width = 1;
            // Minor lines are written by index from 0 through 15 with no Add calls, so the
            // collection must already hold at least 16 entries when the template is built; a
            // shorter one would throw an out-of-range exception on the first missing index.
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Visibility = true;
            // For the pitchfork each minor line's Value equals its index, running from 0 at index
            // 0 up to 15 at index 15.
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Value = 0;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Width = 1;
            // Only indexes 0 and 1 are visible by default; indexes 2 through 15 are configured but
            // hidden, so a user who enables them sees the same solid width-1 lines already styled
            // here.
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Value = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Value = 2;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Value = 3;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Value = 4;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Value = 5;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Value = 6;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Value = 7;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Value = 8;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Value = 9;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Value = 10;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Value = 11;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Value = 12;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Value = 13;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Value = 14;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Value = 15;
            // The equidistant channel extends to the right and shares the pitchfork's colour,
            // solid style and width 1.
            chartTemplate.ChartObjects.ChannelObjects.EquidistantChannel.LineExtending = Charts.ChartObjects
                .Implementations.Enums.LineExtendings.Right;
            chartTemplate.ChartObjects.ChannelObjects.EquidistantChannel.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.EquidistantChannel.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.EquidistantChannel.Width = 1;
            // The Raff, regression, standard error and standard deviation tools all take their
            // line source from the median price and draw in solid blue at width 1.
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.LineSource = Charts.ChartObjects
                .Implementations.Enums.LineSources.Median;
            // The Raff channel extends to the right, like the equidistant channel and the two
            // deviation channels further down.
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.Extending = Charts.ChartObjects
                .Implementations.Enums.LineExtendings.Right;
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.Width = 1;
            // The regression line sets the median line source, colour, style and width but no
            // extending property, so how far it extends is left to the constructor default.
            chartTemplate.ChartObjects.ChannelObjects.RegressionLine.LineSource = Charts.ChartObjects.Implementations.Enums.LineSources.Median;
            chartTemplate.ChartObjects.ChannelObjects.RegressionLine.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.RegressionLine.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.RegressionLine.Width = 1;
            // The standard error channel uses a Deviation of 2; the standard deviation channel
            // below uses the same value, so both start with equal width settings.
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.Deviation = 2;
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.LineSource = Charts.ChartObjects.Implementations.Enums.LineSources.Median;
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.Extending =
                Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.Width = 1;
            // Apart from its type, the standard deviation channel is configured identically to the
            // standard error channel: deviation 2, median source, extended right, solid width 1.
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.Deviation = 2;
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.LineSource = Charts.ChartObjects.Implementations.Enums.LineSources.Median;
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.Extending =
                Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.Width = 1;
            // The local holds Color.Red once and is reused for the horizontal, trend,
            // trend-by-angle, vertical and freehand lines and for the two trend label fonts;
            // changing this single assignment recolours all of them together. It must be assigned
            // before its first use on the next line.
            var color = Color.Red;
            // The horizontal line gets colour, solid style and width 1 but no extending setting.
            chartTemplate.ChartObjects.ChartLines.HorizontalLine.Color = color;
            chartTemplate.ChartObjects.ChartLines.HorizontalLine.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChartLines.HorizontalLine.Width = 1;
            // Trend lines extend to the right and use the shared red colour, solid style and width
            // 1.
            chartTemplate.ChartObjects.ChartLines.TrendLine.LineExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            chartTemplate.ChartObjects.ChartLines.TrendLine.Color = color;
            chartTemplate.ChartObjects.ChartLines.TrendLine.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChartLines.TrendLine.Width = 1;
            // This writes Color on the trend line's existing LabelFont rather than assigning a new
            // FontTemplate, so the label keeps the constructor's family and size and only its
            // colour changes.
            chartTemplate.ChartObjects.ChartLines.TrendLine.LabelFont.Color = color;
            // The trend line by angle copies the trend line settings exactly: extended right,
            // shared red colour, solid width 1, and a recoloured existing label font.
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.LineExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.Color = color;
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.Width = 1;
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.LabelFont.Color = color;
            // Vertical and freehand lines receive only the shared red colour; style and width are
            // not set for them, so those come from the constructor.
            chartTemplate.ChartObjects.ChartLines.VerticalLine.Color = color;
            chartTemplate.ChartObjects.ChartLines.FreeHand.Color = color;
            // Comments are aligned with StringAlignment.Near, which places text at the start of
            // the layout area, to the left for left-to-right text.
            chartTemplate.ChartObjects.Comment.Alignment = StringAlignment.Near;
            // The comment fill is ColorWhite and its font is ColorSilver, and Transparency is
            // switched on just below.
            chartTemplate.ChartObjects.Comment.FillColorValue = ColorWhite;
            chartTemplate.ChartObjects.Comment.Font = new Charts.Templates.Implementation.FontTemplate
            {
                ColorValue = ColorSilver,
                Family = "Arial",
                Size = 8
            };
            // This Transparency is a boolean flag, unlike the numeric SpreadTransparency on the
            // surface.
            chartTemplate.ChartObjects.Comment.Transparency = true;
            // Each of the six Fibonacci tools below gets a new ColorYellow Arial 8 label font and
            // a major line in ColorRed, dotted, width 1; their minor lines are ColorYellow.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.LabelFont = new Charts.Templates.Implementation
                .FontTemplate
            {
                ColorValue = ColorYellow,
                Family = "Arial",
                Size = 8
            };
            // The major line is the only dotted line among the Fibonacci settings; every minor
            // line given an explicit style is solid.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.ColorValue = ColorRed;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Style = DashStyle.Dot;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Width = 1;
            // Fibonacci minor lines use the same index order and Value for every tool: 0.0, 23.6,
            // 38.2, 50.0, 61.8, 76.4, 78.6, 100.0, 123.6, 138.2, 150.0, 161.8, 176.4, 178.6,
            // 200.0, 223.6 for indexes 0 through 15. The tools differ only in which of these
            // indexes are visible.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Width = 1;
            // For the arc, index 0 at Value 0.0 is hidden, unlike the channel, expansion, fan,
            // retracement and time extension, which all show their 0.0 line.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Value = 0.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Width = 1;
            // The arc shows indexes 1 through 5 and 7 through 11, that is 23.6 to 76.4 and 100.0
            // to 161.8; indexes 0, 6 and 12 through 15 stay hidden.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Visibility = false;
            // Index 6 at 78.6 is hidden here, and it is hidden for every Fibonacci tool in this
            // method, while its neighbour 76.4 at index 5 is always shown.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Value = 100.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Value = 223.6;
            // IsFull is false for the arc while its labels are turned on.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.IsFull = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.IsLabelsVisible = true;
            // The Fibonacci channel uses the same font, major line and minor line styling as the
            // arc.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.LabelFont = new Charts.Templates.Implementation
                .FontTemplate
            {
                ColorValue = ColorYellow,
                Family = "Arial",
                Size = 8
            };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.ColorValue = ColorRed;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Style = DashStyle.Dot;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Width = 1;
            // For the channel, indexes 0 through 5 and 7 are visible, from 0.0 to 100.0 except
            // 78.6, and every level above 100.0, indexes 8 through 15, is hidden.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Value = 0.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Value = 100.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Value = 223.6;
            // Channel labels are on and its lines extend to the right; this is the only Fibonacci
            // tool here whose lines extending is set to Right.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.IsLabelsVisible = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.LinesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            // The Fibonacci expansion receives the same font and major line settings as the tools
            // before it.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.LabelFont = new Charts.Templates.Implementation
                .FontTemplate
            {
                ColorValue = ColorYellow,
                Family = "Arial",
                Size = 8
            };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.ColorValue = ColorRed;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Style = DashStyle.Dot;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Value = 0.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Width = 1;
            // Expansion hides index 1 at 23.6, which the arc, channel, retracement and time
            // extension all show; it still shows 0.0 at index 0.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Value = 100.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Width = 1;
            // Expansion shows 150.0 and 161.8 at indexes 10 and 11 while hiding 123.6 and 138.2 at
            // indexes 8 and 9, so its visible set is 0, 2 through 5, 7, 10 and 11.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Value = 223.6;
            // Expansion lines do not extend, but its percent and price labels extend to the right;
            // the retracement below uses the same three settings.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.LinesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.None;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.PercentsExtending =
                Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.PricesExtending =
                Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            // The Fibonacci fan uses the same font and major line style as the other Fibonacci
            // tools.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.LabelFont = new Charts.Templates.Implementation
                .FontTemplate
            {
                ColorValue = ColorYellow,
                Family = "Arial",
                Size = 8
            };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.ColorValue = ColorRed;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Style = DashStyle.Dot;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Value = 0.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Width = 1;
            // The fan shows indexes 0, 2 through 5 and 7: 0.0, then 38.2 to 76.4, then 100.0.
            // Index 1 and everything from index 8 upward are hidden.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Value = 100.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Value = 223.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.IsLabelsVisible = true;
            // The fan uses a boolean IsExtendLines, set to false, rather than the LineExtendings
            // enum the channel, expansion and retracement use.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.IsExtendLines = false;
            // The retracement is styled like the other Fibonacci tools and shows the most levels
            // of any of them.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.LabelFont = new Charts.Templates.Implementation
                .FontTemplate
            {
                ColorValue = ColorYellow,
                Family = "Arial",
                Size = 8
            };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.ColorValue = ColorRed;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Style = DashStyle.Dot;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Width = 1;
            // Retracement shows indexes 0 through 5, 7 through 12 and 14, hiding only 6, 13 and
            // 15, which are 78.6, 178.6 and 223.6.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Value = 0.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Value = 100.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].ColorValue = ColorYellow;
            // From index 8 onward the retracement sets only colour, visibility and value; Style
            // and Width are not written for indexes 8 through 15, so those lines keep the
            // constructor's style and width.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Value = 223.6;
            // Like the expansion, retracement lines do not extend while its percent and price
            // labels extend to the right.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.LinesExtending = Charts.ChartObjects
                .Implementations.Enums.LineExtendings.None;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.PercentsExtending =
                Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.PricesExtending =
                Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
            // The time extension shares the font and major line settings of the other Fibonacci
            // tools and, like the retracement, shows every index except 6, 13 and 15.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.LabelFont = new Charts.Templates
                .Implementation.FontTemplate
            {
                ColorValue = ColorYellow,
                Family = "Arial",
                Size = 8
            };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.ColorValue = ColorRed;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Style = DashStyle.Dot;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Value = 0.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Value = 100.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].ColorValue = ColorYellow;
            // For the time extension, indexes 9, 10, 13, 14 and 15 set no Style or Width, while
            // indexes 0 through 8, 11 and 12 set them to solid and 1; the unset ones keep the
            // constructor values.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].ColorValue = ColorYellow;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Value = 223.6;
            // Only labels are switched on for the time extension; unlike the other Fibonacci
            // tools, it sets no extending property of any kind.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.IsLabelsVisible = true;
            // All Gann tools use the same "#0000FF" string as the channel tools, with solid lines.
            chartTemplate.ChartObjects.GannObjects.GannLine.Line.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.GannObjects.GannLine.Line.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.GannObjects.GannLine.Line.Width = 1;
            // The Gann grid minor line gets colour, solid style and width 1.
            chartTemplate.ChartObjects.GannObjects.GannGrid.MinorLine.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.GannObjects.GannGrid.MinorLine.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.GannObjects.GannGrid.MinorLine.Width = 1;
            // The Gann grid major line sets colour and style but no Width, so its width comes from
            // the constructor; the Gann fan major line below is handled the same way.
            chartTemplate.ChartObjects.GannObjects.GannGrid.MajorLine.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.GannObjects.GannGrid.MajorLine.Style = DashStyle.Solid;
            // The Gann fan minor line mirrors the Gann grid minor line: same colour string, solid,
            // width 1.
            chartTemplate.ChartObjects.GannObjects.GannFan.MinorLine.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.GannObjects.GannFan.MinorLine.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.GannObjects.GannFan.MinorLine.Width = 1;
            chartTemplate.ChartObjects.GannObjects.GannFan.MajorLine.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.GannObjects.GannFan.MajorLine.Style = DashStyle.Solid;
            // Each labeled shape uses the same "#800000FF" string for both border and fill, so
            // border and fill always share one colour; changing only one of the two separates
            // them.
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderColorValue = "#800000FF";
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderStyle = DashStyle.Solid;
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderWidth = 1;
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.FillColorValue = "#800000FF";
            // The ellipse, parallelogram and triangle all receive the single fontTemplate local
            // built at the top of the method, and their label visibility is on; the property name
            // LabelVisiblity is used as the API spells it.
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelFont = fontTemplate;
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelVisiblity = true;
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderColorValue = "#800000FF";
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderStyle = DashStyle.Solid;
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderWidth = 1;
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.FillColorValue = "#800000FF";
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelFont = fontTemplate;
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelVisiblity = true;
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderColorValue = "#800000FF";
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderStyle = DashStyle.Solid;
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderWidth = 1;
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.FillColorValue = "#800000FF";
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelFont = fontTemplate;
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelVisiblity = true;
            // Symbols default to ColorRed and SymbolSize.Normal from the SolnoTix.Algo.Enums
            // namespace.
            chartTemplate.ChartObjects.Symbol.ColorValue = ColorRed;
            chartTemplate.ChartObjects.Symbol.Size = SolnoTix.Algo.Enums.SymbolSize.Normal;
            // The template is handed back fully built; it is created inside this call, so nothing
            // else holds a reference to it and the caller may modify it freely.
            return chartTemplate;
        }
    }
}
