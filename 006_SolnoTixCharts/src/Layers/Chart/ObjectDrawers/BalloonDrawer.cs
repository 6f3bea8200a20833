/*
 * Renders chart balloons and the connector lines that tie each one to the price or data point it
 * refers to. A balloon is a labelled rounded box, used here for positions, orders, alerts, rates
 * and algorithm outputs. Every public Draw overload first calls the private Draw(BalloonObject,
 * int). That call places a balloon that has no Y, paints the shadow, box and text, and stores
 * Width, Height and _font. The connector geometry reads those values, so that call must come
 * before any connector is computed. Each connector starts at the balloon edge picked by the
 * template's label alignment and ends at a slanted X, marked by a small dot.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using IxneDor.Helpers;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Algo;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;
using GALVENO.UI.Helpers;

namespace SolnoTix.Charts.Layers.Chart.ObjectDrawers
{
	public  class BalloonDrawer
	{
		/// <summary>
		/// Inner gap between the box edge and the text. It is also the rounding argument passed to
		/// DrawRoundRectangle and sets the stub length of OCO brackets (2×4 = 8 px).
		/// </summary>
		public static readonly int OrderBalloonPadding = 4;

		/// <summary>
		/// Divisor that turns a connector's vertical distance into a horizontal offset; a larger
		/// ratio gives a steeper connector. Example: a 100 px rise divided by 5 gives 20 px
		/// sideways.
		/// </summary>
		public static readonly int NormalAngleRation = 5;

		private const int ShaddowOffset = 4;

		/// <summary>
		/// Used for attached-order connectors to the parent. A 100 px rise divided by 3 gives 33 px
		/// sideways, so these connectors slant more than normal ones.
		/// </summary>
		private const int ChildAngleRatio = 3;

		/// <summary>
		/// Radius of the filled dot at each connector end; the dot is drawn as a 4×4 ellipse.
		/// </summary>
		private const int ConnectPointRadius = 2;

		/// <summary>
		/// Index shift applied before searching the outputs, toward the side the labels align to.
		/// </summary>
		private const int DataOffset = 2;

		private readonly IDrawingContext _graphics;

		private readonly IGdiService _gdiService;

		private readonly IXTransformationService _xTransformationService;

		private readonly IYTransformationService _yTransformationService;

		private readonly ITemplateService _templateService;

		private readonly ITradeTextBuilder _tradeTextBuilder;

		private readonly IExtremasCalculator _extremasCalculator;

		/// <summary>
		/// Font metrics of the balloon drawn last. GetObjectConnectorY and GetObjectConnectorX read
		/// its Height, so they rely on Draw(BalloonObject, int) having run for the same balloon.
		/// </summary>
		private FontInfo _font;

		public BalloonDrawer(IDrawingContext graphics, IGdiService gdiService, IXTransformationService xTransformationService, IYTransformationService yTransformationService, ITemplateService templateService, ITradeTextBuilder tradeTextBuilder, IExtremasCalculator extremasCalculator)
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
			// These two are stored without a null check; _extremasCalculator is read only by
			// GetTriggerY, for rate balloons that are not Current.
			_tradeTextBuilder = tradeTextBuilder;
			_extremasCalculator = extremasCalculator;
		}

		public void Draw(TradingSystemBalloonObject balloon)
		{
			DrawAlgorithmBalloon(balloon);
		}

		public void Draw(IndicatorBalloonObject balloon)
		{
			DrawAlgorithmBalloon(balloon);
		}

		public void Draw(PositionBalloon balloon)
		{
			int triggerPriceY = DecimalHelper.ToInt(_yTransformationService.GetYByValue(balloon.TriggerPrice));
			Draw(balloon, triggerPriceY);
			int balloonConnectorX = GetBalloonConnectorX((int)balloon.X, (int)balloon.Width);
			// Math.Max keeps the connector end from lying left of the screen X of the position's
			// last change date.
			int objectConnectorX = Math.Max(GetObjectConnectorX(balloonConnectorX, (int)balloon.Y, triggerPriceY, NormalAngleRation), _xTransformationService.GetScreenXByDate(balloon.Position.LastChangeDate));

			DrawConnector(balloon, balloonConnectorX, GetObjectConnectorY((int)balloon.Y), objectConnectorX, triggerPriceY);
			// A position without a knockout level gets only the trigger-price connector. Otherwise
			// a second connector runs from the same balloon edge to the Y of the knockout level.
			if (!balloon.Position.KnockoutLevel.HasValue)
			{
				return;
			}
			
			DrawKoLevelConnector(balloon.Position.KnockoutLevel.Value, balloon, balloonConnectorX, balloon.Position.LastChangeDate);
		}

		public void Draw(AmalgamatePositionBalloon balloon)
		{
			int y = DecimalHelper.ToInt(_yTransformationService.GetYByValue(balloon.TriggerPrice));
			Draw(balloon, y);
			int balloonConnectorX = GetBalloonConnectorX((int)balloon.X, (int)balloon.Width);
			// Same geometry as for a position balloon. The date clamp here uses the amalgamated
			// LastChangeDate, while the knockout connector below uses the level and date of the
			// first detail entry.
			int objectConnectorX = Math.Max(GetObjectConnectorX(balloonConnectorX, (int)balloon.Y, y, NormalAngleRation), _xTransformationService.GetScreenXByDate(balloon.LastChangeDate));
			DrawConnector(balloon, balloonConnectorX, GetObjectConnectorY((int)balloon.Y), objectConnectorX, y);
			if (!balloon.PositionDetails[0].KnockoutLevel.HasValue)
			{
				return;
			}

			DrawKoLevelConnector(balloon.PositionDetails[0].KnockoutLevel.Value, balloon, balloonConnectorX, balloon.PositionDetails[0].LastChangeDate);
		}

		public void Draw(AttachedOrderBalloon balloon)
		{
			// With no parent order nothing is drawn, not even the box.
			if (balloon.ParentOrder == null)
			{
				return;
			}
			var triggerPriceY = DecimalHelper.ToInt(_yTransformationService.GetYByValue(balloon.ParentOrder.TriggerPrice));
			Draw(balloon, triggerPriceY);
			var balloonConnectorX = GetBalloonConnectorX((int)balloon.X, (int)balloon.Width);
			// Only a parent that IsPosition gets the last-change-date clamp; for any other parent,
			// the slanted X from ChildAngleRatio is used as it is.
			var objectConnectorX = balloon.ParentOrder.IsPosition
				? Math.Max(
					GetObjectConnectorX(balloonConnectorX, (int)balloon.Y, triggerPriceY, ChildAngleRatio),
					_xTransformationService.GetScreenXByDate(balloon.ParentOrder.LastChangeDate))
				: GetObjectConnectorX(balloonConnectorX, (int)balloon.Y, triggerPriceY, ChildAngleRatio);

			DrawConnector(balloon, balloonConnectorX, GetObjectConnectorY((int)balloon.Y), objectConnectorX, triggerPriceY);
			// A second connector runs from the same balloon to its own TriggerPrice with the
			// normal ratio, so an attached order shows two lines.
			var parentPriceY = DecimalHelper.ToInt(_yTransformationService.GetYByValue(balloon.TriggerPrice));
			DrawConnector(balloon, parentPriceY, NormalAngleRation);
		}

		public void Draw(ConditionalOrderBalloon balloon)
		{
			var triggerPriceY = DecimalHelper.ToInt(_yTransformationService.GetYByValue(balloon.TriggerPrice));
			Draw(balloon, triggerPriceY);
			DrawConnector(balloon, triggerPriceY, NormalAngleRation);
			// The OCO bracket is drawn after this balloon has been placed; it reads the partner
			// balloon's X and Y as they stand at that moment.
			if (balloon.Order.IsOcoOrder)
			{
				DrawOcoConnector(balloon);
			}
		}

		public void Draw(IndicatorOrderBalloon balloon)
		{
			// With no order nothing is drawn.
			if (balloon.Order == null)
			{
				return;
			}
			var triggerPriceY = DecimalHelper.ToInt(_yTransformationService.GetYByValue(balloon.TriggerPrice));
			Draw(balloon, triggerPriceY);
			DrawConnector(balloon, triggerPriceY, NormalAngleRation);
		}

		public void Draw(PriceAlertObject alert)
		{
			var triggerPriceY = DecimalHelper.ToInt(_yTransformationService.GetYByValue(alert.Price));
			Draw(alert, triggerPriceY);
			DrawConnector(alert, triggerPriceY, NormalAngleRation);
		}

		public void Draw(RateBalloon baloon)
		{
			// A rate balloon placed on the Y axis is drawn by the ruler, not on the chart.
			if (baloon.Placement != BalloonPlacement.Chart)
			{
				return;
			}
			// GetTriggerY runs before Draw, so it uses the balloon's Width from before this call
			// updates it.
			int triggerY = GetTriggerY(baloon);
			Draw(baloon, triggerY);
			DrawConnector(baloon, triggerY, NormalAngleRation);
		}

		/// <summary>
		/// The current rate uses the trigger price directly; other rate types snap to the top (or, for
		/// Low, the bottom) of the extremes area under the balloon's connector X, falling back to
		/// the trigger price when no area covers it.
		/// </summary>
		private int GetTriggerY(RateBalloon balloon)
		{
			if (balloon.RateType == RateType.Current)
			{
				return DecimalHelper.ToInt(_yTransformationService.GetYByValue(balloon.TriggerPrice));
			}
			int balloonConnectorX = GetBalloonConnectorX((int)balloon.X, (int)balloon.Width);
			foreach (System.Drawing.Rectangle area in _extremasCalculator.CreateAreas(_yTransformationService))
			{
				// An area's X range includes both ends, and the first covering area in CreateAreas
				// order wins.
				if (area.X <= balloonConnectorX && area.X + area.Width >= balloonConnectorX)
				{
					if (balloon.RateType != RateType.Low)
					{
						return area.Y;
					}
					return area.Y + area.Height;
				}
			}
			return DecimalHelper.ToInt(_yTransformationService.GetYByValue(balloon.TriggerPrice));
		}

		private void DrawAlgorithmBalloon<T>(AlgorithBalloonObject<T> balloon) where T : class, IAlgorithmAdapter
		{
			// Algorithm balloons have no trigger price. Draw therefore gets connectorY 0, which
			// puts an unplaced balloon at Y 5 before clamping, and the connector end is found from
			// the output series instead.
			var outputs = balloon.Adapter.Outputs;
			Draw(balloon, 0);
			var balloonConnectorX = GetBalloonConnectorX((int)balloon.X, (int)balloon.Width);
			var dataIndex = _xTransformationService.GetIndexByScreenX(balloonConnectorX);
			// The search starts DataOffset bars to the right of the connector's bar for Right
			// alignment and to the left otherwise; for example, index 40 gives 42 or 38.
			var closestDataIndex = FindClosestDataIndex(outputs,
				dataIndex + DataOffset*((_templateService.GetSurfaceTemplate().LabelAlignment == LabelAlignment.Right) ? 1 : -1));

			// No bar at or before the start index has a non-NaN output, so no connector is drawn.
			if (closestDataIndex == null)
			{
				return;
			}

			// balloon.Y is converted back to a value so that the output closest to the balloon
			// vertically is chosen.
			var closestDataValue = FindClosestDataValue(_yTransformationService.GetValueByY((decimal)balloon.Y), outputs, closestDataIndex.Value);
			if (closestDataValue == null)
			{
				return;
			}

			var objectConnectorX = _xTransformationService.GetXByIndex(closestDataIndex.Value);
			var objectConnectorY = DecimalHelper.ToInt(_yTransformationService.GetYByValue(closestDataValue.Value));
			DrawConnector(balloon, balloonConnectorX, GetObjectConnectorY((int)balloon.Y), objectConnectorX, objectConnectorY);
		}

		private static decimal? FindClosestDataValue(decimal balloonValue, System.Collections.Generic.IEnumerable<IOutput> outputs, int dataIndex)
		{
			// Scans every output at dataIndex, skips NaN values and keeps the one nearest
			// balloonValue. A tie keeps the earlier output, because only a strictly smaller
			// difference replaces the current best. Example: balloon value 10 with outputs 9.5,
			// NaN and 10.2 gives 10.2. The result is null when all values are NaN or outputs is
			// empty.
			var minDifference = double.MaxValue;
			decimal? result = null;
			foreach (var output in outputs)
			{
				if (double.IsNaN(output.Series[dataIndex]))
				{
					continue;
				}
				var difference = Math.Abs(output.Series[dataIndex] - (double) balloonValue);
				if (difference >= minDifference)
				{
					continue;
				}
				minDifference = difference;
				result = DoubleHelper.ToDecimal(output.Series[dataIndex]);
			}

			return result;
		}

		private static int? FindClosestDataIndex(IOutput[] outputs, int balloonIndex)
		{
			// A negative index starts at 0. The loop then walks left one bar at a time to the
			// first index where any output has a value, and returns null once index 0 fails.
			var candidateIndex = (balloonIndex > 0) ? balloonIndex : 0;
			while (candidateIndex >= 0)
			{
				if (outputs.Any(output => !double.IsNaN(output.Series[candidateIndex])))
				{
					return candidateIndex;
				}
				candidateIndex--;
			}
			return null;
		}

		private void Draw(BalloonObject balloon, int connectorY)
		{
			// _font is replaced here and read later by the connector helpers.
			_font = _gdiService.GetFontInfo(balloon.GetFont());
			var textBrush = _gdiService.CreateBrush(balloon.GetFont());
			var borderPen = _gdiService.CreatePen(balloon.GetBorderColor());
			var balloonText = balloon.GetDisplayText(_tradeTextBuilder);
			var labelColor = balloon.GetLabelColor();
			var textSize = _graphics.MeasureString(balloonText, _font.Font);
			// Width gets one padding added here, and the box is drawn at this size. The Width and
			// Height stored below add two more paddings per axis.
			textSize.Width += OrderBalloonPadding;

			// An unplaced balloon goes above the connector Y with a 7 px gap, or 5 px below it
			// when there is no room above. Example: with text height 14, connectorY 100 gives 100
			// − 21 = 79, and connectorY 10 gives 15. The result is clamped between the Y of the
			// visible maximum minus (height + 15) and the Y of the visible minimum. It is then
			// written to balloon.Y so later draws keep it.
			if (double.IsNaN(balloon.Y))
			{
				decimal placedY = (connectorY < textSize.Height + 7f) ? (connectorY + 5) : (connectorY - ((int)textSize.Height + 7));
				var minMax = _yTransformationService.GetMinMaxValue();
				decimal topLimitY = _yTransformationService.GetYByValue(minMax.Max) - ((int)textSize.Height + 15);
				placedY = Math.Min(_yTransformationService.GetYByValue(minMax.Min), Math.Max(placedY, topLimitY));
				balloon.Y = (double)placedY;
			}

			int balloonX = (int) balloon.X;
			int balloonY = (int) balloon.Y;
			
			var shaddowColor = ColorHelper.SetTransparency(Color.Black, _templateService.GetSurfaceTemplate().LabelShadowTransparency);
			var shaddowBrush = _gdiService.CreateBrush(shaddowColor);
			using (Brush brush = CreateBalloonBrush(balloonX, balloonY, labelColor, textSize))
			{
				int width = (int) textSize.Width;
				int height = (int) textSize.Height;

				// The shadow is painted first, 4 px right and down, so the box painted next covers
				// all of it except its lower-right edge.
				_graphics.DrawRoundRectangle(balloonX + ShaddowOffset, balloonY + ShaddowOffset, width, height, OrderBalloonPadding, true, shaddowBrush);
				_graphics.DrawRoundRectangle(balloonX, balloonY, width, height, OrderBalloonPadding, true, brush, borderPen);
				// GetBalloonConnectorX reads this stored size, which includes padding on both
				// sides.
				balloon.Width = width + OrderBalloonPadding*2;
				balloon.Height = height + OrderBalloonPadding*2;
				// The text rectangle is inset by the padding from the box's top-left corner.
				var rectangle = new System.Drawing.Rectangle(balloonX + OrderBalloonPadding, balloonY + OrderBalloonPadding, width, height);
				_graphics.DrawString(balloonText, _font.Font, textBrush, rectangle);
			}
		}

		private void DrawOcoConnector(ConditionalOrderBalloon balloon)
		{
			if (balloon.OcoOrderBalloon == null)
			{
				return;
			}
			Pen pen = _gdiService.CreatePen(balloon.GetLineColor(), balloon.GetLineWidth());
			int height = balloon.GetBoundingRect(_gdiService, _tradeTextBuilder).Height;
			int ocoHeight = balloon.OcoOrderBalloon.GetBoundingRect(_gdiService, _tradeTextBuilder).Height;
			// Draws a bracket to the left of both balloons, at each balloon's vertical middle
			// taken from its bounding-rect height. First a stub runs 8 px left from this balloon.
			// A line then runs to the same offset beside the partner, and a last stub goes back
			// into the partner.
			_graphics.DrawLine(pen, (int) balloon.X - 2*OrderBalloonPadding, (int) balloon.Y + height/2, (int) balloon.X, (int) balloon.Y + height/2);
			_graphics.DrawLine(pen, (int) balloon.X - 2*OrderBalloonPadding, (int) balloon.Y + height/2, (int) balloon.OcoOrderBalloon.X - 2*OrderBalloonPadding, (int) balloon.OcoOrderBalloon.Y + ocoHeight/2);
			_graphics.DrawLine(pen, (int) balloon.OcoOrderBalloon.X - 2*OrderBalloonPadding, (int) balloon.OcoOrderBalloon.Y + ocoHeight/2, (int) balloon.OcoOrderBalloon.X, (int) balloon.OcoOrderBalloon.Y + ocoHeight/2);
		}

		private static Brush CreateBalloonBrush(int balloonX, int balloonY, Color labelColor, SizeF size)
		{
			// Vertical gradient from labelColor at the top to its light variant at the bottom,
			// sized to the box plus padding on each side.
			return new LinearGradientBrush(new System.Drawing.Rectangle(balloonX, balloonY, (int) size.Width + OrderBalloonPadding*2, (int) size.Height + OrderBalloonPadding*2), labelColor, GdiService.ToLightColor(labelColor), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
		}

		private void DrawKoLevelConnector(decimal level, BalloonObject balloon, int balloonConnectorX, DateTime lastChangeDate)
		{
			// The knockout connector uses NormalAngleRation and the same last-change-date clamp as
			// the trigger connector.
			decimal y = _yTransformationService.GetYByValue(level);
			int objectConnectorX = Math.Max(GetObjectConnectorX(balloonConnectorX, (int)balloon.Y, (int)y, NormalAngleRation), _xTransformationService.GetScreenXByDate(lastChangeDate));
			DrawConnector(balloon, balloonConnectorX, GetObjectConnectorY((int)balloon.Y), objectConnectorX, (int)y);
		}

		private void DrawConnector(BalloonObject balloon, int triggerPriceY, int angleRatio)
		{
			// Shared path for connectors without a date clamp: it starts at the aligned edge and
			// ends at the slanted X on triggerPriceY.
			var balloonConnectorX = GetBalloonConnectorX((int)balloon.X, (int)balloon.Width);
			DrawConnector(balloon, balloonConnectorX, GetObjectConnectorY((int)balloon.Y), GetObjectConnectorX(balloonConnectorX, (int)balloon.Y, triggerPriceY, angleRatio), triggerPriceY);
		}

		private int GetObjectConnectorY(int balloonY)
		{
			// Vertical middle of the first text line; for example, Y 50 with padding 4 and font
			// height 12 gives 60.
			return balloonY + OrderBalloonPadding + _font.Height/2;
		}

		private int GetBalloonConnectorX(int balloonX, int balloonWidth)
		{
			// Right alignment attaches the connector at the left edge (offset 0); other alignments
			// attach it at the right edge (X + Width).
			int offsetX = balloonWidth*((_templateService.GetSurfaceTemplate().LabelAlignment == LabelAlignment.Right) ? 0 : 1);
			return balloonX + offsetX;
		}

		private int GetObjectConnectorX(int balloonX, int balloonY, int triggerPriceY, int angleRatio)
		{
			// Integer division runs before Math.Abs. Example: connector Y 60, trigger 160 and
			// ratio 5 give (60 − 160)/5 = −20, so the offset is 20. With Right alignment the end X
			// is 20 px left of the start, otherwise 20 px right.
			int offsetX = Math.Abs((balloonY + OrderBalloonPadding + _font.Height/2 - triggerPriceY)/angleRatio);
			return balloonX - offsetX*((_templateService.GetSurfaceTemplate().LabelAlignment == LabelAlignment.Right) ? 1 : -1);
		}

		private void DrawConnector(BalloonObject balloon, int connectorStartX, int connectorStartY, int connectorEndX, int connectorEndY)
		{
			Pen pen = _gdiService.CreatePen(balloon.GetLineColor(), balloon.GetLineWidth());
			// The end dot is centred on the end point, reaching ConnectPointRadius to each side.
			Brush brush = _gdiService.CreateBrush(balloon.GetLineColor());
			_graphics.DrawLine(pen, connectorStartX, connectorStartY, connectorEndX, connectorEndY);
			_graphics.FillEllipse(brush, connectorEndX - ConnectPointRadius, connectorEndY - ConnectPointRadius, ConnectPointRadius*2, ConnectPointRadius*2);
		}
	}
}
