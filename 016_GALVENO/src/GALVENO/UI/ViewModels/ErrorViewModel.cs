/*
 * Backs an error dialog for one exception. Init builds an ErrorReport and fills the displayed
 * fields, and four commands then act on that report. Copy and save both write the report's XML,
 * either to the clipboard through the interaction service or to a file through the save dialog and
 * the file manager taken from the injected file system. Ignore ends the dialog with a true result,
 * while abort kills the current process. Init must run before copy or save, since both read the
 * report it creates.
 */
#region using

using System;
using System.Reflection;
using System.Threading;
using IxneDor.Interfaces;
using IxneDor.SystemEnvironment;
using GALVENO.Services;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls.Commands;
using SolnoTix.UI.ViewModels;

#endregion

namespace GALVENO.UI.ViewModels
{
    public class ErrorViewModel : DialogViewModel
    {
        private ErrorReport _errorReport;

        private readonly IAppInfoProvider _appInfoProvider;
        private readonly IInteractionService _interactionService;
        private readonly IFileManager _fileManager;
        private readonly ICurrentProcessManager _currentProcessManager;

        public DateTime Date { get; private set; }
        public string Message { get; private set; }
        public string Source { get; private set; }
        public string Details { get; set; }
        public string Module { get; private set; }
        public int ThreadId { get; private set; }


        public IDelegateCommand CopyToClipboardCommand { get; private set; }
        public IDelegateCommand SaveToFileCommand { get; private set; }
        public IDelegateCommand IgnoreCommand { get; private set; }
        public IDelegateCommand AbortProgramCommand { get; private set; }

        public ErrorViewModel(IInteractionService interactionService,
                              IFileSystem fileSystem,
                              ICurrentProcessManager currentProcessManager,
                              IAppInfoProvider appInfoProvider)
        {
            _interactionService = interactionService;
            _fileManager = fileSystem.File;
            _currentProcessManager = currentProcessManager;
            _appInfoProvider = appInfoProvider;
            CopyToClipboardCommand = new DelegateCommandEx(OnCopyToClipboardExecuted);
            SaveToFileCommand = new DelegateCommandEx(OnSaveToFileExecuted);
            IgnoreCommand = new DelegateCommandEx(OnIgnoreExecuted);
            AbortProgramCommand = new DelegateCommandEx(OnAbortProgramExecuted);
        }

        /// <summary>
        /// Date and ThreadId come from this call, not from the moment the exception was thrown.
        /// </summary>
        public void Init(Exception exception)
        {
            _errorReport = ErrorReport.CreateReport(exception, "Error report", _appInfoProvider.Version);
            Date = DateTime.Now;
            ThreadId = Thread.CurrentThread.ManagedThreadId;
            // Module is set only when the exception has a TargetSite; otherwise it keeps its
            // earlier value, which is null on a fresh instance.
            if (exception.TargetSite != null)
            {
                Module = exception.TargetSite.Module.ToString();
            }
            Message = exception.Message;
            Source = exception.Source;
            Details = exception.ToString();
        }

        private void OnCopyToClipboardExecuted()
        {
            _interactionService.SetClipboardText(_errorReport.GetXml());
        }

        private void OnSaveToFileExecuted()
        {
            // The suggested name embeds DateTime.ToBinary, a long holding the ticks and kind, so
            // saves made at different times propose different names.
            var path = "Dump " + DateTime.Now.ToBinary() + ".txt";
            path = _interactionService.SaveFileDialog(path, true);
            // A null or blank path from the dialog writes nothing.
            if (string.IsNullOrWhiteSpace(path))
            {
                return;
            }
            _fileManager.WriteAllText(path, _errorReport.GetXml());
        }

        private void OnIgnoreExecuted()
        {
            // Reports true as the dialog result; unlike abort, the process is left running.
            DialogResult = true;
        }

        private void OnAbortProgramExecuted()
        {
            _currentProcessManager.Kill();
        }
    }
}
