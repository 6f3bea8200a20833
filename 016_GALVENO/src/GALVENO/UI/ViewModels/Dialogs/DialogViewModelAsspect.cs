/*
 * Chain of hooks run when a dialog is initialized, loaded and closed. Each link runs its own
 * On-hook, logs any exception as a warning, then passes the same model to the next link. With
 * appends a link at the tail and returns this link, so a.With(b).With(c) runs a, then b, then c.
 */
using System;
using IxneDor.Logging;
using GALVENO.UI.Interfaces;

namespace GALVENO.UI.ViewModels.Dialogs
{
	public abstract class DialogViewModelAsspect
	{
		private readonly ILogger _logger;
		private DialogViewModelAsspect _next;

		protected DialogViewModelAsspect(ILogger logger)
		{
			_logger = logger;
		}

		public DialogViewModelAsspect With(DialogViewModelAsspect aspect)
		{
			if (_next == null)
			{
				_next = aspect;
			}
			else
			{
				_next.With(aspect);
			}
			return this;
		}

		public void Initialize(IDialogViewModel model)
		{
			try
			{
				OnInitialize(model);
			}
			catch (Exception ex)
			{
				_logger.Warning(ex);
			}
			_next?.Initialize(model);
		}

		protected virtual void OnInitialize(IDialogViewModel model)
		{
		}

		public void Load(IDialogViewModel model)
		{
			try
			{
				OnLoad(model);
			}
			catch (Exception ex)
			{
				_logger.Warning(ex);
			}
			finally
			{
				_next?.Load(model);
			}
		}

		protected virtual void OnLoad(IDialogViewModel model)
		{
		}

		public void Close(IDialogViewModel model)
		{
			try
			{
				OnClose(model);
			}
			catch (Exception ex)
			{
				_logger.Warning(ex);
			}
			finally
			{
				_next?.Close(model);
			}
		}

		protected virtual void OnClose(IDialogViewModel model)
		{
		}
	}
}
