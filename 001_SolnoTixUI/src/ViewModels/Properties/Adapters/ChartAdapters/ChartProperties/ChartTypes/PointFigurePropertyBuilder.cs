/*
 * Adapts a point-and-figure bar template's box size, price series and reversal amount to the
 * double? and Enum values that property items use. Each getter widens or boxes a template field,
 * and each setter converts the value back.
 */
using IxneDor.Algo;
using SolnoTix.Algo;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation.Bars;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using System;
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartTypes
{
	public class PointFigurePropertyBuilder : ChartTypeSubGroupPropertyBuilder
	{
		internal const string BoxSizeKey = "Text_BoxSize";

		internal const string PriceKey = "Text_Price";

		internal const string ReversalAmountKey = "Text_ReversalAmount";

		/// <summary>
		/// Minimum values for box size and reversal amount: 1 and 2.
		/// </summary>
		internal const int BoxMinValue = 1;

		internal const int ReversalAmountMinValue = 2;

		private readonly PointFigureBarTemplate _template;

		public PointFigurePropertyBuilder(ILocalizationRegistry localizationRegistry, PointFigureBarTemplate template, string subGroupKey) : base(localizationRegistry, template, subGroupKey)
		{
			this._template = template;
		}

		private double? GetBoxSize()
		{
			return (double)this._template.BoxSize;
		}

		private void SetBoxSize(double? value)
		{
			// A null value leaves the box size unchanged. Otherwise 2.9 is stored as 2.
			if (value.HasValue)
			{
				this._template.BoxSize = (int)value.Value;
			}
		}

		private Enum GetPrice()
		{
			return this._template.Price;
		}

		private void SetPrice(Enum value)
		{
			// The cast throws InvalidCastException unless the value is a DataSeriesType.
			this._template.Price = (DataSeriesType)value;
		}

		private double? GetReversalAmount()
		{
			return (double)this._template.ReversalAmount;
		}

		private void SetReversalAmount(double? value)
		{
			// Same rule as the box size: null is ignored, and other values are truncated to int.
			if (value.HasValue)
			{
				this._template.ReversalAmount = (int)value.Value;
			}
		}
	}
}
