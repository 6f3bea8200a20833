/*
 * Identifies an open view by id and gives its display title.
 */
namespace GALVENO.UI.Interfaces
{
	public interface IViewInfo
	{
		string Title { get; }
		string Id { get; }
	}
}
