/*
 * Converts time bars into point and figure columns of boxes, with box size and reversal taken from
 * the model's template and prices measured in market points. Bars are read from the last element
 * toward the first: a first scan finds a move of at least the reversal distance to set the first
 * column's direction. Then each later bar either extends the column, closes it and starts an
 * opposite one, or is ignored. Columns are returned in reverse creation order.
 */
using IxneDor.Algo;
using SolnoTix.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Collections;
using IxneDor.Helpers;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Data;
using SolnoTix.Charts.Templates.Interfaces.Bars;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.Charts.Services
{
	public class PointFigureBarConverter : IBarConverter
	{
		private int _boxSize, _reversalAmount;
		private DataSeriesType _priceType;
		private readonly IModelTracker _modelTracker;
		private IMarket _market;

		/// <summary>
		/// These fields carry per-call state and are reset at the start of each Convert.
		/// </summary>
		private List<PointFigureDataBar.Box> _currentBar = null;
		private bool _currentBarIsUp;
		private decimal? _secondStep = null;

		public PointFigureBarConverter(IModelTracker modelTracker)
		{
			_modelTracker = modelTracker;
		}
		public IDataBar[] Convert(IDataBar[] bars)
		{
			if (bars.IsEmpty())
				return bars;
			_market = _modelTracker.Model.Market;
			IPointFigureBarTemplate template = _modelTracker.Model.Template.ChartTypes.PointFigure;
			_boxSize = template.BoxSize;
			// The reversal distance is in points: a reversal of 3 boxes at box size 10 means 30.
			_reversalAmount = template.ReversalAmount * _boxSize;
			_priceType = template.Price;
			_currentBar = null;
			_secondStep = null;
			List<IDataBar> result = new List<IDataBar>();
			decimal price = GetPrice(bars.Last());
			int i;
			for (i = bars.Length - 2; i >= 0; i--) // first time search only next reversal amount difference
			{
				IDataBar bar = bars[i];
				decimal d = GetPrice(bar) - price;
				bool greater = d > 0;
				decimal abs = Math.Abs(d);
				if (abs >= _reversalAmount)
				{
					_currentBarIsUp = greater;
					_currentBar = new List<PointFigureDataBar.Box>();
					_secondStep = null;
					CreateBoxes(abs, price, bar.Date);
					break;
				}
			}
			if (_currentBar == null)
				return new IDataBar[0];
			PointFigureDataBar.Box box = _currentBar.Last();
			decimal currentPrice = _market.ToPoints(box.Value);
			for (; i >= 0; i--) // all the rest bars
			{
				IDataBar bar = bars[i];
				decimal d = GetPrice(bar) - currentPrice;
				bool greater = d > 0;
				decimal abs = Math.Abs(d);
				// Example with box 10, reversal 30 and an up column ending at 200: a price of 165
				// closes it, starts a down column and adds boxes 190, 180 and 170; a price of 180
				// changes nothing.
				if (abs >= _reversalAmount) // Change direction
				{
					if (greater != _currentBarIsUp)
					{
						AddBar(result);
						_secondStep = null;
						_currentBarIsUp = greater;
						_currentBar = new List<PointFigureDataBar.Box>();
					}
				}
				if (abs >= _boxSize)
				{
					if (greater == _currentBarIsUp)
					{
						CreateBoxes(abs, currentPrice, bar.Date);
						box = _currentBar.Last();
						currentPrice = _market.ToPoints(box.Value);
					}
				}
			}
			AddBar(result);
			_currentBar = null;
			result.Reverse();
			return result.ToArray();
		}

		private void AddBar(List<IDataBar> result)
		{
			result.Add(new PointFigureDataBar(_currentBar, _currentBarIsUp, _secondStep.Value));
		}
		private decimal GetPrice(IDataBar bar)
		{
			return _market.ToPoints((decimal)bar.GetValue(_priceType));
		}

		private void CreateBoxes(decimal diff, decimal price, DateTime date)
		{
			int boxCount = (int)(Math.Abs(diff) / _boxSize);
			if (_secondStep == null)
				_secondStep = _market.ToPrice(_currentBarIsUp ? (price + _boxSize + _boxSize) : (price - _boxSize - _boxSize));
			for (int i = 0; i < boxCount; i++)
			{
				if (_currentBarIsUp)
					price += _boxSize;
				else
					price -= _boxSize;
				PointFigureDataBar.Box box = new PointFigureDataBar.Box
				{
					Date = date,
					Value = _market.ToPrice(price)
				};
				_currentBar.Add(box);
			}
		}
	}
}
