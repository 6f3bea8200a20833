/*
 * Adapts the untyped converter interface to one analytics type, so subclasses only implement
 * ConvertTyped for that type.
 */
using GALVENO.UI.Interfaces;
using System;
using System.Collections.Specialized;

namespace GoogleAnalytics.Services.Converters
{
	/// <summary>
	/// Converter from <see cref="IAnalytics"/> to the <see cref="NameValueCollection"/>.
	/// </summary>
	public abstract class GoogleAnalyticsConverter<T> : IGoogleAnalyticsConverter
		where T : class, IAnalytics
	{
		protected abstract NameValueCollection ConvertTyped(T analytics);

		public NameValueCollection Convert(IAnalytics analytics)
		{
			// A null argument and an argument of another type both give null here, so either case
			// throws ArgumentException.
			var typedAnalytics = analytics as T;
			if (typedAnalytics == null)
			{
				throw new ArgumentException("Wrong type of analytics", nameof(analytics));
			}

			return ConvertTyped(typedAnalytics);
		}
	}
}
