using System;
using SolnoTix.Services.Enums;

namespace GALVENO.UI.Commands
{
	/// <summary>
	/// Names the KPI metric a command property is counted under.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
	public sealed class KpiAttribute : Attribute
	{
		/// <summary>
		/// Counts the command under <paramref name="metric"/>.
		/// </summary>
		public KpiAttribute(KpiMetric metric)
		{
			this.Metric = metric;
		}

		/// <summary>
		/// Gets the metric.
		/// </summary>
		public KpiMetric Metric { get; }
	}
}
