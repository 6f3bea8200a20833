using GALVENO.UI.Interfaces;
using System.Collections.Specialized;

namespace GoogleAnalytics.Services.Converters
{
	/// <summary>
	/// Converter from <see cref="IAnalytics"/> to the <see cref="NameValueCollection"/>.
	/// </summary>
    public interface IGoogleAnalyticsConverter 
    {
		/// <summary>
		/// Implementations may throw for analytics of a type they don't handle.
		/// </summary>
		NameValueCollection Convert(IAnalytics analytics);
	}
}
