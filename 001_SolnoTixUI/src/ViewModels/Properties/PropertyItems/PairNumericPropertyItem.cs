/*
 * Edits two numbers under one item; each number has its own getter, setter and name, but both
 * share one range, step and number format. Set pulls both values in through the getters, and
 * Update pushes them out through the setters. Call Set before Update, or Update writes the initial
 * zeros.
 */
using System;
using System.Globalization;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using GALVENO.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
	public class PairNumericPropertyItem : ItemBase
	{
		private readonly Func<double> _getter1;
		private readonly Action<double> _setter1;

		private readonly Func<double> _getter2;
		private readonly Action<double> _setter2;

		private const int NumberDecimalDigits = 0;
		private const int DefaultMinValue = 0;
		private const int DefaultMaxValue = 100;
		private const int DefaultIncrement = 1;

		public double MinValue { get; set; }
		public double NullValue { get; set; }
		public double MaxValue { get; set; }
		public double Increment { get; set; }
		public NumberFormatInfo FormatInfo { get; set; }

		private double _value1;
		private double _value2;

		public double Value1
		{
			get { return _value1; }
			set
			{
				// Clamping happens on every assignment, including from Set. For example, a getter
				// returning 150 with the default range of 0 to 100 stores 100, and Update later
				// writes 100 back. Changing MinValue or MaxValue afterwards does not clamp stored
				// values again.
				if (value < MinValue) value = MinValue;
				if (value > MaxValue) value = MaxValue;
				Set(ref _value1, value, nameof(Value1));
			}
		}

		public double Value2
		{
			get { return _value2; }
			set
			{
				if (value < MinValue) value = MinValue;
				if (value > MaxValue) value = MaxValue;
				Set(ref _value2, value, nameof(Value2));
			}
		}

		public PairNumericPropertyItem(ILocalizationRegistry localizationRegistry, Func<double> getter1, Action<double> setter1, string name1, Func<double> getter2, Action<double> setter2, string name2)
		: base(localizationRegistry, name1)
		{
			_getter1 = getter1;
			_setter1 = setter1;

			_getter2 = getter2;
			_setter2 = setter2;

			// The defaults are a range of 0 to 100, a step of 1 and zero decimal digits, with
			// NullValue set to the minimum. name1 serves as both the base item name and Name1.
			NullValue = DefaultMinValue;
			FormatInfo = DataFormatter.GetNumberFormat(NumberDecimalDigits);
			MaxValue = DefaultMaxValue;
			MinValue = DefaultMinValue;
			Increment = DefaultIncrement;
			Name1 = name1;
			Name2 = name2;       
		}

		public override void Update()
		{
			_setter1(Value1);
			_setter2(Value2);
		}

		public override void Set()
		{
			Value1 = _getter1();
			Value2 = _getter2();
		}

		private string _name1;

		public string Name1
		{
			get { return _name1; }
			set { Set(ref _name1, value, nameof(Name1)); }
		}

		private string _name2;

		public string Name2
		{
			get { return _name2; }
			set { Set(ref _name2, value, nameof(Name2)); }
		}
	}
}
