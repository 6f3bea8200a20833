/*
 * Turns a range of bars from the bar service into drawable shapes for one chart type, placing each
 * bar by index on x and by price on y through the two transformation services. Every type except
 * Heikin-Ashi goes through the generic CreateBars loop. That loop hands each factory the previous
 * bar of the same type, so line styles can join consecutive closes, and a factory can return null
 * to skip a bar. Heikin-Ashi walks the selected bars in reverse instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Algo.Interfaces;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Drawing.Bars;
using SolnoTix.Charts.Services.Data;
using JapaneseCandle = SolnoTix.Charts.Layers.Drawing.Bars.JapaneseCandle;
using Tick = SolnoTix.Charts.Layers.Drawing.Bars.Tick;

namespace SolnoTix.Charts.Layers.Drawing
{
	public class BarBuilder : IBarBuilder
	{
		private readonly IXTransformationService _xTransformationService;
		private readonly IYTransformationService _yTransformationService;

		/// <summary>
		/// The arguments are the running bar index, the previous bar of the same type (null for the
		/// first one), the bar itself and the item width in whole pixels; a null result yields no
		/// shape for that bar.
		/// </summary>
		private delegate BarShape BarSource<in T>(int barIndex, T previousBar, T bar, int itemWidth);


		public BarBuilder(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
		{
			_xTransformationService = xTransformationService;
			_yTransformationService = yTransformationService;
		}


		public IEnumerable<BarShape> CreateShapes(ChartType type, IBarService barService)
		{
			// Uses the transformation service's current start index and visible count, so the
			// shapes cover what is on screen.
			return CreateShapes(type, barService, _xTransformationService.GetStartItemIndex(), _xTransformationService.GetVisibleItemCount());
		}


		public IEnumerable<BarShape> CreateShapes(ChartType type, IBarService barService, int startIndex, int itemCount)
		{
			switch (type)
			{
				case ChartType.HeikinAshiCandlesticks:
					return CreateHeikinAshiCandlesticks(barService, startIndex, itemCount);

				case ChartType.JapaneseCandlesticksFilled:
				case ChartType.JapaneseCandlesticksHollow:
					return CreateBars<IPriceBar>(barService, startIndex, itemCount, CreateJapaneseCandle);

				case ChartType.BarsOHLC:
					return CreateBars<IPriceBar>(barService, startIndex, itemCount, CreateBarOHLC);

				case ChartType.Bars:
					return CreateBars<IPriceBar>(barService, startIndex, itemCount, CreateBar);

				case ChartType.Lines:
					return CreateBars<IPriceBar>(barService, startIndex, itemCount, CreateTick);

				case ChartType.LineDot:
					return CreateBars<IPriceBar>(barService, startIndex, itemCount, CreateLineDot);

				case ChartType.Renko:
					return CreateBars<RenkoDataBar>(barService, startIndex, itemCount, CreateRenko);

				case ChartType.PointFigures:
					return CreateBars<PointFigureDataBar>(barService, startIndex, itemCount, CreatePointFigure);

				default:
					// CreateShapes itself is not an iterator, so an unlisted type throws here at
					// once, before anything is enumerated.
					throw new ArgumentOutOfRangeException(nameof(type));
			}
		}


		private IEnumerable<BarShape> CreateBars<T>(IBarService barService,
												   int startIndex,
												   int itemCount,
												   BarSource<T> source) where T : class
		{
			// CreateBars is an iterator, so this index, the width and the selection are read only
			// when the result is first enumerated, not when CreateShapes returns.
			var barIndex = barService.NormalizeIndex(startIndex);
			var previousBar = default(T);
			// Read once per pass and truncated, so a width of 7.8 becomes 7.
			var itemWidth = (int)_xTransformationService.GetEffectiveItemWidth();

			// OfType drops bars that are not T, so asking for Renko or point-and-figure shapes
			// over plain price bars yields nothing; barIndex only advances for bars that pass.
			foreach (var bar in barService.SelectBars(startIndex, itemCount).OfType<T>())
			{
				var shape = source(barIndex, previousBar, bar, itemWidth);
				if (shape != null)
				{
					yield return shape;
				}

				// The previous bar advances even when the factory returned null, so the second
				// bar's segment starts from the first bar's close.
				previousBar = bar;
				barIndex++;
			}
		}


		private BarShape CreateJapaneseCandle(int barIndex, IPriceBar previousBar, IPriceBar bar, int itemWidth)
		{
			return new JapaneseCandle(_xTransformationService.GetXByIndex(barIndex),
									(float)_yTransformationService.GetYByValue(bar.High),
									(float)_yTransformationService.GetYByValue(bar.Low),
									(float)_yTransformationService.GetYByValue(bar.Open),
									(float)_yTransformationService.GetYByValue(bar.Close),
									itemWidth, bar);
		}


		private BarShape CreatePointFigure(int barIndex, PointFigureDataBar previousBar, PointFigureDataBar bar, int itemWidth)
		{
			// Each box value becomes one y coordinate, in box order.
			return new PointFigureBar(bar, _xTransformationService.GetXByIndex(barIndex), itemWidth, bar.Boxes.Select(e => (float)_yTransformationService.GetYByValue(e.Value)).ToArray());
		}


		private BarShape CreateRenko(int barIndex, RenkoDataBar previousBar, RenkoDataBar bar, int itemWidth)
		{
			return new RenkoBar(_xTransformationService.GetXByIndex(barIndex),
							   (float)_yTransformationService.GetYByValue(bar.Min),
							   (float)_yTransformationService.GetYByValue(bar.Max), itemWidth, bar);
		}


		private LineDot CreateLineDot(int barIndex, IPriceBar previousBar, IPriceBar bar, int itemWidth)
		{
			// Joins the previous close at index minus one to this close, so the first bar of a
			// range produces no shape.
			return previousBar == null ? null :
								new LineDot(_xTransformationService.GetXByIndex(barIndex - 1),
										   (float)_yTransformationService.GetYByValue(previousBar.Close),
										   _xTransformationService.GetXByIndex(barIndex),
										   (float)_yTransformationService.GetYByValue(bar.Close), bar, previousBar);
		}


		private Tick CreateTick(int barIndex, IPriceBar previousBar, IPriceBar bar, int itemWidth)
		{
			return previousBar == null ? null :
								new Tick(_xTransformationService.GetXByIndex(barIndex - 1),
											(float)_yTransformationService.GetYByValue(previousBar.Close),
											_xTransformationService.GetXByIndex(barIndex),
										   (float)_yTransformationService.GetYByValue(bar.Close), bar, previousBar);
		}


		private BarShape CreateBar(int barIndex, IPriceBar previousBar, IPriceBar bar, int itemWidth)
		{
			return new Bar(_xTransformationService.GetXByIndex(barIndex),
						  (float)_yTransformationService.GetYByValue(bar.High),
						  (float)_yTransformationService.GetYByValue(bar.Low), bar);
		}


		private BarShape CreateBarOHLC(int barIndex, IPriceBar previousBar, IPriceBar bar, int itemWidth)
		{
			return new BarOHLC(_xTransformationService.GetXByIndex(barIndex),
							 (float)_yTransformationService.GetYByValue(bar.High),
							 (float)_yTransformationService.GetYByValue(bar.Low),
							 (float)_yTransformationService.GetYByValue(bar.Open),
							 (float)_yTransformationService.GetYByValue(bar.Close),
							 itemWidth, bar);
		}


		private IEnumerable<BarShape> CreateHeikinAshiCandlesticks(IBarService barService, int startIndex, int itemCount)
		{
			// Counts down from the last bar of the range because the bars are walked in reverse.
			// For start 10 and count 5 the raw index is 14, and it drops by one per bar. Reverse
			// buffers the whole selection, and Cast throws if a bar is not a price bar.
			var barIndex = barService.NormalizeIndex(startIndex + itemCount - 1);

			foreach (var bar in barService.SelectBars(startIndex, itemCount).Cast<IPriceBar>().Reverse())
			{
				yield return new HeikinAshiCandle(_xTransformationService.GetXByIndex(barIndex),
									(float)_yTransformationService.GetYByValue(bar.HaHigh),
									(float)_yTransformationService.GetYByValue(bar.HaLow),
									(float)_yTransformationService.GetYByValue(bar.HaOpen),
									(float)_yTransformationService.GetYByValue(bar.HaClose),
									(int)_xTransformationService.GetEffectiveItemWidth(), bar);
				barIndex--;
			}
		}
	}
}
