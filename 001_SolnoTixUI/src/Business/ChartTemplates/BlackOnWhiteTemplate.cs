/*
 * Builds one complete chart appearance preset. A single static factory creates a ChartTemplate and
 * then overwrites its nested settings for the chart surface, the price-series styles, the order
 * and position labels, and each drawing tool it touches. It returns the result without keeping any
 * state, and each call builds its own ChartTemplate and FontTemplate objects. The method only
 * writes into containers that the ChartTemplate constructor must already have created, including
 * every MinorLines collection it indexes. Colours arrive in two ways: as ColorValue properties,
 * fed from inherited Color* members or string literals, or as System.Drawing.Color properties.
 */
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using Brush = System.Drawing.Brush;
using Color = System.Drawing.Color;
using DashStyle = System.Drawing.Drawing2D.DashStyle;
using SolidBrush = System.Drawing.SolidBrush;
using StringAlignment = System.Drawing.StringAlignment;

namespace SolnoTix.UI.Business.ChartTemplates
{
	/// <summary>
	/// Derives from Template only to reach the ColorBlack, ColorWhite, ColorSilver, ColorGray,
	/// ColorYellow and ColorRed members without qualification, because the class declares no
	/// members of its own apart from Create. It is internal and holds no instance state, so nothing
	/// is gained by constructing it.
	/// </summary>
	internal class BlackOnWhiteTemplate : Template
	{
		/// <summary>
		/// Each call returns a new, independent ChartTemplate, so a caller can change the returned
		/// object freely without affecting later calls. Every statement is a plain property or
		/// indexer write, so any later write to the same property replaces an earlier one. The
		/// order between the separate blocks matters only where a value is shared, such as
		/// fontTemplate or the local color.
		/// </summary>
		public static ChartTemplate Create()
		{
            // This one FontTemplate instance is handed to the ruler, the attached-order label and
            // the three labelled shapes further down. A change to its settings here reaches all
            // five places at once. Labels that need a different text colour get their own new
            // FontTemplate instead of reusing this one.
            var fontTemplate = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
            // The nested initializer AppearanceTemplates = { Miscellaneous = { ... } } does not
            // assign new objects. It writes IsAutoScroll on the Miscellaneous object that the
            // constructor already placed inside AppearanceTemplates. If either of them were null,
            // this line would throw a NullReferenceException. The same holds for every dotted
            // chain below. The meaning of the true argument is decided inside ChartTemplate, not
            // here.
            var chartTemplate = new ChartTemplate(true)
			{
				AppearanceTemplates = { Miscellaneous = { IsAutoScroll = false } }
			};

            // The crosshair label is filled with ColorBlack, while its font, created on the next
            // line, uses ColorWhite. The text therefore contrasts with its own label box rather
            // than with the ColorWhite chart background.
            chartTemplate.AppearanceTemplates.CrossHair.LabelColorValue = ColorBlack;
            // This is a separate FontTemplate, not the shared fontTemplate, because its ColorWhite
            // text colour must differ from the ColorBlack text used on the ruler and the shapes.
            chartTemplate.AppearanceTemplates.CrossHair.Font = new FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
            // The crosshair line is solid and the grid lines below are dotted, so the two stay
            // distinct even though they are drawn over the same surface.
            chartTemplate.AppearanceTemplates.CrossHair.Line.ColorValue = ColorBlack;
	        chartTemplate.AppearanceTemplates.CrossHair.Line.Style = DashStyle.Solid;

            // The grid is the only element here that uses ColorSilver, which keeps it separate
            // from the ColorBlack series and lines drawn on top of it.
            chartTemplate.AppearanceTemplates.GridLines.ColorValue = ColorSilver;
            chartTemplate.AppearanceTemplates.GridLines.Style = DashStyle.Dot;

            // The ruler pairs a ColorBlack line with a ColorWhite background and uses the shared
            // fontTemplate. Its text therefore has the same look as the shape labels and the
            // attached-order label.
            chartTemplate.AppearanceTemplates.Ruler.LineColorValue = ColorBlack;
            chartTemplate.AppearanceTemplates.Ruler.BackgroundColorValue = ColorWhite;
			chartTemplate.AppearanceTemplates.Ruler.Font = fontTemplate;

            // Both the domain area and the overall surface background are set to ColorWhite, so no
            // visible seam appears between the plotting domains and the rest of the surface.
            chartTemplate.AppearanceTemplates.Surface.DomainsBackgroundColorValue = ColorWhite;
            // The spread is drawn in ColorBlack. SpreadTransparency is given as 100 on the next
            // line, and its scale and effect are defined by the surface template, not here.
            chartTemplate.AppearanceTemplates.Surface.SpreadColorValue = ColorBlack;
            chartTemplate.AppearanceTemplates.Surface.SpreadTransparency = 100;
            chartTemplate.AppearanceTemplates.Surface.BackgroundColorValue = ColorWhite;

            // The up and down colours are identical for Bar, OhlcBar, Line and LineDot. With these
            // types, colour alone does not mark a rising bar against a falling one, and shape is
            // the only cue left. The line width is 1 throughout.
            chartTemplate.ChartTypes.Bar.UpColorValue = ColorBlack;
            chartTemplate.ChartTypes.Bar.DownColorValue = ColorBlack;
            chartTemplate.ChartTypes.Bar.LineWidth = 1;

            // The same settings as the Bar block: one ColorBlack for both directions and a width
            // of 1, so the OHLC bars look the same whether they rise or fall.
            chartTemplate.ChartTypes.OhlcBar.UpColorValue = ColorBlack;
            chartTemplate.ChartTypes.OhlcBar.DownColorValue = ColorBlack;
            chartTemplate.ChartTypes.OhlcBar.LineWidth = 1;

            // The line chart also gets ColorBlack for both directions. A direction-based colour
            // change along the line would therefore not show.
            chartTemplate.ChartTypes.Line.UpColorValue = ColorBlack;
            chartTemplate.ChartTypes.Line.DownColorValue = ColorBlack;
            chartTemplate.ChartTypes.Line.LineWidth = 1;

			// LineDot has one more setting, DotColorValue, which is also ColorBlack. The dots then
			// match the line that connects them.
			chartTemplate.ChartTypes.LineDot.UpColorValue = ColorBlack;
			chartTemplate.ChartTypes.LineDot.DownColorValue = ColorBlack;
			chartTemplate.ChartTypes.LineDot.LineWidth = 1;
            chartTemplate.ChartTypes.LineDot.DotColorValue = ColorBlack;

            // Heikin-Ashi candles tell direction apart by their fill: up bodies are ColorWhite and
            // down bodies are ColorBlack. Both borders are ColorBlack, which keeps a ColorWhite up
            // body outlined against the ColorWhite surface background set above.
            chartTemplate.ChartTypes.HeikinAshiCandlestick.UpColorValue = ColorWhite;
            chartTemplate.ChartTypes.HeikinAshiCandlestick.DownColorValue = ColorBlack;
            chartTemplate.ChartTypes.HeikinAshiCandlestick.UpBorderColorValue = ColorBlack;
            chartTemplate.ChartTypes.HeikinAshiCandlestick.DownBorderColorValue = ColorBlack;
            chartTemplate.ChartTypes.HeikinAshiCandlestick.LineWidth = 1;

            // The filled Japanese candlesticks use the same four colours and width as Heikin-Ashi.
            // Switching between the two chart types therefore does not change the colour scheme.
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.UpColorValue = ColorWhite;
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.DownColorValue = ColorBlack;
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.UpBorderColorValue = ColorBlack;
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.DownBorderColorValue = ColorBlack;
            chartTemplate.ChartTypes.JapaneseCandlestickFilled.LineWidth = 1;

            // The hollow candlestick sets only the up and down colours, both ColorBlack, and no
            // border colours. Any border colour it has keeps whatever value the constructor gave
            // it.
            chartTemplate.ChartTypes.JapaneseCandlestickHollow.UpColorValue = ColorBlack;
            chartTemplate.ChartTypes.JapaneseCandlestickHollow.DownColorValue = ColorBlack;
            chartTemplate.ChartTypes.JapaneseCandlestickHollow.LineWidth = 1;

            // BoxSize is given as 10. The unit that 10 is measured in, and how boxes are built
            // from it, are decided by the Renko chart type, not by this template.
            chartTemplate.ChartTypes.Renko.BoxSize = 10;
            chartTemplate.ChartTypes.Renko.LineWidth = 1;
            // The Renko colours follow the candlestick pattern: ColorBlack borders on both
            // directions, a ColorWhite up fill and a ColorBlack down fill.
            chartTemplate.ChartTypes.Renko.DownBorderColorValue = ColorBlack;
            chartTemplate.ChartTypes.Renko.DownColorValue = ColorBlack;
            chartTemplate.ChartTypes.Renko.UpBorderColorValue = ColorBlack;
            chartTemplate.ChartTypes.Renko.UpColorValue = ColorWhite;

            // Point-and-figure sets only two colours, ColorBlack for down and ColorWhite for up.
            // No width or border is set here, so those keep their constructor values.
            chartTemplate.ChartTypes.PointFigure.DownColorValue = ColorBlack;
			chartTemplate.ChartTypes.PointFigure.UpColorValue = ColorWhite;

            // CurrentRate is written through System.Drawing.Color properties, not the ColorValue
            // ones used almost everywhere else. That is why it takes Color.Black and Color.White
            // directly. Its Font object is changed in place rather than replaced, so it must
            // already exist.
            chartTemplate.LabelsTemplates.CurrentRate.LabelColor = Color.Black;
            chartTemplate.LabelsTemplates.CurrentRate.BorderColor = Color.Black;
            chartTemplate.LabelsTemplates.CurrentRate.Line.Color = Color.Black;
            chartTemplate.LabelsTemplates.CurrentRate.Font.Color = Color.White;

            // The stop and limit order labels receive identical settings: a ColorBlack border and
            // line, a ColorGray label, and ColorWhite Arial 8 text. This template therefore does
            // not tell the two order kinds apart by colour.
            chartTemplate.LabelsTemplates.StopOrder.BorderColorValue = ColorBlack;
            chartTemplate.LabelsTemplates.StopOrder.LabelColorValue = ColorGray;
			chartTemplate.LabelsTemplates.StopOrder.Line.ColorValue = ColorBlack;
			// A new FontTemplate gives this label ColorWhite text on its ColorGray label. The
			// shared fontTemplate is not used here, so changing it does not affect order labels.
			chartTemplate.LabelsTemplates.StopOrder.Font = new FontTemplate { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
			// This mirrors the stop-order settings line for line, with its own FontTemplate
			// instance. A later change to one order label's font leaves the other unchanged.
			chartTemplate.LabelsTemplates.LimitOrder.BorderColorValue = ColorBlack;
			chartTemplate.LabelsTemplates.LimitOrder.LabelColorValue = ColorGray;
			chartTemplate.LabelsTemplates.LimitOrder.Line.ColorValue = ColorBlack;
			chartTemplate.LabelsTemplates.LimitOrder.Font = new FontTemplate(){ ColorValue = ColorWhite, Family = "Arial", Size = 8};
			// The attached-order border and line use the same string literal, and the label uses
			// ColorYellow. Unlike the stop and limit labels, this one uses the shared
			// fontTemplate, so its text follows the ruler's font settings.
			chartTemplate.LabelsTemplates.AttachedOrder.BorderColorValue = "#7F7F00";
			chartTemplate.LabelsTemplates.AttachedOrder.LabelColorValue = ColorYellow;
			chartTemplate.LabelsTemplates.AttachedOrder.Line.ColorValue = "#7F7F00";
			chartTemplate.LabelsTemplates.AttachedOrder.Font = fontTemplate;
			// Profit and loss borders are both ColorBlack, so a position's border does not show
			// whether it is in profit or at a loss. The position font is another separate
			// ColorWhite Arial 8 instance.
			chartTemplate.LabelsTemplates.PositionTemplate.ProfitBorderColorValue = ColorBlack;
			chartTemplate.LabelsTemplates.PositionTemplate.LossBorderColorValue = ColorBlack;
			chartTemplate.LabelsTemplates.PositionTemplate.Line.ColorValue = ColorBlack;
			chartTemplate.LabelsTemplates.PositionTemplate.Font = new FontTemplate() {ColorValue = ColorWhite, Family = "Arial", Size = 8};

			// The pitchfork label font, major line and all sixteen minor lines share one colour
			// literal, a solid style and a width of 1. The indexer writes below assume the
			// constructor created at least sixteen MinorLines entries. With fewer entries, the
			// first missing index would fail.
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.IsLabelsVisible = true;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.LabelFont = new FontTemplate { ColorValue = "#0000FF", Family = "Arial", Size = 8 };
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Visibility = true;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Value = 0.000;
			// Level 1.000 is the second and last visible pitchfork minor line. Every index from 2
			// on is written with Visibility set to false.
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Visibility = true;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Value = 1.000;
			// Indexes 2 to 15 carry the levels 2.000 to 15.000, so each level equals its index.
			// They are fully styled but hidden, so a user can switch any of them on and it appears
			// with the same colour and width as the visible ones.
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Value = 2.000;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Value = 3.000;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Value = 4.000;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Value = 5.000;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Value = 6.000;
			// The pattern continues unchanged: index 7 has value 7.000, the same colour literal, a
			// solid style and width 1, and stays hidden.
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Value = 7.000;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Value = 8.000;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Value = 9.000;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Value = 10.000;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Value = 11.000;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Value = 12.000;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Value = 13.000;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Value = 14.000;
			// Index 15, the last slot written, holds level 15.000 and is hidden like every
			// pitchfork minor line above index 1.
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].ColorValue = "#0000FF";
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Style = DashStyle.Solid;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Width = 1;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Visibility = false;
			chartTemplate.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Value = 15.000;

            // The equidistant channel is extended to the right through a property named
            // LineExtending. The regression-based channels below use a property named Extending
            // for the same LineExtendings value.
            chartTemplate.ChartObjects.ChannelObjects.EquidistantChannel.LineExtending = LineExtendings.Right;
            chartTemplate.ChartObjects.ChannelObjects.EquidistantChannel.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.EquidistantChannel.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.EquidistantChannel.Width = 1;

            // The Raff channel reads its line from closing prices and extends to the right. Unlike
            // the standard error and standard deviation channels, it sets no Deviation.
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.LineSource = LineSources.Close;
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.Extending = LineExtendings.Right;
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.RaffRegressionChannel.Width = 1;

            // The plain regression line takes the Close source, colour, style and width, but no
            // extending setting, so its extent is left to its constructor value.
            chartTemplate.ChartObjects.ChannelObjects.RegressionLine.LineSource = LineSources.Close;
            chartTemplate.ChartObjects.ChannelObjects.RegressionLine.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.RegressionLine.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.RegressionLine.Width = 1;

            // The standard error channel and the standard deviation channel below receive the same
            // settings: a Deviation of 2.000, the Close source, extension to the right, and the
            // shared colour literal with width 1. Only the kind of spread measure differs.
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.Deviation = 2.000;
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.LineSource = LineSources.Close;
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.Extending = LineExtendings.Right;
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.StandardErrorChannel.Width = 1;

            // This block is identical to the standard error channel's. Changing one of the two
            // channels does not change the other, because each value is written separately.
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.Deviation = 2.000;
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.LineSource = LineSources.Close;
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.Extending = LineExtendings.Right;
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChannelObjects.StandardDeviationChannel.Width = 1;

            // This System.Drawing colour is shared by all five chart lines and by the label fonts
            // of both trend lines. Changing this one assignment recolours all seven places,
            // because color is read again at each use below.
            var color = Color.Red;
            // Horizontal and vertical lines get colour, style and width but no extending setting.
            // The trend lines below are extended to the right.
            chartTemplate.ChartObjects.ChartLines.HorizontalLine.Color = color;
            chartTemplate.ChartObjects.ChartLines.HorizontalLine.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChartLines.HorizontalLine.Width = 1;
            // The trend line extends to the right. Its label font colour is set below by changing
            // the existing LabelFont, which must already exist.
            chartTemplate.ChartObjects.ChartLines.TrendLine.LineExtending = LineExtendings.Right;
            chartTemplate.ChartObjects.ChartLines.TrendLine.Color = color;
            chartTemplate.ChartObjects.ChartLines.TrendLine.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChartLines.TrendLine.Width = 1;
            // Only the Color of the existing LabelFont changes here. Its family and size keep
            // their constructor values, unlike the Fibonacci labels, which replace the whole font.
            chartTemplate.ChartObjects.ChartLines.TrendLine.LabelFont.Color = color;
            // The angle-based trend line copies the trend line's settings: extension to the right,
            // the shared color, a solid style, width 1 and label text in the same colour.
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.LineExtending = LineExtendings.Right;
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.Color = color;
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.Width = 1;
            chartTemplate.ChartObjects.ChartLines.TrendLineByAngle.LabelFont.Color = color;
            // The vertical line matches the horizontal line: the shared color, a solid style and
            // width 1.
            chartTemplate.ChartObjects.ChartLines.VerticalLine.Color = color;
            chartTemplate.ChartObjects.ChartLines.VerticalLine.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.ChartLines.VerticalLine.Width = 1;
            // Freehand drawing sets only colour and width. No Style is assigned here, so its dash
            // style stays at whatever the constructor chose.
            chartTemplate.ChartObjects.ChartLines.FreeHand.Color = color;
            chartTemplate.ChartObjects.ChartLines.FreeHand.Width = 1;

            // StringAlignment.Near places the comment text at the leading edge of its box, which
            // is the left edge for left-to-right text. The box fill is ColorWhite and the text is
            // ColorGray Arial 8. The Boolean Transparency is set to true, and its effect on that
            // fill is defined by the comment object.
            chartTemplate.ChartObjects.Comment.Alignment = StringAlignment.Near;
            chartTemplate.ChartObjects.Comment.FillColorValue = ColorWhite;
            chartTemplate.ChartObjects.Comment.Font = new FontTemplate { ColorValue = ColorGray, Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.Comment.Transparency = true;

            // Each of the six Fibonacci tools below gets its own label FontTemplate in the same
            // literal colour as its minor lines, so the level labels match the level lines. The
            // major line of each tool is a dotted ColorRed line of width 1, which sets it apart
            // from the solid minor lines.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.LabelFont = new FontTemplate { ColorValue = "#808000", Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.ColorValue = ColorRed;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Style = DashStyle.Dot;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Width = 1;
            // All six Fibonacci tools hold the same sixteen ascending levels: 0, 23.6, 38.2, 50,
            // 61.8, 76.4, 78.6, 100, 123.6, 138.2, 150, 161.8, 176.4, 178.6, 200 and 223.6. Only
            // Visibility and a few Style or Width writes differ between the tools. The arc hides
            // level 0, unlike the other five tools.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Value = 0;
            // The lower levels pair up to 100: 23.6 + 76.4 = 100 and 38.2 + 61.8 = 100. The arc
            // shows indexes 1 to 5, which cover 23.6 to 76.4, so each shown level below 50 has its
            // shown partner above 50.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Value = 76.4;
            // Index 6, level 78.6, is hidden in every one of the six Fibonacci tools, so by
            // default it sits between the visible 76.4 and 100 levels without being drawn.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Value = 78.6;
            // Index 7 at 100.0 is visible in every Fibonacci tool and marks the full span, where
            // the levels above 100 begin.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Value = 100.0;
            // The levels above 100 repeat the lower ones shifted by 100: 100 + 23.6 = 123.6, 100 +
            // 38.2 = 138.2, 100 + 50 = 150, 100 + 61.8 = 161.8, 100 + 76.4 = 176.4 and 100 + 78.6
            // = 178.6. The top two are 200 and 200 + 23.6 = 223.6. For the arc, indexes 8 to 11,
            // up to 161.8, are visible.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Value = 161.8;
            // From index 12 on, 176.4 and above, the arc hides every level. Its visible set is
            // therefore the ten levels from 23.6 to 161.8, leaving out 78.6.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Value = 223.6;
            // IsFull is false for the arc. It is set only on this tool, and what a partial arc
            // looks like is decided by the arc object.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.IsFull = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciArc.IsLabelsVisible = true;
            // The Fibonacci channel shows the fewest levels above 100: indexes 0 to 5 and 7 are
            // visible, that is 0 to 76.4 and 100, seven levels in all.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.LabelFont = new FontTemplate { ColorValue = "#808000", Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.ColorValue = ColorRed;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Style = DashStyle.Dot;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Width = 1;
            // Unlike the arc, the channel shows level 0, so the base line of the channel is drawn
            // along with the levels above it.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Value = 0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Value = 76.4;
            // As in every Fibonacci tool, 78.6 is hidden. Level 100 at the next index is the
            // highest channel level shown.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Value = 100.0;
            // Every channel level above 100, from 123.6 to 223.6, is hidden. The channel is then
            // extended only to the right by LinesExtending further down.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Value = 223.6;
            // The labels are on for the channel, as they are for the arc, fan and time extension.
            // Expansion and retracement never set IsLabelsVisible, so they keep the constructor's
            // choice.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.IsLabelsVisible = true;
            // The channel extends its lines only to the right. Expansion and retracement extend
            // theirs both ways.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciChannel.LinesExtending = LineExtendings.Right;
            // The expansion shows eight levels by default: 0, 38.2, 50, 61.8, 76.4, 100, 150 and
            // 161.8. Together with the fan, it is one of the two tools that hide 23.6.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.LabelFont = new FontTemplate { ColorValue = "#808000", Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.ColorValue = ColorRed;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Style = DashStyle.Dot;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Value = 0;
            // Level 23.6 is styled but hidden for the expansion. Switching it on shows it with the
            // same colour and width as its neighbours.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Value = 76.4;
            // Level 78.6 stays hidden here as well, so the visible run below 100 ends at 76.4.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Value = 100.0;
            // Indexes 8 and 9, levels 123.6 and 138.2, are hidden for the expansion, while 150 and
            // 161.8 at indexes 10 and 11 are shown. The gap is intended by this configuration, not
            // a run that was cut short.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Value = 138.2;
            // Index 10, level 150.0, is the first visible expansion level above 100. Index 11 at
            // 161.8 is the last level shown.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Value = 161.8;
            // Levels 176.4 and above, indexes 12 to 15, are hidden for the expansion.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Value = 223.6;
            // Level lines extend both ways, while the percent and price labels extend to the
            // right side. Both retracement and expansion use this split.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.LinesExtending = LineExtendings.LeftRight;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.PercentsExtending = LineExtendings.Right;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciExpansion.PricesExtending = LineExtendings.Right;
            // The fan shows six levels: 0, 38.2, 50, 61.8, 76.4 and 100. This is the smallest
            // visible set among the Fibonacci tools, and nothing above 100 is shown.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.LabelFont = new FontTemplate { ColorValue = "#808000", Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.ColorValue = ColorRed;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Style = DashStyle.Dot;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Value = 0;
            // The fan hides 23.6, as the expansion does. Its first visible line after level 0 is
            // 38.2.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Value = 100.0;
            // Every fan level above 100, indexes 8 to 15, is hidden.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Value = 176.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Value = 223.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.IsLabelsVisible = true;
            // The fan uses a plain Boolean, IsExtendLines, rather than a LineExtendings value, and
            // it is turned off here. Fan lines therefore stop at their drawn end.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciFan.IsExtendLines = false;
            // The retracement shows thirteen levels: every index except 6 (78.6), 13 (178.6) and
            // 15 (223.6). Several indexes get only colour, visibility and value. Their Style and
            // Width keep whatever the constructor set.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.LabelFont = new FontTemplate { ColorValue = "#808000", Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.ColorValue = ColorRed;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Style = DashStyle.Dot;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Width = 1;
            // Indexes 0 and 1 set no Style or Width. Unlike most other minor lines, they do not
            // receive the explicit solid style and width 1 from this template.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Value = 0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Value = 100.0;
            // Indexes 8 to 12 (123.6 to 176.4) are visible, but no Style or Width is written for
            // them. Their appearance beyond colour depends on constructor defaults.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Value = 138.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Value = 176.4;
            // Index 13, 178.6, is hidden and fully styled. It sits between the visible 176.4 and
            // 200 levels.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Value = 178.6;
            // Level 200.0 is visible for the retracement and for the time extension. In the other
            // four tools it is hidden.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Value = 223.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.LinesExtending = LineExtendings.LeftRight;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.PercentsExtending = LineExtendings.Right;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciRetracement.PricesExtending = LineExtendings.Right;
            // The time extension has the same visible set as the retracement, thirteen levels with
            // 78.6, 178.6 and 223.6 hidden. Its first ten indexes get an explicit solid style and
            // width 1.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.LabelFont = new FontTemplate { ColorValue = "#808000", Family = "Arial", Size = 8 };
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.ColorValue = ColorRed;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Style = DashStyle.Dot;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Value = 0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Value = 23.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Value = 38.2;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Value = 50.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Value = 61.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Value = 76.4;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Value = 78.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Value = 100.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Value = 123.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Value = 138.2;
            // Indexes 10, 12, 13 and 14 write only colour, visibility and value. Their Style and
            // Width come from the constructor, while index 11 between them is styled explicitly.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Value = 150.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Value = 161.8;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Value = 176.4;
            // 178.6 is hidden, as in every Fibonacci tool. Level 200 at the next index is shown.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Value = 178.6;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Visibility = true;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Value = 200.0;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].ColorValue = "#808000";
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Style = DashStyle.Solid;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Width = 1;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Visibility = false;
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Value = 223.6;
            // The labels are turned on for the time extension. Unlike the retracement and
            // expansion, it sets no extending values.
            chartTemplate.ChartObjects.FibonacciObjects.FibonacciTimeExtension.IsLabelsVisible = true;

            // The Gann line, grid and fan all use the same colour literal with solid lines, so the
            // three Gann tools look alike.
            chartTemplate.ChartObjects.GannObjects.GannLine.Line.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.GannObjects.GannLine.Line.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.GannObjects.GannLine.Line.Width = 1;
            // The grid's minor line gets width 1. Its major line gets no Width, so that width
            // stays at the constructor's value.
            chartTemplate.ChartObjects.GannObjects.GannGrid.MinorLine.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.GannObjects.GannGrid.MinorLine.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.GannObjects.GannGrid.MinorLine.Width = 1;
            chartTemplate.ChartObjects.GannObjects.GannGrid.MajorLine.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.GannObjects.GannGrid.MajorLine.Style = DashStyle.Solid;
            // As with the grid, the fan's minor line has width 1 and its major line keeps its
            // constructor width. Only colour and style are set for the major line.
            chartTemplate.ChartObjects.GannObjects.GannFan.MinorLine.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.GannObjects.GannFan.MinorLine.Style = DashStyle.Solid;
            chartTemplate.ChartObjects.GannObjects.GannFan.MinorLine.Width = 1;
            chartTemplate.ChartObjects.GannObjects.GannFan.MajorLine.ColorValue = "#0000FF";
            chartTemplate.ChartObjects.GannObjects.GannFan.MajorLine.Style = DashStyle.Solid;

            // The ellipse, parallelogram and triangle get the same settings: one literal for both
            // border and fill, a solid border of width 1, and visible labels in the shared
            // fontTemplate. Because border and fill share one value, the outline does not stand
            // out from the body.
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderColorValue = "#800000FF";
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderStyle = DashStyle.Solid;
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderWidth = 1;
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.FillColorValue = "#800000FF";
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelFont = fontTemplate;
            chartTemplate.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelVisiblity = true;

            // The same settings as the ellipse, applied to the parallelogram, so the three shapes
            // stay consistent when one is swapped for another.
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderColorValue = "#800000FF";
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderStyle = DashStyle.Solid;
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderWidth = 1;
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.FillColorValue = "#800000FF";
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelFont = fontTemplate;
            chartTemplate.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelVisiblity = true;

            // The triangle repeats the shape settings. Editing fontTemplate above also changes the
            // label text of all three shapes.
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderColorValue = "#800000FF";
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderStyle = DashStyle.Solid;
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderWidth = 1;
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.FillColorValue = "#800000FF";
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelFont = fontTemplate;
            chartTemplate.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelVisiblity = true;

            // The symbol marker uses the same hex colour string as the shapes. Its size comes from
            // the SymbolSize enum in SolnoTix.Algo.Enums, which is why the enum is written with
            // its full name.
            chartTemplate.ChartObjects.Symbol.ColorValue = "#800000FF";
            chartTemplate.ChartObjects.Symbol.Size = SolnoTix.Algo.Enums.SymbolSize.Normal;

			// The caller receives the only reference to this new template. Settings not written
			// above keep the values the ChartTemplate constructor and its nested templates gave
			// them.
			return chartTemplate;
		}
	}
}
