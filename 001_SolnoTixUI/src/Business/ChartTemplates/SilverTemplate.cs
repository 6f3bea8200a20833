/*
 * Builds the Silver chart appearance preset as one fully populated ChartTemplate object. A single
 * static factory creates an empty template and then assigns every setting in a fixed sequence. The
 * groups are appearance, bar and candle styles, price and order labels, and then each drawing
 * tool: channels, plain lines, comments, the Fibonacci family, Gann objects, labeled shapes and
 * symbols. No state is kept between calls, so each call yields an independent object. Two locals
 * link settings across distant lines: a shared Arial 8 black font for the labeled shapes, and a
 * black Color for the chart lines.
 */
#region

using System.Drawing;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.Implementation.Bars;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;

#endregion

namespace SolnoTix.UI.Business.ChartTemplates
{
    /// <summary>
    /// Preset class with no fields or instance members of its own. ColorBlack, ColorRed,
    /// ColorYellow and the other unqualified color names used below are not declared here, so they
    /// come from the Template base class chain. Editing those shared names would recolor this
    /// preset together with anything else that reads them.
    /// </summary>
    internal class SilverTemplate : Template
    {
        /// <summary>
        /// Allocates a new ChartTemplate on every call and fills it line by line, with no branching
        /// and no loops. The result therefore depends only on the literals here and on whatever the
        /// ChartTemplate constructor prepares. Assignments to distinct properties are independent,
        /// so their order matters only where a local is declared before it is read. Callers can
        /// change the returned object freely without affecting later calls, because nothing is
        /// cached.
        /// </summary>
        public static ChartTemplate Create()
        {
            // Black Arial size 8 label font, declared first and read only near the end by the
            // ellipse, parallelogram and triangle shape templates. Elsewhere the same family and
            // size are written out again as fresh FontTemplate initializers, so changing this
            // local alters the three shapes only. Those other fonts must be edited where they
            // appear.
            FontTemplate font = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };
            // Every later statement reaches into nested groups such as AppearanceTemplates,
            // ChartTypes, LabelsTemplates and ChartObjects without ever assigning those groups.
            // They therefore have to exist once construction finishes; if any of them were null,
            // the first access into it would throw a NullReferenceException and no template would
            // be returned. The MinorLines collections likewise have to be populated already,
            // because the code only indexes into them and never adds entries.
            ChartTemplate chartTemplate = new ChartTemplate(true);
            // Disables the automatic scrolling flag in the miscellaneous appearance group. It is
            // the only setting this preset touches in that group.
            chartTemplate.AppearanceTemplates.Miscellaneous.IsAutoScroll = false;
            // The crosshair label is filled with the inherited yellow. Its font is given as a
            // literal hex string rather than one of the named color members, so a change to
            // ColorBlack leaves this font as it is. Its line uses ColorBlack and a solid dash
            // style.
            chartTemplate.AppearanceTemplates.CrossHair.LabelColorValue = ColorYellow;
            chartTemplate.AppearanceTemplates.CrossHair.Font = new FontTemplate { ColorValue = "#080000", Family = "Arial", Size = 8 };
            chartTemplate.AppearanceTemplates.CrossHair.Line.ColorValue = ColorBlack;
            chartTemplate.AppearanceTemplates.CrossHair.Line.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            // Grid lines are drawn with DashStyle.Dot, which is the only dotted style anywhere in
            // this preset. Every other line style assigned here is DashStyle.Solid. The grid color
            // literal is the same as the ruler line color two lines below, so change both together
            // if they should continue to match.
            chartTemplate.AppearanceTemplates.GridLines.ColorValue = "#ACB2B8";
            chartTemplate.AppearanceTemplates.GridLines.Style = global::System.Drawing.Drawing2D.DashStyle.Dot;
            chartTemplate.AppearanceTemplates.Ruler.LineColorValue = "#ACB2B8";
            // The ruler background and the two surface background literals differ from one
            // another, so the ruler strip, the chart domains and the outer surface each get their
            // own fill. The ruler font is built inline with the same values as the shared font
            // local rather than reusing it.
            chartTemplate.AppearanceTemplates.Ruler.BackgroundColorValue = "#EEF0F7";
            chartTemplate.AppearanceTemplates.Ruler.Font = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            chartTemplate.AppearanceTemplates.Surface.DomainsBackgroundColorValue = "#E9EDF3";
            // The spread color literal also appears later as the standard error channel color, so
            // the two match. SpreadTransparency takes the integer 100. Its scale and direction are
            // defined by the template library, not here, so check that definition before choosing
            // another number.
            chartTemplate.AppearanceTemplates.Surface.SpreadColorValue = "#FF8000";
            chartTemplate.AppearanceTemplates.Surface.SpreadTransparency = 100;
            chartTemplate.AppearanceTemplates.Surface.BackgroundColorValue = "#D7DDE7";
            // Bar, OHLC bar, Line and LineDot all receive ColorBlack for both the up and the down
            // color and a line width of 1. Under this preset, rising and falling periods for these
            // four chart types therefore cannot be told apart by color. Giving them distinct up
            // and down colors requires changing each pair separately.
            chartTemplate.ChartTypes.Bar.UpColorValue = ColorBlack;
            chartTemplate.ChartTypes.Bar.DownColorValue = ColorBlack;
            chartTemplate.ChartTypes.Bar.LineWidth = 1;
            chartTemplate.ChartTypes.OhlcBar.UpColorValue = ColorBlack;
            chartTemplate.ChartTypes.OhlcBar.DownColorValue = ColorBlack;
            chartTemplate.ChartTypes.OhlcBar.LineWidth = 1;
            chartTemplate.ChartTypes.Line.UpColorValue = ColorBlack;
            chartTemplate.ChartTypes.Line.DownColorValue = ColorBlack;
            chartTemplate.ChartTypes.Line.LineWidth = 1;
            // LineDot has a separate dot color in addition to its up and down colors. It is set to
            // ColorBlack as well, so dots and lines have the same color.
            chartTemplate.ChartTypes.LineDot.UpColorValue = ColorBlack;
            chartTemplate.ChartTypes.LineDot.DownColorValue = ColorBlack;
            chartTemplate.ChartTypes.LineDot.LineWidth = 1;
            chartTemplate.ChartTypes.LineDot.DotColorValue = ColorBlack;
            // Heikin Ashi candles use a four-color scheme: a fill color and a border color for
            // each direction. Up is deep sky blue with a dark blue border, and down is red with a
            // dark red border. The filled Japanese candlestick and the Renko settings below reuse
            // exactly these four inherited members.
            chartTemplate.ChartTypes.HeikinAshiCandlestick.UpColorValue = ColorDeepSkyBlue;
            chartTemplate.ChartTypes.HeikinAshiCandlestick.DownColorValue = ColorRed;
            chartTemplate.ChartTypes.HeikinAshiCandlestick.UpBorderColorValue = ColorDarkBlue;
            chartTemplate.ChartTypes.HeikinAshiCandlestick.DownBorderColorValue = ColorDarkRed;
            chartTemplate.ChartTypes.HeikinAshiCandlestick.LineWidth = 1;
            // Filled Japanese candlesticks repeat the Heikin Ashi scheme one for one, so both
            // candle types look the same apart from how their bodies are computed. Changing one of
            // the four members inherited from Template recolors both types together.
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.UpColorValue = ColorDeepSkyBlue;
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.DownColorValue = ColorRed;
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.UpBorderColorValue = ColorDarkBlue;
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.DownBorderColorValue = ColorDarkRed;
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.LineWidth = 1;
            // Hollow Japanese candlesticks receive only an up and a down color, both ColorBlack,
            // plus width 1. No border colors are assigned for this type here.
            chartTemplate.ChartTypes.JapaneseCandlestickHollow.UpColorValue = ColorBlack;
            chartTemplate.ChartTypes.JapaneseCandlestickHollow.DownColorValue = ColorBlack;
            chartTemplate.ChartTypes.JapaneseCandlestickHollow.LineWidth = 1;
            // Renko receives a box size of 10 and a width of 1, and then the same fill and border
            // pairs as the candles. The four color properties are assigned down first and up
            // second, the opposite order to the candle blocks, but the end values are identical.
            // The unit of the box size is defined by the Renko implementation.
            chartTemplate.ChartTypes.Renko.BoxSize = 10;
            chartTemplate.ChartTypes.Renko.LineWidth = 1;
            chartTemplate.ChartTypes.Renko.DownBorderColorValue = ColorDarkRed;
            chartTemplate.ChartTypes.Renko.DownColorValue = ColorRed;
            chartTemplate.ChartTypes.Renko.UpBorderColorValue = ColorDarkBlue;
            chartTemplate.ChartTypes.Renko.UpColorValue = ColorDeepSkyBlue;
            // Point and figure receives only an up and a down color, red for down and deep sky
            // blue for up, which match the candle fills. No width or border is set for it here.
            chartTemplate.ChartTypes.PointFigure.DownColorValue = ColorRed;
            chartTemplate.ChartTypes.PointFigure.UpColorValue = ColorDeepSkyBlue;
            // The current-rate label is colored through System.Drawing Color values instead of hex
            // strings. The three-argument Color.FromArgb builds an opaque color from red, green
            // and blue components, so this fill has no transparency.
            chartTemplate.LabelsTemplates.CurrentRate.LabelColor = Color.FromArgb(255, 150, 45);
            // A chained assignment runs from right to left. Color.FromArgb(230, 115, 0) is first
            // stored in the line color, and that same value is then stored in the border color.
            // The price line and the label border are therefore always identical after this
            // statement. To give them different colors, split it into two separate assignments.
            chartTemplate.LabelsTemplates.CurrentRate.BorderColor = chartTemplate.LabelsTemplates.CurrentRate.Line.Color = Color.FromArgb(230, 115, 0);
            // Only the color of the existing current-rate font is changed, to white. Its family
            // and size stay as construction left them, unlike the order labels below, which get
            // whole new FontTemplate objects.
            chartTemplate.LabelsTemplates.CurrentRate.Font.ColorValue = ColorWhite;
            // Stop-order labels use one dark literal for both the border and the price line, a
            // gray fill and white Arial 8 text. This is the only label group in which a line width
            // of 1 is assigned explicitly.
            chartTemplate.LabelsTemplates.StopOrder.BorderColorValue = "#20282C";
            chartTemplate.LabelsTemplates.StopOrder.LabelColorValue = ColorGray;
            chartTemplate.LabelsTemplates.StopOrder.Line.ColorValue = "#20282C";
            chartTemplate.LabelsTemplates.StopOrder.Line.Width = 1;
            chartTemplate.LabelsTemplates.StopOrder.Font = new FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
            // Limit-order labels copy the stop-order border, fill, line color and font values.
            // Under this preset a limit order and a stop order are therefore drawn alike and
            // cannot be told apart by color.
            chartTemplate.LabelsTemplates.LimitOrder.BorderColorValue = "#20282C";
            chartTemplate.LabelsTemplates.LimitOrder.LabelColorValue = ColorGray;
            chartTemplate.LabelsTemplates.LimitOrder.Line.ColorValue = "#20282C";
            chartTemplate.LabelsTemplates.LimitOrder.Font = new FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
            // Attached-order labels use a separate literal for the border and the line, with a
            // yellow fill. Unlike the other order labels they use black text, so their text color
            // follows ColorBlack.
            chartTemplate.LabelsTemplates.AttachedOrder.BorderColorValue = "#7F7F00";
            chartTemplate.LabelsTemplates.AttachedOrder.LabelColorValue = ColorYellow;
            chartTemplate.LabelsTemplates.AttachedOrder.Line.ColorValue = "#7F7F00";
            chartTemplate.LabelsTemplates.AttachedOrder.Font = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            // The profit border and the loss border of position labels are set to the same
            // literal, and that literal is also the one used for stop and limit orders. A winning
            // position and a losing one therefore have identical borders under this preset.
            chartTemplate.LabelsTemplates.PositionTemplate.ProfitBorderColorValue = "#20282C";
            chartTemplate.LabelsTemplates.PositionTemplate.LossBorderColorValue = "#20282C";
            chartTemplate.LabelsTemplates.PositionTemplate.Line.ColorValue = "#20282C";
            chartTemplate.LabelsTemplates.PositionTemplate.Font = new FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
            // Andrews pitchfork labels are turned on. They use their own black Arial 8 font
            // instance, not the shared font local.
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.IsLabelsVisible = true;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            // The pitchfork median, or major, line uses the literal "#800080", solid, width 1.
            // Hidden minor slots 2 to 15 reuse this exact literal. Slots 0 and 1 use the slightly
            // different "#7F007F".
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Width = 1;
            // Sixteen minor slots, indexes 0 to 15, are set one by one with Value equal to the
            // index: slot 0 gets 0.0, slot 1 gets 1.0, and so on up to 15.0. Only slots 0 and 1
            // have Visibility true, so a new pitchfork shows just two minor lines.
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].ColorValue = "#7F007F";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Value = 0.0;
            // Slot 1 is the second and last visible pitchfork minor line. It shares slot 0's
            // literal color, which differs from that of the major line.
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].ColorValue = "#7F007F";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Value = 1.0;
            // From slot 2 onward every pitchfork minor line is hidden and takes the major line's
            // color. Values continue the index pattern: 2.0 here, rising by 1.0 per slot. A user
            // who turns these slots on sees lines colored like the median line.
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Value = 2.0;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Value = 3.0;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Value = 4.0;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Value = 5.0;
            // Slot 6 carries Value 6.0 and remains hidden, following the same pattern as slots 2
            // to 5. Each block sets color, style, width, visibility and value in that order.
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Value = 6.0;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Value = 7.0;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Value = 8.0;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Value = 9.0;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Value = 10.0;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Value = 11.0;
            // Slot 12 holds Value 12.0. As in every hidden pitchfork slot, only Visibility needs
            // changing to show it, because color, style and width are already filled in.
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Value = 12.0;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Value = 13.0;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Value = 14.0;
            // Slot 15 is the highest pitchfork index written. Its Value of 15.0 completes the run
            // from 0.0 in steps of 1.0. If the MinorLines collection held fewer than sixteen
            // entries, indexing here would fail for a list or array.
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].ColorValue = "#800080";
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Value = 15.0;
            // The equidistant channel is not extended past its anchor points. It is drawn in
            // ColorBlack, solid, width 1. The enum types used here are written with a global::
            // prefix, which resolves the names from the root namespace.
            chartTemplate.ChartObjects.ChannelObjects.EquidistantChannel.LineExtending = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.None;
            chartTemplate.ChartObjects.ChannelObjects.EquidistantChannel.ColorValue = ColorBlack;
            chartTemplate.ChartObjects.ChannelObjects.EquidistantChannel.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.EquidistantChannel.Width = 1;
            // The Raff regression channel computes from closing prices, as the LineSource value
            // shows, and extends in both directions. Its color is its own literal and is not
            // shared with any other object in this preset.
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.LineSource = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineSources.Close;
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.Extending = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.ColorValue = "#800000";
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.Width = 1;
            // The regression line also uses closing prices, but no extending is assigned to it
            // here. It is ColorBlack, solid, width 1, which distinguishes it from the colored Raff
            // and standard error channels.
            chartTemplate.ChartObjects.ChannelObjects.RegressionLine.LineSource = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineSources.Close;
            chartTemplate.ChartObjects.ChannelObjects.RegressionLine.ColorValue = ColorBlack;
            chartTemplate.ChartObjects.ChannelObjects.RegressionLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.RegressionLine.Width = 1;
            // The standard error channel is placed 2.0 deviations from the center, computes from
            // closes and extends both ways. Its color literal matches the surface spread color set
            // earlier.
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.Deviation = 2.0;
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.LineSource = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineSources.Close;
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.Extending = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.ColorValue = "#FF8000";
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.Width = 1;
            // The standard deviation channel uses the same Deviation of 2.0, the same Close source
            // and the same LeftRight extension as the standard error channel, but it is drawn in
            // ColorBlack. Changing the deviation of one channel does not affect the other.
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.Deviation = 2.0;
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.LineSource = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineSources.Close;
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.Extending = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.ColorValue = ColorBlack;
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.Width = 1;
            // Local System.Drawing Color used for every chart-line object below and for the two
            // trend-line label fonts. Color is a value type, so each assignment stores its own
            // copy. Editing this single line still recolors all of those objects at once, because
            // they all read from it.
            Color color = Color.Black;
            // The horizontal line is assigned a Color value directly, not a hex string, unlike the
            // channel objects above. It is solid with width 1.
            chartTemplate.ChartObjects.ChartLines.HorizontalLine.Color = color;
            chartTemplate.ChartObjects.ChartLines.HorizontalLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChartLines.HorizontalLine.Width = 1;
            // The trend line is not extended beyond its two points. It takes the shared color,
            // solid, width 1. Its label color is set on the existing LabelFont object, so the font
            // family and size stay as construction left them.
            chartTemplate.ChartObjects.ChartLines.TrendLine.LineExtending = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.None;
            chartTemplate.ChartObjects.ChartLines.TrendLine.Color = color;
            chartTemplate.ChartObjects.ChartLines.TrendLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChartLines.TrendLine.Width = 1;
            chartTemplate.ChartObjects.ChartLines.TrendLine.LabelFont.Color = color;
            // The trend line by angle mirrors the plain trend line: no extension, the shared
            // color, solid, width 1 and a label font color change only.
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.LineExtending = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.None;
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.Color = color;
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.Width = 1;
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.LabelFont.Color = color;
            // Vertical and freehand lines receive only the shared color. Their style and width are
            // not assigned in this preset.
            chartTemplate.ChartObjects.ChartLines.VerticalLine.Color = color;
            chartTemplate.ChartObjects.ChartLines.FreeHand.Color = color;
            // Comment boxes align their text with StringAlignment.Near, which places it at the
            // start edge, the left in left-to-right layout. Their fill is yellow and their font is
            // black Arial 8. Transparency is a plain boolean here, set to true.
            chartTemplate.ChartObjects.Comment.Alignment = StringAlignment.Near;
            chartTemplate.ChartObjects.Comment.FillColorValue = ColorYellow;
            chartTemplate.ChartObjects.Comment.Font = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.Comment.Transparency = true;
            // The Fibonacci arc section begins. The label font, the major line and all sixteen
            // minor lines follow, with every line in the same blue literal, solid, width 1. The
            // five Fibonacci tools after it repeat this layout, with the same color and the same
            // sixteen values.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Width = 1;
            // All six Fibonacci tools share one ascending list of slot values: 0.0, 23.6, 38.2,
            // 50.0, 61.8, 76.4, 78.6, 100.0, 123.6, 138.2, 150.0, 161.8, 176.4, 178.6, 200.0 and
            // 223.6. Only the Visibility flags differ between tools. For the arc, slot 0 is
            // hidden, so drawing starts at 23.6.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Value = 0.0;
            // Slot 1 carries 23.6 and is visible for the arc. The arc shows slots 1 to 5 and 7 to
            // 11, which is ten lines in total.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Visibility = true;
            // Slot 3 carries 50.0, midway between 0.0 and 100.0. It is visible in every one of the
            // six Fibonacci tools in this preset.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Value = 76.4;
            // Slot 6 carries 78.6, which lies between 76.4 in slot 5 and 100.0 in slot 7. It is
            // hidden in every Fibonacci tool here, so the two close values 76.4 and 78.6 are never
            // both shown by default.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Value = 78.6;
            // Slot 7 carries 100.0 and is visible in all six tools. Values above it repeat lower
            // ones shifted by 100; for example, slot 8 is 100.0 + 23.6 = 123.6 and slot 10 is
            // 100.0 + 50.0 = 150.0.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Value = 100.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Value = 150.0;
            // Slot 11 carries 161.8, which is 100.0 + 61.8. It is the last visible arc line, so
            // arcs stop there unless later slots are switched on.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Value = 161.8;
            // Slots 12 to 15 hold 176.4, 178.6, 200.0 and 223.6. They are hidden for the arc but
            // still fully styled. 223.6 continues the offset pattern as 200.0 + 23.6.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Value = 223.6;
            // IsFull is false and labels are shown for the arc. The semantics of IsFull belong to
            // the arc implementation; this preset only sets it off.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.IsFull = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.IsLabelsVisible = true;
            // The Fibonacci channel uses the same blue, the same values and the same solid width-1
            // lines as the arc. It differs in which slots are visible: 0 to 5 and 7, which is
            // seven lines ending at 100.0.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Width = 1;
            // Unlike the arc, the channel shows slot 0, the 0.0 line. The first six channel slots,
            // 0.0 to 76.4, are all visible.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Value = 0.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Value = 78.6;
            // Slot 7, at 100.0, is the highest visible channel line. Everything from slot 8, at
            // 123.6, upward is hidden for this tool.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Value = 100.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Value = 223.6;
            // Channel labels are shown, and the channel lines extend both left and right, whereas
            // the retracement below does not extend its lines.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.IsLabelsVisible = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.LinesExtending = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            // The Fibonacci expansion shares the common values and blue styling. It shows slots 0,
            // 2 to 5, 7, 10 and 11, so the visible levels are 0.0, 38.2, 50.0, 61.8, 76.4, 100.0,
            // 150.0 and 161.8.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Value = 0.0;
            // Slot 1, at 23.6, is hidden for the expansion, which makes this the first tool in the
            // file to skip it while still showing slot 0.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Value = 100.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Value = 138.2;
            // Slots 10 and 11, at 150.0 and 161.8, are visible again for the expansion after slots
            // 8 and 9 are hidden. This gives the expansion two levels above 100.0, which the
            // channel and the fan do not show.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Value = 223.6;
            // The expansion lines extend both ways. The two caption extending settings below are
            // separate properties, so lines and captions can be configured independently.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.LinesExtending = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
            // Percent and price captions extend to the left, while the lines themselves extend
            // both ways.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.PercentsExtending = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.Left;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.PricesExtending = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.Left;
            // The Fibonacci fan uses the same values and color. Its visible slots are 0, 2 to 5
            // and 7, the same as the expansion without the 150.0 and 161.8 levels, so the fan
            // draws six lines.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Value = 0.0;
            // Slot 1, at 23.6, is hidden for the fan, as for the expansion. The arc and channel
            // keep it visible.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Value = 100.0;
            // From slot 8 onward every fan line is hidden, so 100.0 in slot 7 is the outermost fan
            // line shown.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Value = 223.6;
            // Fan labels are on. Line extension for the fan is a boolean, IsExtendLines, set to
            // false, rather than the LineExtendings enum the channel and expansion use.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.IsLabelsVisible = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.IsExtendLines = false;
            // The Fibonacci retracement has the widest default set of visible levels: slots 0 to
            // 5, 7 to 12 and 14. That gives thirteen lines, from 0.0 up to 200.0.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Width = 1;
            // Retracement slot 0, at 0.0, is visible. Together with slot 7, at 100.0, it marks
            // both ends of the measured move.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Value = 0.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Value = 100.0;
            // Slot 8, at 123.6, is visible for the retracement. Slots 8 to 12 continue past 100.0
            // up to 176.4.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Value = 176.4;
            // Slot 13, at 178.6, is hidden, mirroring slot 6 at 78.6, which is also hidden; the
            // two values differ by exactly 100.0. Slot 14, at 200.0, is shown, while the last
            // slot, at 223.6, is hidden.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Value = 223.6;
            // Retracement lines are not extended, but their percent and price captions still
            // extend to the left.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.LinesExtending = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.None;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.PercentsExtending = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.Left;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.PricesExtending = global::SolnoTix.Charts.ChartObjects.Implementations.Enums.LineExtendings.Left;
            // The Fibonacci time extension uses the same visible slots as the retracement: 0 to 5,
            // 7 to 12 and 14. Thirteen lines are shown, from 0.0 to 200.0. It is the only
            // Fibonacci tool here with no extending setting.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Width = 1;
            // Slot 0, at 0.0, is visible. Slots 0 to 5 cover 0.0 through 76.4, and slot 6, at
            // 78.6, is hidden as in every other tool.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Value = 0.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Value = 78.6;
            // Slot 7, at 100.0, is visible, and slots 8 to 11, at 123.6 through 161.8, stay
            // visible too, so the time extension continues well past 100.0.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Value = 100.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Value = 161.8;
            // Slot 12, at 176.4, is visible, slot 13, at 178.6, is hidden, slot 14, at 200.0, is
            // visible and slot 15, at 223.6, is hidden.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].ColorValue = "#0080FF";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Value = 223.6;
            // Time extension labels are on, which completes the Fibonacci tools. All six now share
            // the same blue lines and black Arial 8 label fonts.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.IsLabelsVisible = true;
            // Every Gann object uses one green literal with solid lines. Recoloring the Gann
            // family means changing each of the five ColorValue assignments that follow.
            chartTemplate.ChartObjects.GannObjects.GannLine.Line.ColorValue = "#008040";
            chartTemplate.ChartObjects.GannObjects.GannLine.Line.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.GannObjects.GannLine.Line.Width = 1;
            // The Gann grid has minor and major lines in the same color, so in this preset they
            // are distinguished only by whatever other properties the grid applies.
            chartTemplate.ChartObjects.GannObjects.GannGrid.MinorLine.ColorValue = "#008040";
            chartTemplate.ChartObjects.GannObjects.GannGrid.MinorLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.GannObjects.GannGrid.MinorLine.Width = 1;
            chartTemplate.ChartObjects.GannObjects.GannGrid.MajorLine.ColorValue = "#008040";
            chartTemplate.ChartObjects.GannObjects.GannGrid.MajorLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            // The Gann fan follows the same pattern as the grid: one color for both the minor and
            // the major lines, with a solid style.
            chartTemplate.ChartObjects.GannObjects.GannFan.MinorLine.ColorValue = "#008040";
            chartTemplate.ChartObjects.GannObjects.GannFan.MinorLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.GannObjects.GannFan.MinorLine.Width = 1;
            chartTemplate.ChartObjects.GannObjects.GannFan.MajorLine.ColorValue = "#008040";
            chartTemplate.ChartObjects.GannObjects.GannFan.MajorLine.Style = global::System.Drawing.Drawing2D.DashStyle.Solid;
            // The ellipse border uses the inherited deep sky blue, solid, width 1. Its fill
            // literal has eight hex digits, unlike the six-digit literals used for lines, so it is
            // parsed differently from a plain six-digit color.
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderColorValue = ColorDeepSkyBlue;
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderStyle = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderWidth = 1;
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.FillColorValue = "#807DA5FF";
            // All three labeled shapes receive the font local declared at the top instead of a new
            // FontTemplate each, and their labels are visible.
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelFont = font;
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelVisiblity = true;
            // The parallelogram border and fill are both literal strings, and the fill again uses
            // eight hex digits. Its label settings match the ellipse.
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderColorValue = "#CECE00";
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderStyle = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderWidth = 1;
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.FillColorValue = "#80FFFF80";
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelFont = font;
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelVisiblity = true;
            // The triangle border is ColorRed, while its fill is an eight-digit literal. It takes
            // the same shared label font and visibility as the other two shapes.
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderColorValue = ColorRed;
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderStyle = global::System.Drawing.Drawing2D.DashStyle.Solid;
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderWidth = 1;
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.FillColorValue = "#80FF8080";
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelFont = font;
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelVisiblity = true;
            // Symbol markers are drawn in ColorRed at SymbolSize.Normal. The enum is written
            // without global::, so its name resolves through the enclosing SolnoTix namespace.
            chartTemplate.ChartObjects.Symbol.ColorValue = ColorRed;
            chartTemplate.ChartObjects.Symbol.Size = SolnoTix.Algo.Enums.SymbolSize.Normal;
            // Returns the fully populated template. Nothing is stored, so a caller that needs to
            // restore these defaults can simply call Create again.
            return chartTemplate;
        }
    }
}
