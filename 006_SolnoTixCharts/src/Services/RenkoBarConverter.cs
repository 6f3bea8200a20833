/*
 * Builds renko bricks from bar closing prices converted to market points, with the brick size from
 * the model's template. Bars are read from the last element toward the first, and every new brick
 * is inserted at the front, so result[0] is always the latest brick. After the first move of at
 * least one brick from the starting close, each bar adds bricks only when its close is at least
 * one brick above the latest brick's top or below its bottom.
 */
using IxneDor.Algo;
using SolnoTix.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Collections;
using IxneDor.Helpers;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.Charts.Services
{
	public class RenkoBarConverter : IBarConverter
	{
		private int _boxSize;
		private readonly IModelTracker _modelTracker;
		private IMarket _market;

		public RenkoBarConverter(IModelTracker modelTracker)
		{
			_modelTracker = modelTracker;
		}
		public IDataBar[] Convert(IDataBar[] bars)
		{
			if (bars.IsEmpty())
				return bars;
			_market = _modelTracker.Model.Market;
			_boxSize = _modelTracker.Model.Template.ChartTypes.Renko.BoxSize;
			List<IDataBar> result = new List<IDataBar>();
			decimal price = GetPrice(bars.Last());
			int i;
			for (i = bars.Length - 2; i >= 0; i--) // first time search only for a move of at least one box up or down
			{
				IDataBar bar = bars[i];
				decimal d = GetPrice(bar) - price; // diff
				if (Math.Abs(d) >= _boxSize)
				{
					CreateBoxes(result, d, price, bar.Date);
					break;
				}
			}
			if (result.Count == 0)
				return result.ToArray();
			RenkoDataBar prevRenko = (RenkoDataBar)result[0];
			decimal prevMax = _market.ToPoints(prevRenko.Max);
			decimal prevMin = _market.ToPoints(prevRenko.Min);
			for (; i >= 0; i--) // all the rest bars
			{
				IDataBar bar = bars[i];
				decimal close = GetPrice(bar);
				decimal d = close - prevMax; // diff top
				// Example with brick 10 and latest brick 100 to 110: a close of 135 adds 110 to
				// 120 and 120 to 130, a close of 85 adds 100 to 90, and a close of 95 adds
				// nothing.
				if (d >= _boxSize)
				{
					CreateBoxes(result, d, prevMax, bar.Date);
					prevRenko = (RenkoDataBar)result[0];
					prevMax = _market.ToPoints(prevRenko.Max);
					prevMin = _market.ToPoints(prevRenko.Min);
				}
				else
				{
					d = close - prevMin; // diff bottom
					if (d <= -_boxSize)
					{
						CreateBoxes(result, d, prevMin, bar.Date);
						prevRenko = (RenkoDataBar)result[0];
						prevMax = _market.ToPoints(prevRenko.Max);
						prevMin = _market.ToPoints(prevRenko.Min);
					}
				}
			}
			return result.ToArray();
		}

		private decimal GetPrice(IDataBar bar)
		{
			return _market.ToPoints((decimal)bar.GetValue(DataSeriesType.Close));
		}
		private void CreateBoxes(List<IDataBar> result, decimal diff, decimal price, DateTime date)
		{
			// The count truncates, so any remainder under one brick is dropped.
			int boxCount = (int)(Math.Abs(diff) / _boxSize);
			bool boxIsUp = diff > 0;
			for (int i = 0; i < boxCount; i++)
			{
				RenkoDataBar box = new RenkoDataBar
				{
					IsUp = boxIsUp,
					Date = date
				};
				if (boxIsUp)
				{
					box.Min = _market.ToPrice(price);
					price += _boxSize;
					box.Max = _market.ToPrice(price);
				}
				else
				{
					box.Max = _market.ToPrice(price);
					price -= _boxSize;
					box.Min = _market.ToPrice(price);
				}
				result.Insert(0, box);
			}
		}
	}
}
