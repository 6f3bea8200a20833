/*
 * A property dialog model that wraps one model object of type T.
 */
namespace GALVENO.UI.Interfaces
{
	public interface IModelPropertyAdapter<T> : IPropertyAdapterViewModel
	{
		T Model { get; set; }
	}
}
