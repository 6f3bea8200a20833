/*
 * Immutable analytics event with an action, label, category and screen. A null or empty action or
 * label throws ArgumentNullException. Category and screen are stored without any check.
 */
using System;
using GALVENO.UI.Interfaces;

namespace SolnoTix.Services.Analytics
{
	public class EventAnalytics : IAnalytics
	{
		public string Action { get; }
		
		public string Label { get; }
		
		public AnalyticsCategory Category { get; }

		public AnalyticsScreen Screen { get; }

		public EventAnalytics(string action, string label, AnalyticsCategory category, AnalyticsScreen screen)
		{
			if (string.IsNullOrEmpty(action))
			{
				throw new ArgumentNullException(nameof(action), $"Empty action was passed to {GetType().Name}");
			}

			if (string.IsNullOrEmpty(label))
			{
				throw new ArgumentNullException(nameof(label), $"Empty label was passed to {GetType().Name}");
			}

			Action = action;
			Label = label;
			Category = category;
			Screen = screen;
		}
	}
}
