/*
 * Chart object wrapping an indicator adapter, dispatched to the visitor's indicator method.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using SolnoTix.Algo.Core.Interfaces;

	public class IndicatorObject : AlgorithmObject<IIndicatorAdapter>, IIndicatorObject
	{
		public override void Accept(IChartObjectVisitor visitor)
		{
			visitor.VisitIndicatorObject(this);
		}
	}
}
