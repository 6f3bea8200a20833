/*
 * Draws the vertical value ruler: a line along the left edge, and marks at regularly spaced values
 * across the visible range, with each mark drawn by a subclass. The step is the smallest power of
 * ten whose pixel height reaches the minimum spacing, given the chart height, the min-max range
 * and the frame's vertical zoom. Marks on multiples of ten steps are major and halfway marks are
 * middle; the rest are minor and carry labels only when a step is at least one font height tall.
 */
using System;
using IxneDor.Helpers;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SolnoTix.Charts.Layers.Drawing.Values
{
	public abstract class ValueLinesDrawer : ILayer
	{
		private const int MinorMarkWidth = 4;
		private const int MiddleMarkWidth = 7;
		internal static readonly int MajorMarkWidth = 10;
		private const int MinSpaceBetweenMarks = 3;

		private readonly IDisplaySettingsService _displaySettingsService;
		private readonly IYTransformationService _yTransformationService;
		private readonly ISizeService _chartSizeService;
		private readonly IFrameHolder _frameHolder;
		private readonly ITemplateService _templateService;

		protected IGdiService GdiService { get; }

		private decimal ZoomY
		{
			get { return _displaySettingsService.GetZoomY(_frameHolder.Frame.Id); }
		}

		protected IRulerTemplate RulerTemplate
		{
			get { return _templateService.GetRulerTemplate(); }
		}


		protected ISurfaceTemplate SurfaceTemplate
		{
			get { return _templateService.GetSurfaceTemplate(); }
		}


		private int Height
		{
			get { return _chartSizeService.GetHeight(); }
		}

		protected int Width
		{
			get { return _chartSizeService.GetWidth(); }
		}


		protected ValueLinesDrawer(IGdiService gdiService, 
			IDisplaySettingsService displaySettingsService,
			ITemplateService templateService,
			IYTransformationService yTransformationService,
			ISizeService chartSizeService, 
			IFrameHolder frameHolder)
		{
			_displaySettingsService = displaySettingsService;
			GdiService = gdiService;
			_yTransformationService = yTransformationService;
			_chartSizeService = chartSizeService;
			_frameHolder = frameHolder;
			_templateService = templateService;
		}


		public virtual void Draw(IDrawingContext graphics)
		{
			var minMaxValue = _yTransformationService.GetMinMaxValue();
			var delta = minMaxValue.Delta();
			// An empty or inverted range falls back to the height, giving a scale of one pixel per
			// unit times the zoom.
			if (delta <= 0)
			{
				delta = Height;
			}

			var scaleY = Height / delta * (double)ZoomY;

			// At 0.5 pixels per unit, 3 / 0.5 = 6, log10 is about 0.78, ceiling 1, so the step is
			// 10 units (5 px). At 200 pixels per unit, 3 / 200 gives -1 and a step of 0.1.
			var base10 = (int)Math.Ceiling(Math.Log10(MinSpaceBetweenMarks / scaleY));

			var basePower = Pow(10, base10);

			var maxValue = Floor(_yTransformationService.GetValueByY(0), -base10);
			// Ceiling reads base10 before the post-increment. From here on, base10 is the power
			// ten times the step, which the Round calls below use.
			var minValue = Ceiling(_yTransformationService.GetValueByY(Height), -base10++);

			var drawSubLabels = (double)basePower * scaleY >= GdiService.GetFontInfo(RulerTemplate.Font).Height;

			graphics.DrawLine(GdiService.CreatePen(RulerTemplate.LineColor), 0, 0, 0, Height);

			var markValue = minValue;
			// The value is kept in decimal so adding the step stays exact, which the equality
			// tests need.
			while (markValue <= maxValue)
			{
				var y = _yTransformationService.GetYByValue(markValue).ToInt();

				var sign = markValue < 0 ? -1 : 1;

				// With a step of 1, 20 is major, and 15 is middle because 15 + 5 equals Round(15)
				// = 20, while -15 - 5 equals -20; 17 is minor.
				if (markValue == Round(markValue, -base10))
				{
					DrawMark(graphics, markValue, y, MajorMarkWidth, true);
				}
				else if (markValue + (5 * sign) * basePower == Round(markValue, -base10))
				{
					DrawMark(graphics, markValue, y, MiddleMarkWidth, true);
				}
				else
				{
					DrawMark(graphics, markValue, y, MinorMarkWidth, drawSubLabels);
				}

				markValue += basePower;
			}
		}


		private static decimal Round(decimal value, int digits = 0)
		{
			var tenFactor = Pow(10, -digits);
			// Rounds to a multiple of ten to the power -digits, with halves away from zero:
			// Round(15, -1) = 20.
			return SafeCalculation(e => Math.Round(e / tenFactor, MidpointRounding.AwayFromZero) * tenFactor, value);
		}


		private static decimal Ceiling(decimal value, int digits = 0)
		{
			var signFactor = value < 0 ? -1 : 1;
			var tenFactor = Pow(10, -digits);
			// Works on the magnitude and then restores the sign, so Ceiling(-7.3) is -8 and
			// Floor(-7.3) is -7.
			return SafeCalculation(e => Math.Ceiling(Math.Abs(e) / tenFactor) * tenFactor * signFactor, value);
		}


		private static decimal Floor(decimal value, int digits = 0)
		{
			var signFactor = value < 0 ? -1 : 1;
			var tenFactor = Pow(10, -digits);
			return SafeCalculation(e => Math.Floor(Math.Abs(e) / tenFactor) * tenFactor * signFactor, value);
		}


		private static decimal Pow(double value, double digits)
		{
			return Math.Pow(value, digits).ToDecimal();
		}


		private static decimal SafeCalculation(Func<decimal, decimal> func, decimal value)
		{
			// If the decimal arithmetic overflows, the input comes back unchanged.
			try
			{
				return func(value);
			}
			catch (OverflowException)
			{
				return value;
			}
		}


		/// <summary>
		/// Called with the value d, its pixel row y, the tick length of 4, 7 or 10 pixels, and
		/// whether to draw its label.
		/// </summary>
		protected abstract void DrawMark(IDrawingContext graphics, decimal d, int y, int size, bool isNeedDrawLabel);
	}
}
