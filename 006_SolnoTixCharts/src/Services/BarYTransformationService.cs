/*
 * Adjusts the chart's vertical value range for one-to-one scaling. When the model asks for it, has
 * a market and does not auto-size the Y axis, the range is recentered on the midpoint of the base
 * range, and its span is set from the bar spacing, the chart height and the market's pip size;
 * otherwise the base range is returned unchanged.
 */
using System;
using SolnoTix.Charts.Interfaces;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.Charts.Services
{
	public class BarYTransformationService : YTransformationService
	{
		public BarYTransformationService(ISizeService chartSizeService, IDisplaySettingsService displaySettingsService, IXTransformationService xTransformationService, IValueRangeService dataService, IEventAggregator eventAggregator, IFrameService frameService, IModelTracker modelTracker, IFrameHolder frameHolder)
			: base(chartSizeService, displaySettingsService, xTransformationService, dataService, eventAggregator, frameService, frameHolder, modelTracker)
		{
		}

		protected override MinMax GetMinMax()
		{
			MinMax minMax = base.GetMinMax();
			if (ModelTracker.Model == null || !ModelTracker.Model.IsScaleOneToOne || ModelTracker.Model.Market == null || 
				ModelTracker.Model.IsAutoSizeYAxis)return minMax;
			// Pixel distance between two neighbouring bar indexes; if it is zero, the division
			// below throws DivideByZeroException.
			int koef = Math.Abs(XTransformationService.GetXByIndex(0) - XTransformationService.GetXByIndex(1));
			int height = ChartSizeService.GetHeight();
			decimal barSize = height * 0.8m;
			decimal center = (minMax.Max + minMax.Min) / 2;
			// Half of 80% of the height, measured in bar spacings, times the value ToPipSize
			// returns for the market's decimal places: a height of 500 and a spacing of 10 give
			// 400 / 2 / 10 = 20 of those units on each side of the center.
			decimal diff = barSize / 2 / koef* SolnoTix.PipsHelper.ToPipSize(ModelTracker.Model.Market.PriceDecimalPlaces);
			return new MinMax(center - diff, center + diff);
		}
	}
}
