/*
 * Assigns pens and brushes to the shapes of chart bars. CreatePainter picks a painter for a chart
 * type and its template, and Colorize is then called for each bar shape to set the selection brush
 * and the colors chosen by whether the bar is down. The line painter sets only pens, the shape
 * painter sets both pens and brushes on every primitive, and the line-dot painter colors a line
 * and a dot. Pens and brushes are created once in the constructors through the GDI service and
 * reused for every shape.
 */
using System;
using System.Drawing;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates;

namespace SolnoTix.Charts.Layers.Drawing.Bars
{
	internal abstract class Painter
	{
		/// <summary>
		/// Silver brush shared by every shape this painter colors, set as the shape's selection
		/// brush.
		/// </summary>
		private readonly Brush _selBrush;

		internal static Painter CreatePainter(IBarTypesTemplates templates, IGdiService gdiService, ChartType type)
		{
			switch (type)
			{
				case ChartType.JapaneseCandlesticksFilled: return new ShapePainter(gdiService, templates.JapaneseCandlestickFilled);
				// Hollow candlesticks get a transparent up fill, the down color as down fill, and
				// the up and down colors as borders, so rising candles show only their outline.
				case ChartType.JapaneseCandlesticksHollow: return new ShapePainter(gdiService, Color.Transparent, templates.JapaneseCandlestickHollow.DownColor, templates.JapaneseCandlestickHollow.UpColor, templates.JapaneseCandlestickHollow.DownColor);
				case ChartType.HeikinAshiCandlesticks: return new ShapePainter(gdiService, templates.HeikinAshiCandlestick);
				case ChartType.BarsOHLC: return new LinePainter(gdiService, templates.OhlcBar);
				case ChartType.Bars: return new LinePainter(gdiService, templates.Bar);
				case ChartType.Lines: return new LinePainter(gdiService, templates.Line);
				case ChartType.LineDot: return new LineDotPainter(gdiService, templates.LineDot);
				case ChartType.PointFigures: return new LinePainter(gdiService, templates.PointFigure);
				// The Renko template is cast to the extended template; if it does not implement
				// that interface, the cast throws InvalidCastException.
				case ChartType.Renko: return new ShapePainter(gdiService, (IExtendedBarTemplate)templates.Renko);
				// Chart types not listed above are rejected.
				default: throw new ArgumentOutOfRangeException("type");
			}
		}

		internal Painter(IGdiService gdiService)
		{
			_selBrush = gdiService.CreateBrush(Color.Silver);
		}

		internal virtual void Colorize(BarShape shape)
		{
			shape.SelectionBrush = _selBrush;
		}
	}

	internal class LineDotPainter : Painter
	{
		private Pen penUp;
		private Pen penDown;
		private Brush brushDot;

		public LineDotPainter(IGdiService gdiService, ILineDotTemplate template)
			: base(gdiService)
		{
			penUp = gdiService.CreatePen(template.UpColor, template.LineWidth);
			penDown = gdiService.CreatePen(template.DownColor, template.LineWidth);
			brushDot = gdiService.CreateBrush(template.DotColor);
		}

		internal override void Colorize(BarShape shape)
		{
			base.Colorize(shape);
			// Expects the line as the first primitive and a Circle as the second; any other layout
			// throws on the index or the cast.
			Pen pen = shape.IsDown ? penDown : penUp;
			shape.Primitives[0].Pen = pen;
			Circle circle = (Circle)shape.Primitives[1];
			circle.Brush = brushDot;
			// Dot size is the up pen width plus one for both up and down bars, e.g. a width of 2
			// gives a size of 3.
			circle.Size = penUp.Width + 1;
		}
	}

	internal class LinePainter : Painter
	{
		private readonly Pen _penUp;
		private readonly Pen _penDown;
		internal LinePainter(IGdiService gdiService, IBarTemplate template)
			: base(gdiService)
		{
			_penUp = gdiService.CreatePen(template.UpColor, template.LineWidth);
			_penDown = gdiService.CreatePen(template.DownColor, template.LineWidth);
		}

		internal override void Colorize(BarShape shape)
		{
			base.Colorize(shape);
			Pen pen = shape.IsDown ? _penDown : _penUp;
			// Every primitive gets the same pen, and brushes are left as they were.
			foreach (DrawingPrimitive item in shape.Primitives)
			{
				item.Pen = pen;
			}
		}
	}

	internal class ShapePainter : Painter
	{
		protected readonly Brush BrushUp;
		protected readonly Brush BrushDown;
		protected readonly Pen PenUp;
		protected readonly Pen PenDown;

		internal ShapePainter(IGdiService gdiService, IExtendedBarTemplate template) : base(gdiService)
		{
			BrushUp = gdiService.CreateBrush(template.UpColor);
			BrushDown = gdiService.CreateBrush(template.DownColor);
			PenUp = gdiService.CreatePen(template.UpBorderColor);
			PenDown = gdiService.CreatePen(template.DownBorderColor);
		}

		internal ShapePainter(IGdiService gdiService, Color upColor, Color downColor, Color upBorderColor, Color downBorderColor)
			: base(gdiService)
		{
			BrushUp = gdiService.CreateBrush(upColor);
			BrushDown = gdiService.CreateBrush(downColor);
			PenUp = gdiService.CreatePen(upBorderColor);
			PenDown = gdiService.CreatePen(downBorderColor);
		}

		/// <summary>
		/// Leaves the four brushes and pens null.
		/// </summary>
		protected ShapePainter(IGdiService gdiService) : base(gdiService)
		{
		}

		internal override void Colorize(BarShape shape)
		{
			base.Colorize(shape);
			Pen pen = shape.IsDown ? PenDown : PenUp;
			Brush brush = shape.IsDown ? BrushDown : BrushUp;
			foreach (DrawingPrimitive item in shape.Primitives)
			{
				item.Pen = pen;
				item.Brush = brush;
			}
		}
	}
}
