using System;
using System.ComponentModel;
using System.Threading.Tasks;
using GALVENO.Services.Logging;

namespace GALVENO.UI.Commands
{
	/// <summary>
	/// Base of the commands whose work returns a Task: reports <see cref="InProcess"/> while a run
	/// goes on and runs the chain of aspects around each run.
	/// </summary>
	public abstract class AsyncCommandBase : IAsyncCommandBase
	{
		private ICommandAspect _aspect;
		private bool _isActive;
		private bool _inProcess;

		/// <inheritdoc />
		public event EventHandler CanExecuteChanged;

		/// <inheritdoc />
		public event EventHandler IsActiveChanged;

		/// <inheritdoc />
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Gets whether a run is still going.
		/// </summary>
		public bool InProcess
		{
			get { return this._inProcess; }
			private set
			{
				if (this._inProcess == value)
				{
					return;
				}

				this._inProcess = value;
				this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.InProcess)));
				this.RaiseCanExecuteChanged();
			}
		}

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
		/// Awaits <paramref name="body"/> between the aspects' Before and After with
		/// <see cref="InProcess"/> set; on failure the aspects' Error runs, the failure of
		/// <paramref name="key"/> is logged and the exception goes on.
		/// </summary>
		protected async Task Execute(Delegate key, object parameter, Func<Task> body)
		{
			var logger = AppLogger.Default;
			this.InProcess = true;
			try
			{
				this._aspect.DoBefore(logger, parameter);
				try
				{
					await body();
				}
				catch (Exception)
				{
					this._aspect.DoError(logger, parameter);
					logger?.Warning($"Command {key?.Method.Name} failed");
					throw;
				}

				this._aspect.DoAfter(logger, parameter);
			}
			finally
			{
				this.InProcess = false;
			}
		}
	}
}
