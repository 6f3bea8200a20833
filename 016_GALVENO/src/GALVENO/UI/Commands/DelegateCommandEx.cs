/*
 * Commands that wrap an execute delegate and an optional can-execute predicate, in a parameterless
 * and a typed form. The constructors throw ArgumentNullException for a null execute delegate, and
 * a null predicate makes CanExecute return true. Running the delegate is handed to an Execute
 * overload on DelegateCommandBase. The typed form converts the untyped ICommand parameter to T
 * first.
 */
using System;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls.Commands;

namespace GALVENO.UI.Commands
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	public class DelegateCommandEx : DelegateCommandBase, IDelegateCommand
	{
		private readonly Action _executeMethod;
		private readonly Func<bool> _canExecuteMethod;

		public DelegateCommandEx(Action executeMethod, Func<bool> canExecuteMethod = null)
		{
			if (executeMethod == null)
			{
				throw new ArgumentNullException(nameof(executeMethod));
			}

			_executeMethod = executeMethod;
			_canExecuteMethod = canExecuteMethod;
		}

		public void Execute()
		{
			Execute(null);
		}

		public bool CanExecute()
		{
			return CanExecute(null);
		}

		public override void Execute(object parameter)
		{
			Execute(_executeMethod, parameter, _executeMethod);
		}

		/// <summary>
		/// The parameter is ignored because the predicate takes none.
		/// </summary>
		public override bool CanExecute(object parameter)
		{
			return _canExecuteMethod == null || _canExecuteMethod();
		}
	}

	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	public class DelegateCommandEx<T> : DelegateCommandBase, IDelegateCommand<T>
	{
		private readonly Action<T> _executeMethod;
		private readonly Func<T, bool> _canExecuteMethod;

		public DelegateCommandEx(Action<T> executeMethod, Func<T, bool> canExecuteMethod = null)
		{
			if (executeMethod == null)
			{
				throw new ArgumentNullException(nameof(executeMethod));
			}

			_executeMethod = executeMethod;
			_canExecuteMethod = canExecuteMethod;
		}

		public override void Execute(object parameter)
		{
			Execute(Convert(parameter));
		}

		public override bool CanExecute(object parameter)
		{
			return CanExecute(Convert(parameter));
		}

		/// <summary>
		/// Null gives default(T) and anything else is cast: for T = int, null yields 0, a boxed 5
		/// yields 5, and a string throws InvalidCastException.
		/// </summary>
		private static T Convert(object parameter)
		{
			if (parameter != null)
			{
				return (T)parameter;
			}
			return default(T);
		}

		public void Execute(T parameter)
		{
			Execute(_executeMethod, parameter, () => _executeMethod(parameter));
		}

		public bool CanExecute(T parameter)
		{
			return _canExecuteMethod == null || _canExecuteMethod(parameter);
		}
	}
}
