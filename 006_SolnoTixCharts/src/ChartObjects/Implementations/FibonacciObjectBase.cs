/*
 * Base for every Fibonacci object. It sizes the minor lines to the number of default Fibonacci
 * level templates.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using System;

	using SolnoTix.Charts.Templates.Implementation.ChartObjects;

	public abstract class FibonacciObjectBase : MultiLineObjectBase
	{
		protected FibonacciObjectBase()
			: this(DateTime.MinValue, -1, DateTime.MinValue, -1)
		{
		}

		protected FibonacciObjectBase(DateTime firstDate, decimal firstValue, DateTime secondDate, decimal secondValue)
			: base(firstDate, firstValue, secondDate, secondValue)
		{
			// Using the template count keeps each per-object override aligned index by index with
			// the template entries.
			this.InitializeMinorLines(FibonacciObjectTemplate.CreateMinorLineTemplates().Length);
		}
	}
}
