/*
 * Builds one complete chart appearance preset through a single static factory method. Create
 * constructs a ChartTemplate and then overwrites, one property at a time, the settings for the
 * chart surface, crosshair, grid, ruler, price-series styles, order and position labels, and the
 * drawing tools. Nothing is read back or computed except one chained colour assignment; every
 * other statement writes a fixed value into an object graph that the constructor must already have
 * built, including sixteen-entry MinorLines collections. Each call builds a new ChartTemplate
 * instance and returns it to the caller.
 */
using System.Drawing.Drawing2D;
using SolnoTix.Charts.Templates.Implementation;

namespace SolnoTix.UI.Business.ChartTemplates
{
	/// <summary>
	/// Create uses unqualified colour names such as ColorBlack, ColorRed and ColorDeepSkyBlue, and
	/// it does so from a static context. Because this class declares no members of its own apart
	/// from Create, those names resolve to static or constant members inherited from Template.
	/// BlueTemplate holds no fields, so Create depends only on the ChartTemplate constructor and
	/// those inherited constants, and it needs no instance and no earlier setup call.
	/// </summary>
	internal class BlueTemplate : Template
	{
		#region Methods (1) 

		/// <summary>
		/// Creates the chart template.
		/// </summary>
		public static ChartTemplate Create()
		{
			// This single FontTemplate is handed to the ellipse, parallelogram and triangle label
			// shapes at the end of the method. Every other font assigned here is a freshly created
			// FontTemplate. If FontTemplate is a reference type, changing one shape's label font
			// object at run time would change all three at once, so replace the font instead of
			// mutating it when the shapes must differ.
			FontTemplate font = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
			// None of the statements that follow creates a sub-object. They reach straight into
			// AppearanceTemplates, ChartTypes, LabelsTemplates and ChartObjects and index
			// MinorLines up to 15. The constructor must therefore leave every one of those nested
			// templates non-null and every MinorLines collection with at least sixteen entries. If
			// any sub-object is null, the assignment throws NullReferenceException. If any
			// MinorLines collection is shorter, the index throws an out-of-range exception. Either
			// failure stops Create before it returns.
			ChartTemplate result = new ChartTemplate(true);
			// Miscellaneous
			result.AppearanceTemplates.Miscellaneous.IsAutoScroll = false;
			// Crosshair
			result.AppearanceTemplates.CrossHair.LabelColorValue = ColorYellow;
			// The crosshair label fill uses ColorYellow, but this font colour is a literal string
			// rather than one of the inherited constants. Editing the constants in Template
			// therefore leaves the crosshair text colour unchanged. The same applies to every
			// other literal colour string in this method.
			result.AppearanceTemplates.CrossHair.Font = new FontTemplate { ColorValue = "#080000", Family = "Arial", Size = 8 };
			// The crosshair line and the black price series all refer to the same ColorBlack
			// constant, so changing that constant recolours all of them together.
			result.AppearanceTemplates.CrossHair.Line.ColorValue = ColorBlack;
			// DashStyle comes from System.Drawing.Drawing2D through the using directive at the top
			// of the file. Solid draws an unbroken stroke; it is the style given to every line in
			// this preset except the grid.
			result.AppearanceTemplates.CrossHair.Line.Style = DashStyle.Solid;
			// Grid
			result.AppearanceTemplates.GridLines.ColorValue = "#BFDBFF";
			// Grid lines are the only element here drawn with DashStyle.Dot; every other Style
			// assigned in this method is Solid.
			result.AppearanceTemplates.GridLines.Style = DashStyle.Dot;
			// Ruler
			result.AppearanceTemplates.Ruler.LineColorValue = "#3A5EBE";
			// The ruler background is given the same colour string as the grid lines set just
			// above. The two settings are independent literals, so keep them in step by hand if
			// they should continue to match.
			result.AppearanceTemplates.Ruler.BackgroundColorValue = "#BFDBFF";
			// The ruler text gets its own new Arial 8 FontTemplate with a literal colour.
			// Replacing the Font object here, rather than editing its colour in place, means
			// family and size are decided in this method and not left as the constructor set them.
			result.AppearanceTemplates.Ruler.Font = new FontTemplate { ColorValue = "#000080", Family = "Arial", Size = 8 };
			// Surface
			result.AppearanceTemplates.Surface.DomainsBackgroundColorValue = "#E6F0FF";
			// The surface has three colour settings: one for the domains background, one for the
			// spread, and one for the overall background, with the spread also given a
			// transparency. All are fixed strings, and the two background strings differ.
			result.AppearanceTemplates.Surface.SpreadColorValue = "#FF8040";
			// SpreadTransparency is an integer property, unlike Comment.Transparency further down,
			// which is a boolean. The two belong to different templates and are set independently;
			// this method passes 100 through unchanged.
			result.AppearanceTemplates.Surface.SpreadTransparency = 100;
			// BackgroundColorValue is written after DomainsBackgroundColorValue, but the two are
			// separate properties, so their order does not matter.
			result.AppearanceTemplates.Surface.BackgroundColorValue = "#D7E8FF";
			// Chart Type Params
			result.ChartTypes.Bar.UpColorValue = ColorBlack;
			// Bar, OhlcBar, Line and LineDot are each given ColorBlack for both the up and the
			// down colour, with LineWidth 1. In this preset rising and falling values of these
			// chart types are therefore drawn alike. Direction is shown by colour only for
			// Heikin-Ashi, filled Japanese candlesticks, Renko and PointFigure.
			result.ChartTypes.Bar.DownColorValue = ColorBlack;
			result.ChartTypes.Bar.LineWidth = 1;
			result.ChartTypes.OhlcBar.UpColorValue = ColorBlack;
			result.ChartTypes.OhlcBar.DownColorValue = ColorBlack;
			// OhlcBar repeats the Bar settings exactly, with black up and down colours and width
			// 1.
			result.ChartTypes.OhlcBar.LineWidth = 1;
			result.ChartTypes.Line.UpColorValue = ColorBlack;
			result.ChartTypes.Line.DownColorValue = ColorBlack;
			// The Line type has no border colours; only up, down and width are assigned.
			result.ChartTypes.Line.LineWidth = 1;
			result.ChartTypes.LineDot.UpColorValue = ColorBlack;
			result.ChartTypes.LineDot.DownColorValue = ColorBlack;
			result.ChartTypes.LineDot.LineWidth = 1;
			// LineDot is the only chart type with a separate dot colour, and here the dot colour
			// is black like the line itself.
			result.ChartTypes.LineDot.DotColorValue = ColorBlack;
			// Heikin-Ashi and filled Japanese candlesticks share one four-colour scheme: a
			// ColorDeepSkyBlue body with a ColorDarkBlue border when up, and a ColorRed body with
			// a ColorDarkRed border when down, each with width 1.
			result.ChartTypes.HeikinAshiCandlestick.UpColorValue = ColorDeepSkyBlue;
			result.ChartTypes.HeikinAshiCandlestick.DownColorValue = ColorRed;
			result.ChartTypes.HeikinAshiCandlestick.UpBorderColorValue = ColorDarkBlue;
			result.ChartTypes.HeikinAshiCandlestick.DownBorderColorValue = ColorDarkRed;
			result.ChartTypes.HeikinAshiCandlestick.LineWidth = 1;
			// The filled Japanese candlestick block is identical to the Heikin-Ashi block above.
			// Change both if the two styles should stay visually matched.
			result.ChartTypes.JapaneseCandlestickFilled.UpColorValue = ColorDeepSkyBlue;
			result.ChartTypes.JapaneseCandlestickFilled.DownColorValue = ColorRed;
			result.ChartTypes.JapaneseCandlestickFilled.UpBorderColorValue = ColorDarkBlue;
			result.ChartTypes.JapaneseCandlestickFilled.DownBorderColorValue = ColorDarkRed;
			result.ChartTypes.JapaneseCandlestickFilled.LineWidth = 1;
			// Hollow Japanese candlesticks get black up and down colours and no border colours at
			// all, so their border values are whatever the constructor supplied.
			result.ChartTypes.JapaneseCandlestickHollow.UpColorValue = ColorBlack;
			result.ChartTypes.JapaneseCandlestickHollow.DownColorValue = ColorBlack;
			result.ChartTypes.JapaneseCandlestickHollow.LineWidth = 1;
			// Renko is the only chart type with a BoxSize, which is set to the integer 10 here.
			// Its up and down body and border colours repeat the candlestick scheme, so five chart
			// types now carry the same palette.
			result.ChartTypes.Renko.BoxSize = 10;
			result.ChartTypes.Renko.LineWidth = 1;
			result.ChartTypes.Renko.DownBorderColorValue = ColorDarkRed;
			result.ChartTypes.Renko.DownColorValue = ColorRed;
			result.ChartTypes.Renko.UpBorderColorValue = ColorDarkBlue;
			result.ChartTypes.Renko.UpColorValue = ColorDeepSkyBlue;
			// PointFigure sets only the up and down colours. Its width and any border settings
			// stay at their constructed values.
			result.ChartTypes.PointFigure.DownColorValue = ColorRed;
			result.ChartTypes.PointFigure.UpColorValue = ColorDeepSkyBlue;
			// Balloons
			result.LabelsTemplates.CurrentRate.LabelColor = System.Drawing.Color.FromArgb(255, 128, 64);
			// The assignment chain above CurrentRate uses three-argument Color.FromArgb, which
			// builds a fully opaque colour (alpha 255) from red, green and blue. Here C# assigns
			// the FromArgb result to Line.Color first, then assigns that same value (the value of
			// the assignment expression, not a re-read of the property) to BorderColor. The border
			// and the line therefore start out equal. CurrentRate is set through Color-typed
			// properties, whereas the order and position labels below use ColorValue strings.
			result.LabelsTemplates.CurrentRate.BorderColor = result.LabelsTemplates.CurrentRate.Line.Color = System.Drawing.Color.FromArgb(128, 64, 0);
			// Only the colour of CurrentRate's existing Font object is changed. Its family and
			// size keep their constructed values, unlike the order labels below, which each
			// receive a new Arial 8 FontTemplate.
			result.LabelsTemplates.CurrentRate.Font.ColorValue = ColorWhite;
			// StopOrder and LimitOrder are configured identically below: the same border, label
			// fill, line colour and white Arial 8 font. On this preset the two order kinds
			// therefore look the same. Change both blocks if they need to be told apart.
			result.LabelsTemplates.StopOrder.BorderColorValue = "#20282C";
			result.LabelsTemplates.StopOrder.LabelColorValue = ColorGray;
			result.LabelsTemplates.StopOrder.Line.ColorValue = "#20282C";
			// Each order label gets its own new FontTemplate instead of sharing one, so editing
			// one label's font object cannot affect another.
			result.LabelsTemplates.StopOrder.Font = new FontTemplate() { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
			result.LabelsTemplates.LimitOrder.BorderColorValue = "#20282C";
			result.LabelsTemplates.LimitOrder.LabelColorValue = ColorGray;
			result.LabelsTemplates.LimitOrder.Line.ColorValue = "#20282C";
			result.LabelsTemplates.LimitOrder.Font = new FontTemplate() { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
			// AttachedOrder is set apart from the stop and limit labels by a ColorYellow fill with
			// black text, while its border and line share one literal colour string.
			result.LabelsTemplates.AttachedOrder.BorderColorValue = "#7F7F00";
			result.LabelsTemplates.AttachedOrder.LabelColorValue = ColorYellow;
			result.LabelsTemplates.AttachedOrder.Line.ColorValue = "#7F7F00";
			result.LabelsTemplates.AttachedOrder.Font = new FontTemplate() { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
			// The profit and loss border colours are the same string here, so in this preset a
			// position label's border colour does not depend on whether the position is in profit
			// or loss. No fill colours for the position label are assigned in this method.
			result.LabelsTemplates.PositionTemplate.ProfitBorderColorValue = "#20282C";
			result.LabelsTemplates.PositionTemplate.LossBorderColorValue = "#20282C";
			result.LabelsTemplates.PositionTemplate.Line.ColorValue = "#20282C";
			// The position label text is white Arial 8, matching the stop and limit order labels.
			result.LabelsTemplates.PositionTemplate.Font = new FontTemplate() { ColorValue = ColorWhite, Family = "Arial", Size = 8 };
			// Chart Object Params
			// Channel Objects
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.IsLabelsVisible = true;
			// The Andrews pitchfork shows its labels in a fresh black Arial 8 font. Its major line
			// has a literal colour, Solid style and width 1.
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.LabelFont = new FontTemplate() { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MajorLine.Width = 1;
			// The pitchfork writes all sixteen MinorLines slots, and each slot's Value equals its
			// index: slot 0 holds 0.0 and slot 15 holds 15.0. Only slots 0 and 1 are visible.
			// Those two slots also use a colour string that differs from the one used by the major
			// line and slots 2 to 15.
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].ColorValue = "#7F007F";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Visibility = true;
			// Slot 0 carries Value 0.0 and stays visible. Its values come from the list set here,
			// not from any computed spacing.
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[0].Value = 0.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].ColorValue = "#7F007F";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Visibility = true;
			// Slot 1 carries Value 1.0 and is the second and last visible pitchfork minor line.
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[1].Value = 1.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Width = 1;
			// From slot 2 onward every pitchfork line is hidden, but each still receives a full
			// colour, style, width and value, so each slot holds a complete definition whether or
			// not it is shown.
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Visibility = false;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[2].Value = 2.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Visibility = false;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[3].Value = 3.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Visibility = false;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[4].Value = 4.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Visibility = false;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[5].Value = 5.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Visibility = false;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[6].Value = 6.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Visibility = false;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[7].Value = 7.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Visibility = false;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[8].Value = 8.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Visibility = false;
			// The pattern continues unchanged: hidden, Solid, width 1, and Value equal to the
			// index, here 9.0.
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[9].Value = 9.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Visibility = false;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[10].Value = 10.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Visibility = false;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[11].Value = 11.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Visibility = false;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[12].Value = 12.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Visibility = false;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[13].Value = 13.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Visibility = false;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[14].Value = 14.0d;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].ColorValue = "#800080";
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Width = 1;
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Visibility = false;
			// Slot 15 is the highest index written for the pitchfork. A MinorLines collection with
			// fewer than sixteen entries throws here.
			result.ChartObjects.ChannelObjects.AndrewsPitchfork.MinorLines[15].Value = 15.0d;
			// The Charts.ChartObjects... name is only partly qualified. C# resolves it by
			// searching the enclosing namespaces of SolnoTix.UI.Business.ChartTemplates outward
			// until it finds a Charts namespace. Adding a Charts namespace at a nearer level, for
			// example under SolnoTix.UI, would redirect or break every such reference in this
			// method. The equidistant channel is not extended and is drawn black, Solid, width 1.
			result.ChartObjects.ChannelObjects.EquidistantChannel.LineExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.None;
			result.ChartObjects.ChannelObjects.EquidistantChannel.ColorValue = ColorBlack;
			result.ChartObjects.ChannelObjects.EquidistantChannel.Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.EquidistantChannel.Width = 1;
			// The Raff regression channel is computed from the Close source, extends to the right,
			// and is given its own literal colour.
			result.ChartObjects.ChannelObjects.RaffRegressionChannel.LineSource = Charts.ChartObjects.Implementations.Enums.LineSources.Close;
			result.ChartObjects.ChannelObjects.RaffRegressionChannel.Extending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
			result.ChartObjects.ChannelObjects.RaffRegressionChannel.ColorValue = "#800000";
			result.ChartObjects.ChannelObjects.RaffRegressionChannel.Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.RaffRegressionChannel.Width = 1;
			// The regression line takes its values from Close like the channels do, but no
			// extension is set for it, so it keeps its constructed value.
			result.ChartObjects.ChannelObjects.RegressionLine.LineSource = Charts.ChartObjects.Implementations.Enums.LineSources.Close;
			result.ChartObjects.ChannelObjects.RegressionLine.ColorValue = ColorBlack;
			result.ChartObjects.ChannelObjects.RegressionLine.Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.RegressionLine.Width = 1;
			// The standard-error and standard-deviation channels share Deviation 2, the Close
			// source and rightward extension. They differ only in colour: a literal string for one
			// and ColorBlack for the other.
			result.ChartObjects.ChannelObjects.StandardErrorChannel.Deviation = 2;
			result.ChartObjects.ChannelObjects.StandardErrorChannel.LineSource = Charts.ChartObjects.Implementations.Enums.LineSources.Close;
			result.ChartObjects.ChannelObjects.StandardErrorChannel.Extending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
			result.ChartObjects.ChannelObjects.StandardErrorChannel.ColorValue = "#FF8000";
			result.ChartObjects.ChannelObjects.StandardErrorChannel.Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.StandardErrorChannel.Width = 1;
			// Deviation is assigned the integer literal 2, the same value as for the
			// standard-error channel.
			result.ChartObjects.ChannelObjects.StandardDeviationChannel.Deviation = 2;
			result.ChartObjects.ChannelObjects.StandardDeviationChannel.LineSource = Charts.ChartObjects.Implementations.Enums.LineSources.Close;
			result.ChartObjects.ChannelObjects.StandardDeviationChannel.Extending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
			result.ChartObjects.ChannelObjects.StandardDeviationChannel.ColorValue = ColorBlack;
			result.ChartObjects.ChannelObjects.StandardDeviationChannel.Style = DashStyle.Solid;
			result.ChartObjects.ChannelObjects.StandardDeviationChannel.Width = 1;
			// Chart Line Objects
			System.Drawing.Color color = System.Drawing.Color.Black;
			// System.Drawing.Color is a struct, so each assignment of the local variable color
			// stores its own copy, and changing the local afterwards would not touch the
			// templates. The chart-line group is set through Color properties rather than
			// ColorValue strings.
			result.ChartObjects.ChartLines.HorizontalLine.Color = color;
			result.ChartObjects.ChartLines.HorizontalLine.Style = DashStyle.Solid;
			// The horizontal line is given a colour, style and width but has no extension property
			// here.
			result.ChartObjects.ChartLines.HorizontalLine.Width = 1;
			// TrendLine and TrendLineByAngle are configured identically: no extension, black,
			// Solid, width 1, with black label text.
			result.ChartObjects.ChartLines.TrendLine.LineExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.None;
			result.ChartObjects.ChartLines.TrendLine.Color = color;
			result.ChartObjects.ChartLines.TrendLine.Style = DashStyle.Solid;
			result.ChartObjects.ChartLines.TrendLine.Width = 1;
			// Only the colour of TrendLine's existing LabelFont is changed. Its family and size
			// are left as constructed, since no new FontTemplate is assigned.
			result.ChartObjects.ChartLines.TrendLine.LabelFont.Color = color;
			result.ChartObjects.ChartLines.TrendLineByAngle.LineExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.None;
			result.ChartObjects.ChartLines.TrendLineByAngle.Color = color;
			result.ChartObjects.ChartLines.TrendLineByAngle.Style = DashStyle.Solid;
			result.ChartObjects.ChartLines.TrendLineByAngle.Width = 1;
			// TrendLineByAngle receives the same black label colour by editing its existing
			// LabelFont in place.
			result.ChartObjects.ChartLines.TrendLineByAngle.LabelFont.Color = color;
			// VerticalLine and FreeHand receive only a colour. Their style and width remain at the
			// values the constructor gave.
			result.ChartObjects.ChartLines.VerticalLine.Color = color;
			result.ChartObjects.ChartLines.FreeHand.Color = color;
			// Comment ChartShapeObject
			result.ChartObjects.Comment.Alignment = System.Drawing.StringAlignment.Near;
			// StringAlignment.Near, set just above, places the comment text at the start of its
			// layout box, which is the left side for left-to-right text. The comment is filled
			// with ColorYellow.
			result.ChartObjects.Comment.FillColorValue = ColorYellow;
			// The comment text uses a fresh black Arial 8 FontTemplate.
			result.ChartObjects.Comment.Font = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
			// Transparency on the comment is a boolean flag, unlike the integer SpreadTransparency
			// on the surface.
			result.ChartObjects.Comment.Transparency = true;
			// Fibonacci Objects
			result.ChartObjects.FibonacciObjects.FibonacciArc.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
			// FibonacciArc opens the Fibonacci group. All six tools in it (Arc, Channel,
			// Expansion, Fan, Retracement and TimeExtension) use one colour string for the major
			// line and all minor lines. Each fills MinorLines 0 to 15 with the same ascending
			// Value list: 0, 23.6, 38.2, 50, 61.8, 76.4, 78.6, 100, 123.6, 138.2, 150, 161.8,
			// 176.4, 178.6, 200 and 223.6. The tools differ only in which slots are visible and in
			// their extension settings. To change one level across every tool, edit all six
			// blocks.
			result.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MajorLine.Width = 1;
			// For the arc, slots 1 to 5 and 7 to 11 are visible. The arc is the only Fibonacci
			// tool here that hides slot 0.
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Visibility = false;
			// Value 0.0 sits in slot 0 for every Fibonacci tool, but only the arc starts with it
			// hidden.
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[0].Value = 0.0d;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Visibility = true;
			// Values such as 23.6 are double literals written without the d suffix. They are still
			// double in C#, just like the 0.0d form used elsewhere.
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[1].Value = 23.6;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[2].Value = 38.2;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[3].Value = 50.0d;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[4].Value = 61.8;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[5].Value = 76.4;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Width = 1;
			// Slot 6, holding 78.6, is hidden in all six Fibonacci tools, while the neighbouring
			// 76.4 in slot 5 is visible in all of them.
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[6].Value = 78.6;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Visibility = true;
			// Slot 7, holding 100.0, is visible in every Fibonacci tool.
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[7].Value = 100.0d;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[8].Value = 123.6;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[9].Value = 138.2;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[10].Value = 150.0d;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[11].Value = 161.8;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Width = 1;
			// The arc hides slots 12 to 15, holding 176.4, 178.6, 200 and 223.6. These values
			// remain stored in the slots even though they are not shown.
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[12].Value = 176.4;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[13].Value = 178.6;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[14].Value = 200.0d;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciArc.MinorLines[15].Value = 223.6;
			// IsFull is switched off for the arc and its labels are shown. The arc has no
			// extension setting.
			result.ChartObjects.FibonacciObjects.FibonacciArc.IsFull = false;
			result.ChartObjects.FibonacciObjects.FibonacciArc.IsLabelsVisible = true;
			// The Fibonacci channel starts the second block with the same colour, Solid style,
			// width 1 and a fresh black Arial 8 label font.
			result.ChartObjects.FibonacciObjects.FibonacciChannel.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MajorLine.Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Width = 1;
			// For the channel, only slots 0 to 5 and slot 7 are visible, so it shows no level
			// above 100.
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[0].Value = 0.0d;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[1].Value = 23.6;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[2].Value = 38.2;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[3].Value = 50.0d;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[4].Value = 61.8;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[5].Value = 76.4;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[6].Value = 78.6;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[7].Value = 100.0d;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Width = 1;
			// From slot 8 onward every channel line is hidden, although each still receives full
			// style and value data.
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[8].Value = 123.6;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[9].Value = 138.2;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[10].Value = 150.0d;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[11].Value = 161.8;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[12].Value = 176.4;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[13].Value = 178.6;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[14].Value = 200.0d;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.MinorLines[15].Value = 223.6;
			result.ChartObjects.FibonacciObjects.FibonacciChannel.IsLabelsVisible = true;
			// The channel's lines extend to the right, using the same enum as the regression
			// channels above.
			result.ChartObjects.FibonacciObjects.FibonacciChannel.LinesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MajorLine.Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Width = 1;
			// For the expansion, the visible slots are 0, 2 to 5, 7, 10 and 11, so it shows 150
			// and 161.8 while hiding 123.6 and 138.2.
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[0].Value = 0.0d;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Width = 1;
			// The expansion hides slot 1, holding 23.6, as the fan does too. The arc, channel,
			// retracement and time extension all show it.
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[1].Value = 23.6;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[2].Value = 38.2;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[3].Value = 50.0d;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[4].Value = 61.8;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[5].Value = 76.4;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[6].Value = 78.6;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[7].Value = 100.0d;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[8].Value = 123.6;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[9].Value = 138.2;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Width = 1;
			// Slots 10 and 11 of the expansion are visible, and it is the only Fibonacci tool here
			// that shows these two while hiding slots 8 and 9.
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[10].Value = 150.0d;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[11].Value = 161.8;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[12].Value = 176.4;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[13].Value = 178.6;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[14].Value = 200.0d;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.MinorLines[15].Value = 223.6;
			// The expansion extends its lines to the right, and its percent and price labels both
			// use LeftRight. The retracement uses the same label settings but sets its lines to
			// None.
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.LinesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.Right;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.PercentsExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
			result.ChartObjects.FibonacciObjects.FibonacciExpansion.PricesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
			result.ChartObjects.FibonacciObjects.FibonacciFan.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
			result.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MajorLine.Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Width = 1;
			// For the fan, the visible slots are 0, 2 to 5 and 7, the same set as the expansion
			// without slots 10 and 11.
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[0].Value = 0.0d;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[1].Value = 23.6;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[2].Value = 38.2;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[3].Value = 50.0d;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[4].Value = 61.8;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[5].Value = 76.4;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[6].Value = 78.6;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[7].Value = 100.0d;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Width = 1;
			// From slot 8 onward every fan line is hidden.
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[8].Value = 123.6;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[9].Value = 138.2;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[10].Value = 150.0d;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[11].Value = 161.8;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[12].Value = 176.4;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[13].Value = 178.6;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[14].Value = 200.0d;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciFan.MinorLines[15].Value = 223.6;
			// The fan shows its labels, and line extension is controlled by the boolean
			// IsExtendLines rather than a LineExtendings value.
			result.ChartObjects.FibonacciObjects.FibonacciFan.IsLabelsVisible = true;
			// IsExtendLines is set to false, so the fan's rays are not extended.
			result.ChartObjects.FibonacciObjects.FibonacciFan.IsExtendLines = false;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MajorLine.Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Width = 1;
			// For the retracement, slots 0 to 5, 7 to 12 and 14 are visible, while 6, 13 and 15
			// are hidden. The time extension uses this same visibility pattern.
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[0].Value = 0.0d;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[1].Value = 23.6;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[2].Value = 38.2;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[3].Value = 50.0d;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[4].Value = 61.8;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[5].Value = 76.4;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[6].Value = 78.6;
			// From slot 7 onward the retracement sets only ColorValue, Visibility and Value. Style
			// and Width for slots 7 to 15 therefore stay at whatever the constructor produced, not
			// the Solid and 1 written for slots 0 to 6. Add those two assignments if every level
			// must share one style.
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[7].Value = 100.0d;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[8].Value = 123.6;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[9].Value = 138.2;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[10].Value = 150.0d;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[11].Value = 161.8;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[12].Value = 176.4;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].ColorValue = "#0080FF";
			// Slot 13, holding 178.6, is hidden while its neighbours 176.4 and 200 are visible.
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[13].Value = 178.6;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[14].Value = 200.0d;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.MinorLines[15].Value = 223.6;
			// The retracement's lines are not extended, unlike the channel and expansion, which
			// extend right. Its percent and price labels extend in both directions.
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.LinesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.None;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.PercentsExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
			result.ChartObjects.FibonacciObjects.FibonacciRetracement.PricesExtending = Charts.ChartObjects.Implementations.Enums.LineExtendings.LeftRight;
			// The time extension starts its block with a fresh black Arial 8 label font and a
			// Solid major line of width 1.
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.LabelFont = new FontTemplate { ColorValue = ColorBlack, Family = "Arial", Size = 8 };
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MajorLine.Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[0].Value = 0.0d;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[1].Value = 23.6;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[2].Value = 38.2;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[3].Value = 50.0d;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[4].Value = 61.8;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[5].Value = 76.4;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[6].Value = 78.6;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[7].Value = 100.0d;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[8].Value = 123.6;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[9].Value = 138.2;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[10].Value = 150.0d;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Style = DashStyle.Solid;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Width = 1;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[11].Value = 161.8;
			// From slot 12 onward the time extension writes only colour, visibility and value, so
			// Style and Width for slots 12 to 15 stay at their constructed values. This cut-off
			// differs from the retracement, where style and width stop after slot 6.
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[12].Value = 176.4;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].ColorValue = "#0080FF";
			// The time extension hides slots 13 and 15 but shows slot 14, holding 200, mirroring
			// the retracement.
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[13].Value = 178.6;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Visibility = true;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[14].Value = 200.0d;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].ColorValue = "#0080FF";
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Visibility = false;
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.MinorLines[15].Value = 223.6;
			// The time extension's labels are shown, and no extension setting is assigned to it.
			result.ChartObjects.FibonacciObjects.FibonacciTimeExtension.IsLabelsVisible = true;
			// Gann Objects
			result.ChartObjects.GannObjects.GannLine.Line.ColorValue = "#008040";
			// Every Gann object shares one literal colour string and the Solid style. GannLine is
			// configured through a single Line template.
			result.ChartObjects.GannObjects.GannLine.Line.Style = DashStyle.Solid;
			result.ChartObjects.GannObjects.GannLine.Line.Width = 1;
			// GannGrid has separate minor and major line templates. The minor line gets colour,
			// style and width 1.
			result.ChartObjects.GannObjects.GannGrid.MinorLine.ColorValue = "#008040";
			result.ChartObjects.GannObjects.GannGrid.MinorLine.Style = DashStyle.Solid;
			result.ChartObjects.GannObjects.GannGrid.MinorLine.Width = 1;
			result.ChartObjects.GannObjects.GannGrid.MajorLine.ColorValue = "#008040";
			// The major lines of GannGrid and GannFan receive colour and style but no Width, so
			// their width is the constructed value.
			result.ChartObjects.GannObjects.GannGrid.MajorLine.Style = DashStyle.Solid;
			result.ChartObjects.GannObjects.GannFan.MinorLine.ColorValue = "#008040";
			result.ChartObjects.GannObjects.GannFan.MinorLine.Style = DashStyle.Solid;
			// GannFan mirrors GannGrid: the minor line gets width 1 and the major line gets none.
			result.ChartObjects.GannObjects.GannFan.MinorLine.Width = 1;
			result.ChartObjects.GannObjects.GannFan.MajorLine.ColorValue = "#008040";
			result.ChartObjects.GannObjects.GannFan.MajorLine.Style = DashStyle.Solid;
			// Labeled objects
			result.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderColorValue = ColorDeepSkyBlue;
			// Each labeled shape gets a border colour, a Solid border of width 1, a fill colour
			// string of eight hex digits where the rest of the method uses six, the shared font
			// variable, and visible labels.
			result.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderStyle = DashStyle.Solid;
			result.ChartObjects.LabeledChartShapes.EllipseTemplate.BorderWidth = 1;
			result.ChartObjects.LabeledChartShapes.EllipseTemplate.FillColorValue = "#807DA5FF";
			// All three shapes receive the same font variable declared at the top of Create, not
			// separate FontTemplate objects.
			result.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelFont = font;
			// The property is spelled LabelVisiblity here and on the other two shapes, and it must
			// be referenced with that exact spelling.
			result.ChartObjects.LabeledChartShapes.EllipseTemplate.LabelVisiblity = true;
			result.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderColorValue = "#CECE00";
			// The fully qualified System.Drawing.Drawing2D.DashStyle is the same type as the
			// unqualified DashStyle used elsewhere in this method, so the two forms are
			// interchangeable.
			result.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			result.ChartObjects.LabeledChartShapes.ParallelogramTemplate.BorderWidth = 1;
			result.ChartObjects.LabeledChartShapes.ParallelogramTemplate.FillColorValue = "#80FFFF80";
			result.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelFont = font;
			result.ChartObjects.LabeledChartShapes.ParallelogramTemplate.LabelVisiblity = true;
			// The triangle border uses ColorRed, while the ellipse border uses ColorDeepSkyBlue
			// and the parallelogram border a literal string.
			result.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderColorValue = ColorRed;
			result.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			result.ChartObjects.LabeledChartShapes.TriangleTemplate.BorderWidth = 1;
			result.ChartObjects.LabeledChartShapes.TriangleTemplate.FillColorValue = "#80FF8080";
			result.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelFont = font;
			result.ChartObjects.LabeledChartShapes.TriangleTemplate.LabelVisiblity = true;
			// Symbol ChartShapeObject
			result.ChartObjects.Symbol.ColorValue = ColorRed;
			// The chart symbol object is drawn in ColorRed, set just above. SymbolSize is reached
			// through the partly qualified Algo namespace, which C# resolves by searching outward
			// through the enclosing namespaces, as it does for the Charts references.
			result.ChartObjects.Symbol.Size = Algo.Enums.SymbolSize.Normal;
			// done
			return result;
		}
		#endregion Methods 
	}
}
