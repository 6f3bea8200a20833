namespace GALVENO.UI.Interfaces
{
	/// <summary>
	/// An analytics event to report; each kind of event is a class of its own, which the analytics
	/// providers convert by type.
	/// </summary>
	public interface IAnalytics
	{
	}
}
