/*
 * Awaitable commands in parameterless and typed forms, sharing an InProcess flag and
 * property-change notification through IAsyncCommandBase.
 */
using System.Threading.Tasks;

namespace GALVENO.UI.Commands
{
	public interface IAsyncCommand : IAsyncCommandBase
	{
		bool CanExecute();
		Task ExecuteAsync();
		void Execute();
	}

	public interface IAsyncCommandBase : Interfaces.ICommandBase, System.ComponentModel.INotifyPropertyChanged
	{
		bool InProcess { get; }
	}

	public interface IAsyncCommand<in T> : IAsyncCommandBase
	{
		Task ExecuteAsync(T parameter);
		bool CanExecute(T parameter);
	}
}
