/*
 * Supplies the value range for an indicator pane by scanning the output series of the algorithm
 * object bound to the current frame over the requested bar window. The frame is looked up on every
 * computation, and NaN values are skipped. When there are no outputs or no numeric values the
 * range falls back to 0 to 1.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using IxneDor.Helpers;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using Prism.Events;
using System;
using System.Linq;

namespace SolnoTix.Charts.Services
{
	public class IndicatorValueRangeService : ValueRangeServiceBase
	{
		internal static readonly MinMax DefaultMinMax = new MinMax(0, 1);
		internal static readonly IOutput[] EmptyOutput = new IOutput[0];
		private readonly FrameSource _getFrame;
		private readonly IChartObjectService _chartObjectService;

		public IndicatorValueRangeService(IFrameHolder frameHolder, IChartObjectService chartObjectService, IEventAggregator eventAggregator)
			: this(new FrameSource(() => frameHolder.Frame), chartObjectService, eventAggregator)
		{
		}
		internal IndicatorValueRangeService(FrameSource frameSource, IChartObjectService chartObjectService, IEventAggregator eventAggregator)
			: base(eventAggregator)
		{
			_getFrame = frameSource;
			_chartObjectService = chartObjectService;
		}

		protected override MinMax ComputeMinMax(int startIndex, int itemCount)
		{
			IOutput[] outputs = GetOutputs();
			if (outputs.Length == 0)
				return DefaultMinMax;
			// No indicators
			int count = NormalizeCount(outputs[0].Series, startIndex, itemCount), index = NormalizeIndex(outputs[0].Series, startIndex);
			double? min = null, max = null;
			// Index and count were clamped against the first output's series and are used
			// unchanged for every output.
			foreach (IOutput output in outputs)
			{
				IDataSeries series = output.Series;
				for (int i = 0; i < count; i++)
				{
					if (!double.IsNaN(series[i + index]))
					{
						min = min.HasValue ? Math.Min(series[i + index], min.Value) : series[i + index];
						max = max.HasValue ? Math.Max(series[i + index], max.Value) : series[i + index];
					}
				}
			}
			return min.HasValue && max.HasValue ? new MinMax(min.Value.ToDecimal(), max.Value.ToDecimal()) : DefaultMinMax;
		}
		private static int NormalizeIndex(IDataSeries series, int index)
		{
			if (index < 0) return 0;
			if (index >= series.Count) return Math.Max(0, series.Count - 1);
			return index;
		}
		/// <summary>
		/// Shifts the count by however far the index was clamped, then trims it to the series end.
		/// Example: Count 10, index -3, count 5 gives 2; index 8, count 5 also gives 2.
		/// </summary>
		private static int NormalizeCount(IDataSeries series, int index, int count)
		{
			if (count < 0) return 0;
			int startIndex = NormalizeIndex(series, index);
			count -= (startIndex - index);
			if (startIndex + count <= series.Count) return count;
			return series.Count - startIndex;
		}
		private IOutput[] GetOutputs()
		{
			Guid frameId = _getFrame().Id;
			// A missing algorithm object yields the shared empty array rather than null.
			return _chartObjectService.Find<AlgorithmObjectBase>(p => p.FrameId == frameId)?.Outputs.ToArray() ?? EmptyOutput;
		}
	}
}
