/*
 * Base for two-point Fibonacci objects. The major line joins the anchors, and subclasses compute
 * each minor level line by index.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using System;
	using System.Collections.Generic;

	using SolnoTix.Charts.Interfaces;
	using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
	using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

	using Line = SolnoTix.Charts.ChartObjects.Visitors.Helpers.Line;

	public abstract class FibonacciLinearObjectBase : FibonacciObjectAlertHolderBase
	{
		protected FibonacciLinearObjectBase()
			: this(DateTime.MinValue, -1, DateTime.MinValue, -1)
		{
		}

		protected FibonacciLinearObjectBase(DateTime firstDate, decimal firstValue, DateTime secondDate, decimal secondValue)
			: base(firstDate, firstValue, secondDate, secondValue)
		{
		}

		public virtual Line GetMajorLine(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
		{
			return new Line(
				this.FirstPoint.ToPoint(xTransformationService, yTransformationService),
				this.SecondPoint.ToPoint(xTransformationService, yTransformationService));
		}

		/// <summary>
		/// A lazy iterator, so the transforms are read only when the result is enumerated. It
		/// yields only visible levels, in index order.
		/// </summary>
		public IEnumerable<Line> GetMinorLines(IXTransformationService xTransformationService, IYTransformationService yTransformationService, IFibonacciObjectTemplate template)
		{
			for (var i = 0; i < this.MinorLines.Length; i++)
			{
				Line line;
				// The object's visibility overrides the template's. The template must have at
				// least as many minor lines as the object, because indices are shared.
				if (this.MinorLines[i].Visibility ?? template.MinorLines[i].Visibility)
				{
					line = this.GetMinorLine(i, xTransformationService, yTransformationService, template);
					yield return line;
				}
			}
		}

		public abstract Line GetMinorLine(int number, IXTransformationService xTransformationService, IYTransformationService yTransformationService, IFibonacciObjectTemplate template);
	}
}
