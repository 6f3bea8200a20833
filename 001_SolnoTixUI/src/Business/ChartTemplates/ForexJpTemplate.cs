/*
 * Builds a fully populated ChartTemplate of drawing defaults: surface and crosshair appearance,
 * colors for each chart type, order and position label styles, and defaults for channel, line,
 * Fibonacci, Gann and shape tools. Create is the only member. It reads the up and down price
 * colors from the ForexJpColors setting once, derives two border colors from them, and reuses
 * those four locals for the candlestick, Renko and PointFigure types. Everything else gets
 * inherited color constants or literals. Every step writes into sub-objects the new template
 * already holds, including sixteen indexed minor-line entries per pitchfork and Fibonacci tool.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using GALVENO.UI.Helpers.Serialization;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.Services;
using ChartTemplate = SolnoTix.Charts.Templates.Implementation.ChartTemplate;

namespace SolnoTix.UI.Business.ChartTemplates
{
    /// <summary>
    /// Names such as ColorBlack, ColorWhite, ColorYellow, ColorGray, ColorSilver, ColorRed and
    /// ColorDeepSkyBlue are used unqualified. They are not declared here or as locals, and there is
    /// no using static directive, so they come through the Template base class. They are assigned
    /// to the same ColorValue properties that elsewhere take literal strings such as "#20282C".
    /// Changing one of these constants in the base class therefore changes every place it is used
    /// below.
    /// </summary>
    public class ForexJpTemplate : Template
    {
        /// <summary>
        /// Builds a new ChartTemplate on every call and caches nothing. The ForexJpColors setting
        /// is read again each time, so a changed setting shows up in the next template Create
        /// returns.
        /// </summary>
        public static ChartTemplate Create()
        {
            // Precondition: the setting must hold a CiColors. The explicit cast is applied without
            // a type test, and the next two lines read its members directly. Reading it once into
            // a local means all four derived colors below come from this one object.
            var colors = (CiColors)Config.Default.ForexJpColors;
            // Each configured price color is passed through SerializationHelper.ToColor. The
            // results, upColor and downColor, become the fill colors of the Heikin-Ashi, filled
            // Japanese candlestick, Renko and PointFigure types further down.
            var upColor = SerializationHelper.ToColor(colors.PriceUpColor);
            var downColor = SerializationHelper.ToColor(colors.PriceDownColor);
            // Border colors are not configured separately. Each is computed from its own fill
            // color with AdjustBrightness, so editing the setting changes fill and border
            // together. Both calls use the same factor 0.7f, which keeps up and down borders
            // derived alike; changing only one factor would make them diverge.
            var upBorderColor = GALVENO.UI.Helpers.ColorHelper.AdjustBrightness(upColor, 0.7f);
            var downBorderColor = GALVENO.UI.Helpers.ColorHelper.AdjustBrightness(downColor, 0.7f);
            // By C# rules, the nested initializer AppearanceTemplates = { Miscellaneous = {
            // IsAutoScroll = false } } does not create new objects. It sets IsAutoScroll on the
            // AppearanceTemplates and Miscellaneous instances the new template already holds, so
            // both must be non-null right after construction. The same applies to every later
            // member path in Create. Only Font and LabelFont are ever replaced with fresh objects.
            var templ = new ChartTemplate(true)
            {
                AppearanceTemplates =
                {
                    Miscellaneous =
                    {
                        IsAutoScroll = false
                    }
                }
            };



            // ColorYellow is also used for the attached-order label and the comment fill further
            // down. Editing that constant in the base class changes all three together.
            templ.AppearanceTemplates.CrossHair.LabelColorValue = ColorYellow;
            // Every FontTemplate in Create is a separate new instance, even where family, size and
            // color match. Replacing or editing one section's font object later does not touch
            // another section's. Every font created here uses Arial at size 8. This crosshair font
            // and the ruler font share the same color literal.
            templ.AppearanceTemplates.CrossHair.Font = new FontTemplate
            {
                ColorValue = "#080000",
                Family = "Arial",
                Size = 8
            };
            // The crosshair line gets a color and a style but no width, so its width stays at
            // whatever the template already had.
            templ.AppearanceTemplates.CrossHair.Line.ColorValue = ColorBlack;
            templ.AppearanceTemplates.CrossHair.Line.Style = DashStyle.Solid;
            
            // Grid lines use DashStyle.Dot, the only non-solid style assigned anywhere in Create.
            // Every other Style or BorderStyle set below is DashStyle.Solid.
            templ.AppearanceTemplates.GridLines.ColorValue = ColorSilver;
            templ.AppearanceTemplates.GridLines.Style = DashStyle.Dot;
            
            // The ruler's line and background take inherited constants. Its font repeats the
            // crosshair font's literal color, family and size, in its own FontTemplate instance.
            templ.AppearanceTemplates.Ruler.LineColorValue = ColorBlack;
            templ.AppearanceTemplates.Ruler.BackgroundColorValue = ColorWhite;
            templ.AppearanceTemplates.Ruler.Font = new FontTemplate
            {
                ColorValue = "#080000",
                Family = "Arial",
                Size = 8
            };
            
            // The domains background takes ColorWhite, while the surface background further down
            // takes its own literal. The two areas are set independently, so changing one leaves
            // the other as it is.
            templ.AppearanceTemplates.Surface.DomainsBackgroundColorValue = ColorWhite;
            // The spread gets a literal color, followed by a SpreadTransparency of 100. That
            // number is written as given, with no clamping or conversion in this method.
            templ.AppearanceTemplates.Surface.SpreadColorValue = "#FF8000";
            templ.AppearanceTemplates.Surface.SpreadTransparency = 100;
            templ.AppearanceTemplates.Surface.BackgroundColorValue = "#EEEEEE";
            
            // Bar, OhlcBar, Line and LineDot all get ColorBlack for both up and down, so these
            // types show no color difference between rising and falling bars. Only the filled
            // candlestick, Heikin-Ashi, Renko and PointFigure types below take the configured up
            // and down colors.
            templ.ChartTypes.Bar.UpColorValue = ColorBlack;
            templ.ChartTypes.Bar.DownColorValue = ColorBlack;
            // LineWidth 1 is set on every chart type in this template except PointFigure, which is
            // given no width at all.
            templ.ChartTypes.Bar.LineWidth = 1;

            // OhlcBar repeats the Bar settings value for value, so the two types look the same in
            // color and width here.
            templ.ChartTypes.OhlcBar.UpColorValue = ColorBlack;
            templ.ChartTypes.OhlcBar.DownColorValue = ColorBlack;
            templ.ChartTypes.OhlcBar.LineWidth = 1;

            templ.ChartTypes.Line.UpColorValue = ColorBlack;
            templ.ChartTypes.Line.DownColorValue = ColorBlack;
            templ.ChartTypes.Line.LineWidth = 1;
         
            // LineDot also sets DotColorValue to ColorBlack, matching its up and down colors, so
            // line and dots share one color.
            templ.ChartTypes.LineDot.UpColorValue = ColorBlack;
            templ.ChartTypes.LineDot.DownColorValue = ColorBlack;
            templ.ChartTypes.LineDot.LineWidth = 1;
            templ.ChartTypes.LineDot.DotColorValue = ColorBlack;

            // Heikin-Ashi candles take the four locals through UpColor, DownColor, UpBorderColor
            // and DownBorderColor. They are not given the ColorValue properties used by the bar
            // types, so the inherited constants have no effect on them.
            templ.ChartTypes.HeikinAshiCandlestick.UpColor = upColor;
            templ.ChartTypes.HeikinAshiCandlestick.DownColor = downColor;
            templ.ChartTypes.HeikinAshiCandlestick.UpBorderColor = upBorderColor;
            templ.ChartTypes.HeikinAshiCandlestick.DownBorderColor = downBorderColor;
            templ.ChartTypes.HeikinAshiCandlestick.LineWidth = 1;

            // Filled Japanese candlesticks get exactly the same four colors and width as
            // Heikin-Ashi. Changing the ForexJpColors setting restyles both types in step.
            templ.ChartTypes.JapaneseCandlestickFilled.UpColor = upColor;
            templ.ChartTypes.JapaneseCandlestickFilled.DownColor = downColor;
            templ.ChartTypes.JapaneseCandlestickFilled.UpBorderColor = upBorderColor;
            templ.ChartTypes.JapaneseCandlestickFilled.DownBorderColor = downBorderColor;
            templ.ChartTypes.JapaneseCandlestickFilled.LineWidth = 1;

            // Hollow candlesticks do not use the configured colors. Like the bar types, they take
            // ColorBlack for both directions and get no border colors in this template.
            templ.ChartTypes.JapaneseCandlestickHollow.UpColorValue = ColorBlack;
            templ.ChartTypes.JapaneseCandlestickHollow.DownColorValue = ColorBlack;
            templ.ChartTypes.JapaneseCandlestickHollow.LineWidth = 1;

            // Renko is the only chart type here given a BoxSize, set to the literal 10. It also
            // receives the same four derived colors as the candlestick types, written in
            // down-then-up order.
            templ.ChartTypes.Renko.BoxSize = 10;
            templ.ChartTypes.Renko.LineWidth = 1;
            templ.ChartTypes.Renko.DownBorderColor = downBorderColor;
            templ.ChartTypes.Renko.DownColor = downColor;
            templ.ChartTypes.Renko.UpBorderColor = upBorderColor;
            templ.ChartTypes.Renko.UpColor = upColor;

            // PointFigure takes only the two fill colors. Its border colors and line width keep
            // whatever values the template already had.
            templ.ChartTypes.PointFigure.DownColor = downColor;
            templ.ChartTypes.PointFigure.UpColor = upColor;


            // Only the current-rate font color is changed. This writes into the existing Font
            // object instead of assigning a new FontTemplate, so Font must already be non-null,
            // and its family and size stay as they were.
            templ.LabelsTemplates.CurrentRate.Font.ColorValue = ColorWhite;

            // The border and the order line share one literal. The label color is ColorGray, and
            // the text uses ColorWhite in Arial at size 8.
            templ.LabelsTemplates.StopOrder.BorderColorValue = "#20282C";
            templ.LabelsTemplates.StopOrder.LabelColorValue = ColorGray;
            templ.LabelsTemplates.StopOrder.Line.ColorValue = "#20282C";
            templ.LabelsTemplates.StopOrder.Font = new FontTemplate
            {
                ColorValue = ColorWhite,
                Family = "Arial",
                Size = 8
            };

            // The limit-order block repeats the stop-order block value for value. Nothing links
            // the two, so keeping them alike means editing both.
            templ.LabelsTemplates.LimitOrder.BorderColorValue = "#20282C";
            templ.LabelsTemplates.LimitOrder.LabelColorValue = ColorGray;
            templ.LabelsTemplates.LimitOrder.Line.ColorValue = "#20282C";
            templ.LabelsTemplates.LimitOrder.Font = new FontTemplate
            {
                ColorValue = ColorWhite,
                Family = "Arial",
                Size = 8
            };

            // Attached orders use ColorYellow for the label and ColorBlack for the text, the
            // reverse of the ColorWhite-on-ColorGray pairing of stop and limit orders. Their
            // border and line also share a literal of their own.
            templ.LabelsTemplates.AttachedOrder.BorderColorValue = "#7F7F00";
            templ.LabelsTemplates.AttachedOrder.LabelColorValue = ColorYellow;
            templ.LabelsTemplates.AttachedOrder.Line.ColorValue = "#7F7F00";
            templ.LabelsTemplates.AttachedOrder.Font = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };

            // Profit border, loss border and line all take the same literal. Under this template,
            // profitable and losing positions are therefore not told apart by border color. The
            // font matches the stop and limit order fonts.
            templ.LabelsTemplates.PositionTemplate.ProfitBorderColorValue = "#20282C";
            templ.LabelsTemplates.PositionTemplate.LossBorderColorValue = "#20282C";
            templ.LabelsTemplates.PositionTemplate.Line.ColorValue = "#20282C";
            templ.LabelsTemplates.PositionTemplate.Font = new FontTemplate
            {
                ColorValue = ColorWhite,
                Family = "Arial",
                Size = 8
            };

            #region ExtendingChannel Objects

            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.IsLabelsVisible = true;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.LabelFont = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };
            // The major line gets color, Solid and width 1. These are the same three values each
            // minor-line entry receives below, plus a visibility flag and a Value.
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Width = 1;
            // MinorLines is addressed by index 0 to 15, and each entry gets all five properties.
            // Nothing adds entries, so the collection must already hold at least sixteen, or the
            // indexer fails. For the pitchfork, each entry's Value equals its own index; for
            // example, entry 9 gets Value 9.
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].ColorValue = "#7F007F";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Width = 1;
            // Only entries 0 and 1 are visible. Entries 2 to 15 are still fully configured, so
            // switching one on shows it with the color, Solid style and width 1 already given
            // here.
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Visibility = true;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Value = 0;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].ColorValue = "#7F007F";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Visibility = true;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Value = 1;
            // From index 2 on, each entry repeats one pattern: the major line's color literal,
            // Solid, width 1, hidden, and a Value equal to the index.
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Value = 2;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Value = 3;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Value = 4;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Value = 5;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Value = 6;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Value = 7;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Value = 8;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Value = 9;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Value = 10;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Value = 11;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Value = 12;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Value = 13;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Value = 14;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].ColorValue = "#800080";
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Width = 1;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Visibility = false;
            templ.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Value = 15;
            
            // EquidistantChannel sets its extension through a property named LineExtending, to
            // None. The Raff, standard error and standard deviation channels below set theirs
            // through a property named Extending, to Right.
            templ.ChartObjects.ChannelObjects.EquidistantChannel.LineExtending = LineExtendings.None;
            // The equidistant channel is drawn with ColorBlack, Solid and width 1. These are the
            // only style values it gets; no line source is set for it.
            templ.ChartObjects.ChannelObjects.EquidistantChannel.ColorValue = ColorBlack;
            templ.ChartObjects.ChannelObjects.EquidistantChannel.Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.EquidistantChannel.Width = 1;
            
            // The Raff channel, regression line, standard error channel and standard deviation
            // channel all take LineSources.Close. All four read the same source unless one of
            // these assignments is changed.
            templ.ChartObjects.ChannelObjects.RaffRegressionChannel.LineSource = LineSources.Close;
            templ.ChartObjects.ChannelObjects.RaffRegressionChannel.Extending = LineExtendings.Right;
            // The Raff channel uses its own color literal, unlike the regression line and standard
            // deviation channel, which take ColorBlack.
            templ.ChartObjects.ChannelObjects.RaffRegressionChannel.ColorValue = "#800000";
            templ.ChartObjects.ChannelObjects.RaffRegressionChannel.Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.RaffRegressionChannel.Width = 1;
            
            // RegressionLine sets no extending value, so it keeps whatever the template already
            // had. The channels on either side of it extend Right.
            templ.ChartObjects.ChannelObjects.RegressionLine.LineSource = LineSources.Close;
            templ.ChartObjects.ChannelObjects.RegressionLine.ColorValue = ColorBlack;
            templ.ChartObjects.ChannelObjects.RegressionLine.Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.RegressionLine.Width = 1;
            
            // Both deviation-based channels use Deviation 2, extend Right and read Close. In this
            // template they differ only in color: the error channel takes a literal, the deviation
            // channel takes ColorBlack.
            templ.ChartObjects.ChannelObjects.StandardErrorChannel.Deviation = 2;
            templ.ChartObjects.ChannelObjects.StandardErrorChannel.LineSource = LineSources.Close;
            templ.ChartObjects.ChannelObjects.StandardErrorChannel.Extending = LineExtendings.Right ;
            templ.ChartObjects.ChannelObjects.StandardErrorChannel.ColorValue = "#FF8000";
            templ.ChartObjects.ChannelObjects.StandardErrorChannel.Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.StandardErrorChannel.Width = 1;
            
            templ.ChartObjects.ChannelObjects.StandardDeviationChannel.Deviation = 2;
            templ.ChartObjects.ChannelObjects.StandardDeviationChannel.LineSource = LineSources.Close;
            templ.ChartObjects.ChannelObjects.StandardDeviationChannel.Extending = LineExtendings.Right;
            templ.ChartObjects.ChannelObjects.StandardDeviationChannel.ColorValue = ColorBlack;
            templ.ChartObjects.ChannelObjects.StandardDeviationChannel.Style = DashStyle.Solid;
            templ.ChartObjects.ChannelObjects.StandardDeviationChannel.Width = 1;
            #endregion

            #region ChartLines

            // lineColor is a System.Drawing.Color built from Color.Black, not the inherited
            // ColorBlack constant used elsewhere. It is shared by the horizontal, trend, angle,
            // vertical and free-hand lines, so editing ColorBlack leaves these five unchanged,
            // while editing this local changes all five.
            Color lineColor = Color.Black;

            // Horizontal and vertical lines get color and Solid style only, with no extending
            // value, so extension for them stays at whatever the template already had.
            templ.ChartObjects.ChartLines.HorizontalLine.Color = lineColor;
            templ.ChartObjects.ChartLines.HorizontalLine.Style = DashStyle.Solid;

            // Both kinds of trend line are set to LineExtendings.None, so by default they run only
            // between their defining points.
            templ.ChartObjects.ChartLines.TrendLine.LineExtending = LineExtendings.None;
            templ.ChartObjects.ChartLines.TrendLine.Color = lineColor;
            templ.ChartObjects.ChartLines.TrendLine.Style = DashStyle.Solid;

            templ.ChartObjects.ChartLines.TrendLineByAngle.LineExtending = LineExtendings.None;
            templ.ChartObjects.ChartLines.TrendLineByAngle.Color = lineColor;
            templ.ChartObjects.ChartLines.TrendLineByAngle.Style = DashStyle.Solid;
            // Among the chart lines, only TrendLineByAngle is given a label font; the others
            // receive no LabelFont in this template.
            templ.ChartObjects.ChartLines.TrendLineByAngle.LabelFont = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };

            templ.ChartObjects.ChartLines.VerticalLine.Color = lineColor;
            templ.ChartObjects.ChartLines.VerticalLine.Style = DashStyle.Solid;

            // FreeHand gets only the shared color. Its style and width keep the values the
            // template already had.
            templ.ChartObjects.ChartLines.FreeHand.Color = lineColor;
            #endregion

            #region Chart Objects
            // StringAlignment.Near places the text at the near edge of its box, which is the left
            // side for left-to-right text.
            templ.ChartObjects.Comment.Alignment = StringAlignment.Near;
            // The comment fill takes ColorYellow, the same constant as the crosshair label and
            // attached-order label.
            templ.ChartObjects.Comment.FillColorValue = ColorYellow;
            templ.ChartObjects.Comment.Font = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };
            // Transparency on comments is a true/false flag. It is not the numeric
            // SpreadTransparency value set on the surface.
            templ.ChartObjects.Comment.Transparency = true;

            // The six Fibonacci tools share one layout: a black Arial label font, one color
            // literal for the major line and all minor lines, and sixteen minor lines carrying the
            // same values in the same order. They differ in which entries are visible, in a few
            // per-tool flags, and in whether Style and Width are written on every entry.
            templ.ChartObjects.FibonacciObjects.FibonacciArc.LabelFont = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Width = 1;
            // The sixteen Values run 0, 23.6, 38.2, 50, 61.8, 76.4, 78.6, 100. They then repeat
            // the lower steps offset by 100: 123.6 = 100 + 23.6, 138.2 = 100 + 38.2, 150 = 100 +
            // 50, up to 200 = 100 + 100. The last value is 223.6 = 200 + 23.6.
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Width = 1;
            // For the arc, the 0 entry is hidden. Entries 1 to 5 and 7 to 11 are visible, that is
            // 23.6 through 76.4 and 100 through 161.8, ten lines in all.
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Value = 0;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Value = 23.6;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Value = 38.2;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Value = 50;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Value = 61.8;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Value = 76.4;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Width = 1;
            // Entry 6 (Value 78.6) is hidden here and in each of the other five Fibonacci tools.
            // Entries 13 (178.6) and 15 (223.6) are likewise hidden in all six.
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Value = 78.6;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Value = 100;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Value = 123.6;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Value = 138.2;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Value = 150;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Value = 161.8;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Width = 1;
            // Arc entries 12 to 15 (Values 176.4 and up) are hidden, so the highest arc level
            // drawn by default is 161.8.
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Value = 176.4;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Value = 178.6;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Value = 200;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Value = 223.6;
            // IsFull is switched off and labels are shown. The channel, fan and time extension
            // also show labels. The expansion and retracement set no IsLabelsVisible and keep the
            // template's existing value.
            templ.ChartObjects.FibonacciObjects.FibonacciArc.IsFull = false;
            templ.ChartObjects.FibonacciObjects.FibonacciArc.IsLabelsVisible = true;
            
            // The channel's label font and line colors follow the shared Fibonacci layout; only
            // its visibility pattern and extension differ from the arc.
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.LabelFont = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Width = 1;
            // Unlike the arc, the channel shows its 0 entry. Visible entries are 0 to 5 and 7,
            // that is 0 through 76.4 plus 100, seven lines in all. Every entry above 100 is
            // hidden.
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Value = 0;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Value = 23.6;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Value = 38.2;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Value = 50;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Value = 61.8;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Value = 76.4;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Value = 78.6;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Value = 100;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Width = 1;
            // Channel entries 8 to 15 (123.6 and above) are all hidden, so the channel never shows
            // a level past 100 by default.
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Value = 123.6;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Value = 138.2;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Value = 150;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Value = 161.8;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Value = 176.4;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Value = 178.6;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Value = 200;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Value = 223.6;
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.IsLabelsVisible = true;
            // The channel's level lines extend to the right. Unlike the expansion and retracement,
            // it gets no separate percent or price extending values.
            templ.ChartObjects.FibonacciObjects.FibonacciChannel.LinesExtending = LineExtendings.Right;

            // The expansion follows the shared Fibonacci layout, with the same color literal and a
            // fresh black Arial label font.
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.LabelFont = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Width = 1;
            // The expansion shows entries 0, 2 to 5, 7, 10 and 11, that is 0, 38.2 through 76.4,
            // 100, 150 and 161.8, eight lines in all.
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Value = 0;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Width = 1;
            // The expansion is the only Fibonacci tool here that hides 23.6 while still showing
            // levels above 100. The fan also hides 23.6 but shows nothing above 100.
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Value = 23.6;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Value = 38.2;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Value = 50;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Value = 61.8;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Value = 76.4;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Value = 78.6;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Value = 100;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Value = 123.6;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Value = 138.2;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Width = 1;
            // For the expansion, 150 and 161.8 are visible, while 123.6 and 138.2 just before them
            // stay hidden. This is the only gap of that kind among the six tools.
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Value = 150;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Value = 161.8;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Value = 176.4;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Value = 178.6;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Value = 200;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Value = 223.6;
            // Lines are extended, while the percent and price labels extend to the right.
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.LinesExtending = LineExtendings.Right;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.PercentsExtending = LineExtendings.Right;
            templ.ChartObjects.FibonacciObjects.FibonacciExpansion.PricesExtending = LineExtendings.Right;

            // The fan follows the shared Fibonacci layout for font, color, style and width on
            // every entry.
            templ.ChartObjects.FibonacciObjects.FibonacciFan.LabelFont = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Width = 1;
            // The fan shows 0, 38.2, 50, 61.8, 76.4 and 100 (entries 0, 2 to 5 and 7). Those six
            // lines are the fewest of the Fibonacci tools, and nothing above 100 is shown.
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Value = 0;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Value = 23.6;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Value = 38.2;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Value = 50;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Value = 61.8;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Value = 76.4;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Value = 78.6;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Value = 100;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Value = 123.6;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Value = 138.2;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Value = 150;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Value = 161.8;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Value = 176.4;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Value = 178.6;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Value = 200;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Value = 223.6;
            templ.ChartObjects.FibonacciObjects.FibonacciFan.IsLabelsVisible = true;
            // The fan uses a plain flag, IsExtendLines, switched off here, rather than a
            // LineExtendings value like the channel, expansion and retracement.
            templ.ChartObjects.FibonacciObjects.FibonacciFan.IsExtendLines = false;

            // The retracement gets the shared label font and major line. Its minor-line entries
            // are written differently from the arc, channel, expansion and fan.
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.LabelFont = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Width = 1;
            // Retracement entries set only color, visibility and value. Style and Width on each
            // entry keep whatever the template already had, whereas the arc, channel, expansion
            // and fan set Solid and 1 on every entry.
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].ColorValue = "#0080FF";
            // The retracement shows entries 0 to 5, 7 to 12 and 14, that is every value except
            // 78.6, 178.6 and 223.6, thirteen lines in all.
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Value = 0;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Value = 23.6;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Value = 38.2;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Value = 50;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Value = 61.8;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Value = 76.4;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Value = 78.6;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Value = 100;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Value = 123.6;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Value = 138.2;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Value = 150;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Value = 161.8;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Value = 176.4;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Value = 178.6;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].ColorValue = "#0080FF";
            // Entry 14 (Value 200) is visible for the retracement while entries 13 and 15 on
            // either side are hidden.
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Value = 200;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Value = 223.6;
            // Retracement level lines are not extended, but their percent and price labels still
            // extend to the right.
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.LinesExtending = LineExtendings.None;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.PercentsExtending = LineExtendings.Right;
            templ.ChartObjects.FibonacciObjects.FibonacciRetracement.PricesExtending = LineExtendings.Right;

            // The time extension uses the shared label font, color and major line. It writes Style
            // and Width on entries 0 to 11 but not on 12 to 15, which keep the template's existing
            // values for those two properties.
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.LabelFont = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Width = 1;
            // The visible set matches the retracement exactly: entries 0 to 5, 7 to 12 and 14.
            // Only 78.6, 178.6 and 223.6 are hidden.
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Value = 0;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Value = 23.6;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Value = 38.2;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Value = 50;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Value = 61.8;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Value = 76.4;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Value = 78.6;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Value = 100;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Value = 123.6;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Value = 138.2;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Value = 150;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Style = DashStyle.Solid;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Width = 1;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Value = 161.8;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Value = 176.4;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Value = 178.6;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Visibility = true;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Value = 200;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].ColorValue = "#0080FF";
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Visibility = false;
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Value = 223.6;
            // Labels are shown for the time extension. No extending value of any kind is set for
            // it.
            templ.ChartObjects.FibonacciObjects.FibonacciTimeExtension.IsLabelsVisible = true;

            // All three Gann objects share one color literal and Solid style. GannLine gets width
            // 1 on its single line.
            templ.ChartObjects.GannObjects.GannLine.Line.ColorValue = "#008040";
            templ.ChartObjects.GannObjects.GannLine.Line.Style = DashStyle.Solid;
            templ.ChartObjects.GannObjects.GannLine.Line.Width = 1;
            
            // The grid and the fan set Width only on their minor line. Their major lines get color
            // and style but keep the template's existing width.
            templ.ChartObjects.GannObjects.GannGrid.MinorLine.ColorValue = "#008040";
            templ.ChartObjects.GannObjects.GannGrid.MinorLine.Style = DashStyle.Solid;
            templ.ChartObjects.GannObjects.GannGrid.MinorLine.Width = 1;
            templ.ChartObjects.GannObjects.GannGrid.MajorLine.ColorValue = "#008040";
            templ.ChartObjects.GannObjects.GannGrid.MajorLine.Style = DashStyle.Solid;
           
            templ.ChartObjects.GannObjects.GannFan.MinorLine.ColorValue = "#008040";
            templ.ChartObjects.GannObjects.GannFan.MinorLine.Style = DashStyle.Solid;
            templ.ChartObjects.GannObjects.GannFan.MinorLine.Width = 1;
            templ.ChartObjects.GannObjects.GannFan.MajorLine.ColorValue = "#008040";
            templ.ChartObjects.GannObjects.GannFan.MajorLine.Style = DashStyle.Solid;
            
            // Ellipse, parallelogram and triangle each get a border color, Solid border, border
            // width 1, a fill literal of eight hex digits rather than six, a black Arial label
            // font and visible labels. Only the border and fill values differ among the three.
            templ.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderColorValue = ColorDeepSkyBlue;
            templ.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderStyle = DashStyle.Solid;
            templ.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderWidth = 1;
            templ.ChartObjects.LabeledChartShapes.EllipseTemplate.FillColorValue = "#807DA5FF";
            templ.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelFont = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial", 
                Size = 8
            };
            templ.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelVisiblity = true;
            
            // The parallelogram border takes a literal, while the ellipse and triangle borders
            // take inherited constants.
            templ.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderColorValue = "#CECE00";
            templ.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderStyle = DashStyle.Solid;
            templ.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderWidth = 1;
            templ.ChartObjects.LabeledChartShapes.ParallelogramTemplate.FillColorValue = "#80FFFF80";
            templ.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelFont = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };
            templ.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelVisiblity = true;
            
            // The triangle border uses ColorRed, the same constant later given to symbols, so
            // editing it changes both.
            templ.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderColorValue = ColorRed;
            templ.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderStyle = DashStyle.Solid;
            templ.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderWidth = 1;
            templ.ChartObjects.LabeledChartShapes.TriangleTemplate.FillColorValue = "#80FF8080";
            templ.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelFont = new FontTemplate
            {
                ColorValue = ColorBlack,
                Family = "Arial",
                Size = 8
            };
            templ.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelVisiblity = true;
            
            // Symbols get ColorRed and SymbolSize.Normal; no other symbol property is set in this
            // template.
            templ.ChartObjects.Symbol.ColorValue = ColorRed;
            templ.ChartObjects.Symbol.Size = SymbolSize.Normal;
            #endregion
            // The populated template goes straight to the caller. Create keeps no reference to it,
            // and each call builds a separate instance.
            return templ;

        }
    }
}
