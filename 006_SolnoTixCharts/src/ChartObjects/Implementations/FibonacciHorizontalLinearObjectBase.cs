/*
 * Base for Fibonacci objects drawn as horizontal levels. It adds nullable extending modes for the
 * lines, price labels and percent labels.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using System;

	using SolnoTix.Charts.ChartObjects.Implementations.Enums;

	public abstract class FibonacciHorizontalLinearObjectBase : FibonacciLinearObjectBase
	{
		/// <summary>
		/// Null means the template's setting applies. Any value set counts as a custom property.
		/// </summary>
		public LineExtendings? PercentsExtending { get; set; }

		public LineExtendings? PricesExtending { get; set; }

		public LineExtendings? LinesExtending { get; set; }

		protected FibonacciHorizontalLinearObjectBase()
			: this(DateTime.MinValue, -1, DateTime.MinValue, -1)
		{
		}

		protected FibonacciHorizontalLinearObjectBase(DateTime firstDate, decimal firstValue, DateTime secondDate, decimal secondValue)
			: base(firstDate, firstValue, secondDate, secondValue)
		{
		}

		public override bool HasCustomProperties => base.HasCustomProperties || this.LinesExtending.HasValue || this.PricesExtending.HasValue || this.PercentsExtending.HasValue;
	}
}
