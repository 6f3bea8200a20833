/*
 * Adds an AlertInfo to Fibonacci objects, limited to level-crossing conditions. Each concrete type
 * also points to its own alert template.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using System;

	using SolnoTix.Charts.Alerts;
	using SolnoTix.Charts.ChartObjects.Implementations.Enums;
	using SolnoTix.Charts.Templates.ChartObjects;
	using SolnoTix.Charts.Templates.Interfaces;

	public abstract class FibonacciObjectAlertHolderBase : FibonacciObjectBase, IAlertHolder	
	{
		public AlertInfo Alert { get; set; }

		protected FibonacciObjectAlertHolderBase()
			: this(DateTime.MinValue, -1, DateTime.MinValue, -1)
		{
		}

		protected FibonacciObjectAlertHolderBase(DateTime firstDate, decimal firstValue, DateTime secondDate, decimal secondValue)
			: base(firstDate, firstValue, secondDate, secondValue)
		{
			// Only these three conditions are offered: crossing, crossing under and crossing over
			// a level.
			this.Alert = new AlertInfo(new[] { AlertCondition.CrossesLevel, AlertCondition.CrossesUnderLevel, AlertCondition.CrossesOverLevel });
		}

		public abstract IAlertHolderTemplate GetAlertTemplate(IChartTemplate chartTemplate);
	}
}
