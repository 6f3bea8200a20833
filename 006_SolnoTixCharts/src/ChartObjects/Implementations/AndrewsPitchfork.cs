/*
 * Andrews pitchfork chart object. It adds a third anchor point with its own draggable part to the
 * multi-line base, creates one minor line per default minor-line template, and dispatches visitors
 * to VisitAndrewsPitchfork.
 */
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using System.Xml.Serialization;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
	public class AndrewsPitchfork : MultiLineObjectBase
	{
		[XmlIgnore]
		public IChartObjectPart ThirdPointPart { get; private set; }

		public ChartPoint ThirdPoint { get; set; }
		public bool? LabelVisiblity { get; set; }

		public AndrewsPitchfork()
		{
			ThirdPointPart = new ChartObjectPart(this);

			ThirdPoint = new ChartPoint();

			InitializeMinorLines(AndrewsPitchforkTemplate.CreateMinorLineTemplates().Length);
		}

		public override void Accept(IChartObjectVisitor visitor)
		{
			visitor.VisitAndrewsPitchfork(this);
		}
	}
}
