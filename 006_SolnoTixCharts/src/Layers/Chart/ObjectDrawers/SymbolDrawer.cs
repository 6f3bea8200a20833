/*
 * Draws a chart symbol as text centred on the screen point of its date and value. It uses the
 * template colour and size for any the symbol leaves unset. When the symbol is selected, it is
 * outlined in the selection colour. Templates is read again from the template service on every
 * access.
 */
using System;
using System.Drawing;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.ChartObjects.Constants;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;
using Symbol = SolnoTix.Charts.ChartObjects.Implementations.Symbol;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
	public class SymbolDrawer
	{
		private readonly IDrawingContext _graphics;
		private readonly IGdiService _gdiService;
		private readonly IXTransformationService _xTransformationService;
		private readonly IYTransformationService _yTransformationService;
		private readonly ITemplateService _templateService;

		private IChartObjectTemplates Templates
		{
			get
			{
				return _templateService.GetChartObjectTemplates();
			}
		}

		public SymbolDrawer(IDrawingContext graphics, IGdiService gdiService, IXTransformationService xTransformationService, IYTransformationService yTransformationService, ITemplateService templateService)
		{
			if (graphics == null)
			{
				throw new ArgumentNullException("graphics");
			}
			if (gdiService == null)
			{
				throw new ArgumentNullException("gdiService");
			}
			if (xTransformationService == null)
			{
				throw new ArgumentNullException("xTransformationService");
			}
			if (yTransformationService == null)
			{
				throw new ArgumentNullException("yTransformationService");
			}
			if (templateService == null)
			{
				throw new ArgumentNullException("templateService");
			}

			_graphics = graphics;
			_gdiService = gdiService;
			_xTransformationService = xTransformationService;
			_yTransformationService = yTransformationService;
			_templateService = templateService;
		}

		public void Draw(Symbol symbol)
		{
			int screenXByDate = _xTransformationService.GetScreenXByDate(symbol.Date);
			var screenValue = _yTransformationService.GetYByValue(symbol.Value);
			Brush brush = _gdiService.CreateBrush((symbol.Color != null) ? symbol.Color.GetValueOrDefault() : Templates.Symbol.Color);
			Pen pen = _gdiService.CreatePen(Templates.SelectionColor);
			var symbolSize = (symbol.Size != null) ? symbol.Size.GetValueOrDefault() : Templates.Symbol.Size;
			// The text is measured with the font from symbolSize.ToFont(), and DrawString gets a
			// font from the same size, so the centring matches the drawn text.
			SizeF textSize = _graphics.MeasureString(symbol.Text, symbolSize.ToFont());
			// Centring example: text 20×10 at X 100, Y 50 is drawn from (90, 45).
			float textX = screenXByDate - textSize.Width / 2f;
			float textY = (float) screenValue - textSize.Height / 2f;

			_graphics.DrawString(symbol.Text, symbolSize.ToFont(), brush, textX, textY, false);
			// An unselected symbol stops after its text is drawn.
			if (!symbol.IsSelected)
			{
				return;
			}

			// The selection rectangle grows by ContentPadding on every side: the size gains twice
			// the padding and the origin moves back by one padding.
			textSize.Width += SymbolConstants.ContentPadding * 2;
			textSize.Height += SymbolConstants.ContentPadding * 2;
			_graphics.DrawRectangle(pen, textX - SymbolConstants.ContentPadding, textY - SymbolConstants.ContentPadding, textSize.Width, textSize.Height);
		}
	}
}
