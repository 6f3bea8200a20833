namespace GALVENO.UI.Interfaces
{
	/// <summary>
	/// Basic command handling, executes a parameterless operation and determines whether the operation
	/// can execute.
	/// </summary>
	public interface IDelegateCommand : ICommandBase
	{
		/// <summary>
		/// Executes the operation, delegates to wrapped Action operation.
		/// </summary>
		void Execute();
		/// <summary>
		/// Delegates to the wrapped boolean function to determine if the command can execute.
		/// </summary>
		bool CanExecute();
	}

	/// <summary>
	/// Basic command handling, executes an operation with the signature <typeparamref name="T"/> and determines whether
	/// the operation can be executed.
	/// </summary>
	public interface IDelegateCommand<in T> : ICommandBase
	{
		/// <summary>
		/// Executes the operation, delegates to the wrapped Action operation.
		/// </summary>
		void Execute(T parameter);

		/// <summary>
		/// Delegates to the wrapped boolean function to determine if the command can execute.
		/// </summary>
		bool CanExecute(T parameter);
	}
}
