/*
 * ICommand plus Prism active awareness, a can-execute refresh and aspect chaining.
 */
using System.Windows.Input;
using GALVENO.UI.Commands;
using Prism;

namespace GALVENO.UI.Interfaces
{
	public interface ICommandBase : ICommand, IActiveAware
	{
		void RaiseCanExecuteChanged();
		void With(ICommandAspect aspect);
	}
}
