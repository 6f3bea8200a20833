/*
 * Collects network diagnostics and logs and e-mails them as a connection report, run as a chain of
 * tasks on a shared task queue. Submitting creates a temp folder and queues the five diagnostic
 * tasks, followed by a wait task that waits on a countdown they share. The wait task's callback
 * writes their results to a file, then log archiving and e-mail sending are queued in turn, each
 * continuing from its result callback. One cancellation token is shared by every step, and the
 * callbacks check it before going on. Each run finishes in ClearResources, which deletes the
 * collected files and disposes the token source and countdown.
 */
using IxneDor.Collections;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Execution;
using GALVENO.UI;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Controls.Commands;
using SolnoTix.Services.Diagnostics.Tasks;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Server;
using SolnoTix.Services.Tasks;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.UI;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using GALVENO.Services.Storage;
using SolnoTix.Services.Queues;
using LightInject;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class ConnectionReportViewModel : DialogViewModel, IDataErrorInfo
    {
        private const string LogsArchiveFilename = "logs.zip";
        private const string TempFolderName = "Diagnostics";
        private const string DignosticsFileName = "dignostics";

        internal const string SuccessMessageKey = "ConnectionReport_SuccessMessage";

        private readonly IServerRegistry _serverRegistry;
        private readonly IInteractionService _interactionService;
        private readonly ITaskQueue _taskQueue;
        private readonly IServiceLocator _container;
        private readonly IFileSystem _fileSystem;
        private readonly IPathBuilder _pathBuilder;
        /// <summary>
        /// Paths of the files to send; filled as the diagnostics file and log archive are produced,
        /// and emptied by RemoveFiles after it deletes them.
        /// </summary>
        private readonly List<string> _attachments = new List<string>();
        /// <summary>
        /// Created anew for each run in CollectDiagnostics, together with the token source below,
        /// and disposed and nulled in ClearResources.
        /// </summary>
        private CountdownEvent _countdownEvent;
        private CancellationTokenSource _cancellationTokenSource;
        private readonly IDiagnosticTask[] _tasks;
        private readonly WaitTask _waitTask;
        /// <summary>
        /// Set once Cancel is pressed, so the command stays disabled until ClearResources resets
        /// it.
        /// </summary>
        private bool _icCanceling;
        /// <summary>
        /// Count of progress callbacks from the diagnostic tasks; OnProgress copies it into
        /// Progress.
        /// </summary>
        private int _step;

        public IDelegateCommand CancelCommand { get; }

        protected override string KeyTitle
        {
            get { return "ConnectionReport_Title"; }
        }

        private string _userName;
        public string UserName
        {
            get { return _userName; }
            // Each change re-evaluates CanSubmit, which needs both fields non-empty.
            set { Set(ref _userName, value, Validate); }
        }

        private string _email;
        public string Email
        {
            get { return _email; }
            set { Set(ref _email, value, Validate); }
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                // Both commands depend on IsBusy, so their enabled state is refreshed on every
                // change.
                Set(ref _isBusy, value);

                SubmitCommand.RaiseCanExecuteChanged();
                CancelCommand.RaiseCanExecuteChanged();
            }
        }

        private double _progress;
        public double Progress
        {
            get { return _progress; }
            private set { Set(ref _progress, value); }
        }

        public override ViewType ViewType
        {
            get { return TerminalDialogViews.ConnectionReport; }
        }

        public ConnectionReportViewModel(IServerRegistry serverRegistry, IInteractionService interactionService, ILocalizationRegistry localizationRegistry, ITaskQueue taskQueue, IServiceLocator container, IFileSystem fileSystem, IPathBuilder pathBuilder,
            [Inject("CommonNetStatisticsTask")] IDiagnosticTask commonNetStatisticsTask, [Inject("TraceRouteTask")] IDiagnosticTask traceRouteTask,
            [Inject("PingTask")] IDiagnosticTask pingTask, [Inject("DNSTask")] IDiagnosticTask dnsTask, [Inject("TelnetTask")] IDiagnosticTask telnetTask, WaitTask waitTask)
            : base(localizationRegistry)
        {
            _serverRegistry = serverRegistry;
            _interactionService = interactionService;
            _taskQueue = taskQueue;
            _container = container;
            _fileSystem = fileSystem;
            _pathBuilder = pathBuilder;
            _waitTask = waitTask;

            _tasks = new[]
            {
                commonNetStatisticsTask, traceRouteTask, pingTask, dnsTask, telnetTask
            };

            // Every diagnostic task reports its progress through OnProgress.
            _tasks.ForEach(e => e.ChangeProgressCallback = OnProgress);

            // The wait task's result starts the second stage: writing the diagnostics file.
            _waitTask.OnResult = OnCollectDiagnostics;

            CancelCommand = new DelegateCommandEx(OnCancel, CanCancel);
        }

        private bool CanCancel()
        {
            // Cancel is offered only while a run is busy, and only once per run.
            return IsBusy && !_icCanceling;
        }

        private void OnCancel()
        {
            // Signals the token every queued step holds; the callbacks then see
            // IsCancellationRequested and go to ClearResources instead of continuing.
            _cancellationTokenSource.Cancel();
            _icCanceling = true;
            CancelCommand.RaiseCanExecuteChanged();
        }

        public override void OnClose()
        {
            // Closing mid-run cancels, so the queued steps clean up instead of sending the report.
            if (IsBusy)
            {
                OnCancel();
            }

            base.OnClose();
        }

        protected override bool CanSubmit()
        {
            return !IsBusy && !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Email);
        }

        protected override void OnSubmit()
        {
            // The temp folder must exist before the diagnostics file and the archive are written
            // into it.
            _fileSystem.Directory.CreateDirectory(GetTempFilePath());

            IsBusy = true;

            _attachments.Clear();

            CollectDiagnostics();
        }

        private void OnLogArchived(CancellableTaskResult result)
        {
            // The archive and e-mail callbacks each add one step to Progress.
            Progress++;

            if (string.IsNullOrEmpty(result.Error))
            {
                // A failed archive is simply not added, so it is neither attached nor mentioned in
                // the e-mail.
                _attachments.Add(GetLogsArchiveFilePath());
            }

            if (_cancellationTokenSource.IsCancellationRequested)
            {
                ClearResources();
            }
            else
            {
                SendEmail();
            }
        }

        private void OnEmailSent(CancellableTaskResult result)
        {
            Progress++;

            // A send error is shown even if cancellation was requested, while success is reported
            // only when no cancellation was requested; resources are cleared in every case.
            if (!string.IsNullOrEmpty(result.Error))
            {
                OnError(result.Error);
            }
            else if (!_cancellationTokenSource.IsCancellationRequested)
            {
                OnSuccess();
            }

            ClearResources();
        }

        private void OnError(string error)
        {
            // Both outcomes clear IsBusy and set DialogResult to true before showing their message
            // box.
            IsBusy = false;

            DialogResult = true;

            _interactionService.ShowErrorBox(error);
        }

        private void OnSuccess()
        {
            IsBusy = false;

            DialogResult = true;

            _interactionService.ShowInfoBox(SuccessMessageKey);
        }

        private void CollectDiagnostics()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            // The countdown starts at the number of diagnostic tasks (five), and Reset sets it
            // back to that count.
            _countdownEvent = new CountdownEvent(_tasks.Count());

            _countdownEvent.Reset();

            var token = _cancellationTokenSource.Token;

            _tasks.ForEach(e =>
            {
                e.CancellationToken = token;
                e.CountdownEvent = _countdownEvent;
            });

            // The wait task blocks on the countdown's handle, which is set once the count reaches
            // zero; that is why it is queued after all five tasks.
            _waitTask.Handlers = new WaitHandle[] { _countdownEvent.WaitHandle };

            _tasks.ForEach(e => _taskQueue.Enqueue(e));

            _taskQueue.Enqueue(_waitTask);
        }

        private void OnCollectDiagnostics(object obj)
        {
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                ClearResources();

                return;
            }

            var filePath = GetDiagnosticsFilePath();

            // Each task's Result is combined, in task order, into the lines of the diagnostics
            // file.
            var lines = _tasks.Select(e => e.Result).ToArray().Concat();

            _fileSystem.File.WriteAllLines(filePath, lines);

            _attachments.Add(filePath);

            ArchivateLogs();
        }

        /// <summary>
        /// Queues the packing of the logs into the temp folder; OnLogArchived goes on from there.
        /// </summary>
        private void ArchivateLogs()
        {
            var task = _container.GetInstance<LogArchivingTask>();
            task.ArchiveFilePath = GetLogsArchiveFilePath();
            task.CancellationToken = _cancellationTokenSource.Token;
            task.OnResult = OnLogArchived;

            _taskQueue.Enqueue(task);
        }

        /// <summary>
        /// Queues the e-mail with the report and the files collected so far; OnEmailSent finishes the run.
        /// </summary>
        private void SendEmail()
        {
            var task = _container.GetInstance<EmailSendingTask>();
            FillMessage(task);
            task.CancellationToken = _cancellationTokenSource.Token;
            task.OnResult = OnEmailSent;

            _taskQueue.Enqueue(task);
        }

        private void ClearResources()
        {
            // Deletes the collected files first, then disposes this run's token source and
            // countdown; the next submit creates new ones.
            RemoveFiles();

            _cancellationTokenSource.Dispose();
            _cancellationTokenSource = null;

            _countdownEvent.Dispose();
            _countdownEvent = null;

            IsBusy = false;
            _icCanceling = false;
        }

        private void RemoveFiles()
        {
            foreach (var filePath in _attachments)
            {
                try
                {
                    // A file that cannot be deleted is logged as a warning, and the remaining
                    // files are still tried.
                    _fileSystem.File.Delete(filePath);
                }
                catch (Exception e)
                {
                    Logger.Warning(e.ToString());
                }
            }

            _attachments.Clear();
        }

        private void FillMessage(EmailSendingTask task)
        {
            // The subject and the "Account number" line both carry UserName; the body is HTML, so
            // lines are separated with <br />.
            task.Subject = UserName;
            task.IsHtml = true;
            task.Body = string.Format(@"
Account number: {0} <br />
Email: {1} <br />
Server Type: {2}
",
UserName, Email, _serverRegistry.CurrentServer.Name);

            foreach (var filePath in _attachments)
            {
                // A listed file that is missing on disk is noted in the body instead of being
                // attached.
                if (File.Exists(filePath))
                {
                    task.Attachment.Add(CreateAttachment(filePath));
                }
                else
                {
                    task.Body += string.Format("<br /><br /> {0} was not created", filePath);
                }
            }
        }

        private static Attachment CreateAttachment(string fileName)
        {
            // Attached as generic binary data; the disposition copies the file's timestamps and
            // size and uses only its file name, not the full path.
            var attachment = new Attachment(fileName, "application/octet-stream");

            var disposition = attachment.ContentDisposition;

            disposition.CreationDate = File.GetCreationTime(fileName);
            disposition.ModificationDate = File.GetLastWriteTime(fileName);
            disposition.ReadDate = File.GetLastAccessTime(fileName);

            disposition.FileName = Path.GetFileName(fileName);

            disposition.Size = new FileInfo(fileName).Length;

            disposition.DispositionType = "attachment";

            return attachment;
        }

        private void Validate()
        {
            SubmitCommand.RaiseCanExecuteChanged();
        }

        private string GetLogsArchiveFilePath()
        {
            return Path.Combine(GetTempFilePath(), LogsArchiveFilename);
        }

        private string GetDiagnosticsFilePath()
        {
            return Path.Combine(GetTempFilePath(), DignosticsFileName);
        }

        /// <summary>
        /// All temp files live in the Diagnostics subfolder of the settings folder.
        /// </summary>
        private string GetTempFilePath()
        {
            return Path.Combine(_pathBuilder.GetFolderPath(FolderType.Settings), TempFolderName);
        }

        /// <summary>
        /// Validation through IDataErrorInfo: an empty UserName or Email gets the localized error
        /// for that field, and an empty string means the field is valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == "UserName" && string.IsNullOrEmpty(UserName))
                {
                    return GetString("Error_FieldCannotBeEmpty");
                }

                if (columnName == "Email" && string.IsNullOrEmpty(Email))
                {
                    return GetString("Error_FieldCannotBeEmpty");
                }

                return string.Empty;
            }
        }

        public string Error
        {
            // Null means there is no object-level error.
            get { return null; }
        }

        private void OnProgress()
        {
            _step++;
            Progress = _step;
        }
    }
}
