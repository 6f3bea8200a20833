using System;
using GALVENO.Services.Logging;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;

namespace SolnoTix.Controls.Commands
{
	/// <summary>
	/// Base of the synchronous commands: CanExecuteChanged, active state and the chain of aspects
	/// that runs before, after or on failure of each execution.
	/// </summary>
	public abstract class DelegateCommandBase : ICommandBase
	{
		private ICommandAspect _aspect;
		private bool _isActive;

		/// <inheritdoc />
		public event EventHandler CanExecuteChanged;

		/// <inheritdoc />
		public event EventHandler IsActiveChanged;

		/// <summary>
		/// Gets or sets a tag of the command, such as the localization key of its title.
		/// </summary>
		public string Action { get; set; }

		/// <inheritdoc />
		public bool IsActive
		{
			get { return this._isActive; }
			set
			{
				if (this._isActive == value)
				{
					return;
				}

				this._isActive = value;
				this.IsActiveChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <inheritdoc />
		public abstract void Execute(object parameter);

		/// <inheritdoc />
		public abstract bool CanExecute(object parameter);

		/// <inheritdoc />
		public void RaiseCanExecuteChanged()
		{
			this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Appends an aspect to the chain; aspects run in the order added.
		/// </summary>
		public void With(ICommandAspect aspect)
		{
			if (this._aspect == null)
			{
				this._aspect = aspect;
				return;
			}

			this._aspect.With(aspect);
		}

		/// <summary>
		/// Runs <paramref name="body"/> between the aspects' Before and After; on failure the aspects'
		/// Error runs, the failure of <paramref name="key"/> is logged and the exception goes on.
		/// </summary>
		protected void Execute(Delegate key, object parameter, Action body)
		{
			var logger = AppLogger.Default;
			this._aspect.DoBefore(logger, parameter);
			try
			{
				body();
			}
			catch (Exception)
			{
				this._aspect.DoError(logger, parameter);
				logger?.Warning($"Command {key?.Method.Name} failed");
				throw;
			}

			this._aspect.DoAfter(logger, parameter);
		}
	}
}
