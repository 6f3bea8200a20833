/*
 * A model adapter that reports whether its current state is valid.
 */
using IxneDor.Interfaces;

namespace GALVENO.UI.Interfaces
{
	public interface IValidationContext :IModelAdapter
	{
		bool IsValid { get; }
	}
}
