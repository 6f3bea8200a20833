/*
 * The least a view offers: a settable data context.
 */
namespace GALVENO.UI.Interfaces
{
	public interface IView
	{
		object DataContext { get; set; }
	}
}
