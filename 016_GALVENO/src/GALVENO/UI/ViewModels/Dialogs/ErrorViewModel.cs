/*
 * Shows an exception in a dialog. Init fills the date, thread id, module, message, source and
 * details, and builds an ErrorReport whose XML the copy and save commands export. Ignore closes
 * the dialog with a true result, and Abort kills the current process. Init has to run before copy
 * or save, since both read the report it creates.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Threading;
using IxneDor.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;

namespace GALVENO.UI.ViewModels.Dialogs
{
	public class ErrorViewModel : DialogViewModel
	{
		private IxneDor.SystemEnvironment.ErrorReport _errorReport;
		private readonly IApplication _application;
		private readonly IInteractionService _interactionService;
		private readonly IFileManager _fileManager;
		private readonly ICurrentProcessManager _currentProcessManager;

		#region Properties
		public DateTime Date { get; private set; }

		public string Message { get; private set; }

		public string Source { get; private set; }

		public string Details { get; set; }

		public string Module { get; private set; }

		public int ThreadId { get; private set; }
		#endregion

		#region Commands
		public IDelegateCommand CopyToClipboardCommand { get; private set; }

		public IDelegateCommand SaveToFileCommand { get; private set; }

		public IDelegateCommand IgnoreCommand { get; private set; }

		public IDelegateCommand AbortProgramCommand { get; private set; }
		#endregion

		#region Ctor
		/// <summary>
		/// Uses the parameterless DialogViewModel constructor, so there is no localization registry
		/// or event aggregator.
		/// </summary>
		public ErrorViewModel(
			IInteractionService interactionService, 
			IFileSystem fileSystem, 
			ICurrentProcessManager currentProcessManager,
			IApplication application)
		{
			_interactionService = interactionService;
			_fileManager = fileSystem.File;
			_currentProcessManager = currentProcessManager;
			_application = application;
			CopyToClipboardCommand = new DelegateCommandEx(OnCopyToClipboardExecuted);
			SaveToFileCommand = new DelegateCommandEx(OnSaveToFileExecuted);
			IgnoreCommand = new DelegateCommandEx(OnIgnoreExecuted);
			AbortProgramCommand = new DelegateCommandEx(OnAbortProgramExecuted);
		}
		#endregion
		#region Public Methods

		public void Init(Exception exception)
		{
            _errorReport = IxneDor.SystemEnvironment.ErrorReport.CreateReport(exception, "Error report", _application.Version);
            Date = DateTime.Now;
            ThreadId = Thread.CurrentThread.ManagedThreadId;
            // Module is set only when the exception has a TargetSite; otherwise it keeps its
            // previous value.
            if (exception.TargetSite != null)
            {
                Module = exception.TargetSite.Module.ToString();
            }
            Message = exception.Message;
            Source = exception.Source;
            Details = exception.ToString();
		}
		#endregion

		#region Private Methods

		private void OnCopyToClipboardExecuted()
		{
			_interactionService.SetClipboardText(_errorReport.GetXml());
		}

		private void OnSaveToFileExecuted()
		{
			// The suggested name has the form "Dump <number>.txt", where the number comes from
			// DateTime.Now.ToBinary(). The save dialog returns the chosen path; an empty or
			// whitespace result counts as cancelled, and nothing is written.
			var filename = "Dump " + DateTime.Now.ToBinary() + ".txt";
			filename = _interactionService.SaveFileDialog(filename, true);

			if (string.IsNullOrWhiteSpace(filename))
			{
				return;
			}

			_fileManager.WriteAllText(filename, _errorReport.GetXml());
		}

		private void OnIgnoreExecuted()
		{
			this.DialogResult = true;
		}

		private void OnAbortProgramExecuted()
		{
			_currentProcessManager.Kill(); 
		}
		#endregion
	}
}
