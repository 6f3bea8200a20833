/*
 * Dialog for sending a diagnostics report with screenshots attached. It builds one option per
 * DiagnosticsSettings property and lists the .png files in the general temp folder; the user can
 * edit an image in place or delete it after confirming. Submit is allowed only with at most five
 * images and no send running, and IDataErrorInfo reports the same limit. IsBusy owns a
 * cancellation token source that the cancel, close and send-result paths all read.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using IxneDor.Attributes;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Execution;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Storage;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Server;
using SolnoTix.Services.Tasks;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Views.Dialogs;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    [ExcludeFromCodeCoverage]
    public class DiagnosticsSendEmailFormViewModel : DialogViewModel, IDataErrorInfo
    {
        internal const string ErrorPropertyName = "Error";
        /// <summary>
        /// Inclusive bound: five images allow submit, while six disable it and show the error text.
        /// </summary>
        internal const int MaxImageCount = 5;

        internal const string ImageCountErrorKey = "DiagnosticsMode_Error_ImageCount";
        internal const string DeleteImageConfirmationKey = "DiagnosticsMode_ConfiramtionMessage_DeleteImage";
        internal const string CloseConfirmationKey = "DiagnosticsMode_SendDiagnostic_CloseConfirmation";
        
        private const string SuccessMessageKey = "DiagnosticsMode_SendDiagnostic_Success";
        private const string EmailSubjectTemplate = "Diagnostic report from client {0}";
        private const string EmailBodyTemplate = "Diagnostic report from client {0} (e-mail: '{1}') [{2} server]\n\n{3}";
        private const string DiagnosticsFileName = "Diagnostics.zip";
        private CancellationTokenSource _cancellationTokenSource;
        private readonly IStorageService _storageService;
        private readonly IFileSystem _fileSystem;
        private readonly IInteractionService _interactionService;
        private readonly ITaskQueue _taskQueue;
        private readonly ISession _session;
        private readonly IServerRegistry _serverRegistry;
        
        protected override string KeyTitle => "DiagnosticsMode_SendDiagnostics";

        private bool _isBusy;

        public bool IsBusy
        {
            get { return _isBusy; }
            // True creates a fresh token source and false drops it. This happens before Set, so
            // the CanExecute checks triggered by OnIsBusyChanged see the new source.
            set { _cancellationTokenSource = value ? new CancellationTokenSource() : null; Set(ref _isBusy, value, OnIsBusyChanged); }
        }

        public OptionViewModel[] Folders { get; private set; }
        public ObservableCollectionEx<DiagnosticsImageViewModel> Images { get; private set; }
        
        private string _emailBody;

        public string EmailBody
        {
            get { return _emailBody; }
            set
            {
                Set(ref _emailBody, value);
            }
        }

        public DelegateCommandEx<string> DeleteImageCommand { get; private set; }
        public DelegateCommandEx<string> EditImageCommand { get; private set; }
        public DelegateCommandEx CancelCommand { get; private set; }

        public DiagnosticsSendEmailFormViewModel(IDiagnosticsService diagnosticsService, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator, 
            IStorageService storageService, IFileSystem fileSystem, IInteractionService interactionService, ITaskQueue taskQueue, ISession session, IServerRegistry serverRegistry) :
            base(localizationRegistry, eventAggregator)
        {
            _storageService = storageService;
            _fileSystem = fileSystem;
            _interactionService = interactionService;
            _taskQueue = taskQueue;
            _session = session;
            _serverRegistry = serverRegistry;
            var type = typeof(DiagnosticsSettings);
            
            // One option per public property of DiagnosticsSettings, found by reflection and bound
            // to the service's current settings.
            Folders = type.GetProperties().Select(e => new OptionViewModel(e, localizationRegistry, diagnosticsService.DiagnosticsSettings)).ToArray();
            // The image list is not capped here. More than five files simply block submit until
            // some are deleted.
            Images = new ObservableCollectionEx<DiagnosticsImageViewModel>(storageService.ListFiles(FolderType.TempGeneral, "*.png", false).Select(x => new DiagnosticsImageViewModel(x)));
            
            DeleteImageCommand = new DelegateCommandEx<string>(OnDeleteImageCommand);
            EditImageCommand = new ButtonCommand<string>(OnEditImageCommand);
            CancelCommand = new DelegateCommandEx(OnCancel, CanCancelExecute);
        }

        protected override bool CanSubmit()
        {
            return Images.Count <= MaxImageCount && !IsBusy;
        }

        private void OnEditImageCommand(string path)
        {
            _interactionService.ShowDialog<ImageEditorView, ImageEditorViewModel>(model =>
            {
                model.FilePath = path;
                model.IsEditMode = true;
            });
            
            // After the editor dialog, the row for this path is replaced at the same index with a
            // new view model. This raises a collection change for the edited file.
            var imageViewModel = Images.FirstOrDefault(x => x.Path == path);
            var index = Images.IndexOf(imageViewModel);

            Images.Remove(imageViewModel);
            Images.Insert(index, new DiagnosticsImageViewModel(path));
        }

        private void OnDeleteImageCommand(string path)
        {
            // If the user declines, both the list and the file stay untouched.
            if (!_interactionService.ShowConfirmationBoxForKey(DeleteImageConfirmationKey))
            {
                return;
            }

            // Removes the row, then deletes the file. Submit and the Error text are then
            // re-evaluated, since a deletion can bring the count back within the limit.
            Images.Remove(Images.FirstOrDefault(x => x.Path == path));
            _fileSystem.File.Delete(path);
            SubmitCommand.RaiseCanExecuteChanged();
            OnPropertyChanged(ErrorPropertyName);
        }

        private bool CanCancelExecute()
        {
            // Enabled while idle (no source) and during a send until cancellation has been
            // requested once.
            return _cancellationTokenSource == null || !_cancellationTokenSource.IsCancellationRequested;
        }

        private void OnCancel()
        {
            // While idle, Cancel means closing the dialog after confirmation. While busy, it only
            // requests cancellation and leaves the dialog open.
            if (!IsBusy)
            {
                if (_interactionService.ShowConfirmationBoxForKey(CloseConfirmationKey))
                {
                    CloseCommand.Execute();
                }

                return;
            }
            
            _cancellationTokenSource.Cancel();
            CancelCommand.RaiseCanExecuteChanged();
        }

        public override bool OnClosing()
        {
            // While busy, closing is refused and turned into a cancellation request.
            if (IsBusy)
            {
                CancelCommand.Execute();
                return false;
            }

            return true;
        }

        private void OnIsBusyChanged()
        {
            CancelCommand.RaiseCanExecuteChanged();
            SubmitCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// An error goes to OnError. Otherwise success is reported and the dialog closes with a
        /// true result, unless cancellation was requested.
        /// </summary>
        private void OnEmailSent(CancellableTaskResult result)
        {
            if (!string.IsNullOrWhiteSpace(result.Error))
            {
                OnError(new ErrorDTO{ ErrorMessage = result.Error });
                return;
            }

            // Read before IsBusy is set to false, because that discards the token source.
            var isCancellationRequested = _cancellationTokenSource.IsCancellationRequested;
            IsBusy = false;
            
            if (isCancellationRequested)
            {
                return;
            }
            
            _interactionService.ShowInfoBox(SuccessMessageKey);
            DialogResult = true;
        }
        
        protected override void OnError(ErrorDTO error)
        {
            // Clearing IsBusy first re-enables submit and cancel before the message box appears.
            IsBusy = false;
            _interactionService.ShowMessageBox(error.ErrorMessage, MessageBoxImage.Exclamation, MessageBoxButton.OK, null, true);
            base.OnError(error);
        }
        
        /// <summary>
        /// Same rule as CanSubmit, whatever column is asked for: empty text up to five images,
        /// otherwise the localised count error. Error reuses it with null.
        /// </summary>
        public string this[string columnName] => Images.Count <= MaxImageCount ? string.Empty : GetString(ImageCountErrorKey, false);
        public string Error => this[null];
    }
}
