/*
 * Checks the running build against version data fetched from the server and handles upgrades.
 * Validate compares the application's revision number with the minimum required and latest
 * versions. Below the minimum, a download dialog fetches the installer and then installs it. Below
 * the latest, a background download to the same temp file is queued and startup continues.
 * SilentUpdate later installs that file if it exists. Installing copies Installer.exe next to the
 * download, launches it with details of the current process, and shuts the application down.
 * Validate stores the success and abort callbacks in fields, and the later handlers and dialog
 * buttons consume them from there.
 */
namespace SolnoTix.UI.Business
{
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using IxneDor.Interfaces.Localization;
    using IxneDor.Logging;
    using GALVENO.Services.Execution;
    using GALVENO.Services.Storage;
    using GALVENO.UI.Commands;
    using GALVENO.UI.Interfaces;
    using SolnoTix.Controls;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.Queues;
    using SolnoTix.Services.Queues.Requests;
    using SolnoTix.Services.Server.Contracts;
    using SolnoTix.Services.Tasks;
    using SolnoTix.UI.ViewModels.Dialogs;
    using SolnoTix.UI.Views;

    public class VersionValidator : IVersionValidator
    {
        /// <summary>
        /// DoInstall compares this with Win32Exception.NativeErrorCode, so a launch the user
        /// declines is logged at Info instead of Error.
        /// </summary>
        private const int ErrorCancelled = 1223;     //The operation was canceled by the user.
        private const string ExitKey = "MainMenu_Environment_Exit";
        private const string ContinueKey = "VersionValidation_ButtonText_Continue";
        private const string VersionCheckErrorKey = "VersionValidation_VersionChekError";
        private const string ErrorTitleKey = "MessageBox_Error_Title";
        private const string VersionErrorImageSource = "pack://application:,,,/SolnoTix.UI;component/Themes/Images/Dialog/error.png";
        /// <summary>
        /// Fixed by the constructor as lastVersion.exe in the temp folder. Both download paths
        /// write to this path, and SilentUpdate and DoInstall read it.
        /// </summary>
        private string _installationPath;
        private readonly CommonPathBuilder _pathBuilder;
        private readonly Func<DownloadFileViewModel> _getDownloadFileViewModel;
        private readonly ISessionService _sessionService;
        private readonly ITaskRunner _taskRunner;
        private readonly IBrandedApplication _application;
        private readonly IInteractionService _interactionService;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly ILogger _logger;
        /// <summary>
        /// Assigned from the server response in OnVersionValidation. Both download methods read it,
        /// so they run only after that assignment.
        /// </summary>
        private string _upgradeUrl;
        /// <summary>
        /// Stored by Validate so that OnVersionValidation, OnVersionOutOfDate and the Continue
        /// button can complete or abort startup later.
        /// </summary>
        private Action _onSuccess;
        private Action _onAbort;
        private readonly ITaskQueue _taskQueue;
        private readonly IPathProvider _pathProvider;

        public VersionValidator(
            IBrandedApplication application,
            IInteractionService interactionService,
            ILocalizationRegistry localizationRegistry,
            ILogger logger,
            ITaskQueue taskQueue,
            CommonPathBuilder pathBuilder,
            Func<DownloadFileViewModel> getDownloadFileViewModel,
            ISessionService sessionService,
            ITaskRunner taskRunner,
            IPathProvider pathProvider)
        {
            _application = application;
            _interactionService = interactionService;
            _localizationRegistry = localizationRegistry;
            _logger = logger;
            _taskQueue = taskQueue;
            _pathBuilder = pathBuilder;
            _getDownloadFileViewModel = getDownloadFileViewModel;
            _sessionService = sessionService;
            _taskRunner = taskRunner;
            _pathProvider = pathProvider;

            // Runs during construction, so the temp folder exists and _installationPath is set
            // before any validation or silent update.
            SetInstallerName();
        }

        /// <summary>
        /// Returns false without logging when no earlier background download has produced the file.
        /// Otherwise the result of DoInstall is returned, and on a successful launch that call also
        /// shuts the application down.
        /// </summary>
        public bool SilentUpdate()
        {
            if (!File.Exists(_installationPath))
            {
                return false;
            }

            _logger.Info("Silent update started");
            return DoInstall();
        }

        /// <summary>
        /// Because the method is async void, callers learn the outcome only through the callbacks.
        /// Any exception, including one thrown by the callbacks inside OnVersionValidation, lands
        /// in the catch block and shows the error dialog.
        /// </summary>
        public async void Validate(CancellationToken token, Action onSuccess, Action onAbort, Action<Exception> onError)
        {
            _onSuccess = onSuccess;
            _onAbort = onAbort;

            try
            {
                var getVersionTask = _sessionService.GetVersionInformation(_application.Configuration.AppKey);
                // Cancellation is checked explicitly after the await and leads to onAbort, not to
                // the error dialog.
                await _taskRunner.WhenAll(token, getVersionTask);

                if (token.IsCancellationRequested)
                {
                    onAbort();
                    return;
                }

                // The task has completed by this point, so reading Result does not block.
                OnVersionValidation(getVersionTask.Result);
            }
            catch (Exception ex)
            {
                _logger.Warning("Version validation failed", ex);
                // The failed check offers two buttons: Exit shuts down, and Continue calls
                // _onSuccess to carry on with startup. The callback fields are cleared only after
                // this dialog call returns.
                ShowMultiCommandDialog(
                        VersionCheckErrorKey,
                        GetString(ErrorTitleKey),
                        VersionErrorImageSource,
                        new ButtonCommand<IDialogViewModel>(GetString(ExitKey), OnExitExecuted, false, true),
                        new ButtonCommand<IDialogViewModel>(GetString(ContinueKey), OnOkExecuted, true, false));
                _onSuccess = null;
                _onAbort = null;
            }
        }

        private void OnVersionValidation(SolnoTix.Services.DataObjects.Responses.GetVersionInformationResponseDTO dto)
        {
            // Only the Revision component is compared. For example, a revision of 450 against a
            // minimum of 460 forces the download. The same 450 against a minimum of 400 and a
            // latest of 470 queues a background download and then reports success.
            var version = _application.Version.Revision;
            _upgradeUrl = dto.UpgradeUrl;

            if (version < dto.MinimumRequiredVersion)
            {
                _logger.Info("Version is out of date (MinimumRequiredVersion={0})", dto.MinimumRequiredVersion);
                OnVersionOutOfDate();
                return;
            }

            // A newer version is not blocking: the download is queued and the method falls through
            // to success.
            if (version < dto.LatestVersion)
            {
                _logger.Info("New version is available (LatestVersion={0})", dto.LatestVersion);
                OnNewVersionAvailable();
            }

            // _onSuccess is cleared after it is called, so this success path invokes it once.
            _logger.Info("Version validation finished successfully");
            _onSuccess();
            _onSuccess = null;
        }

        /// <summary>
        /// The queued task is not awaited. If it completes, a later SilentUpdate finds the file at
        /// _installationPath and installs it.
        /// </summary>
        private void OnNewVersionAvailable()
        {
            var task = new SimpleDownloadFileTask(_logger)
            {
                Url = _upgradeUrl,
                Destination = _installationPath
            };

            _taskQueue.Enqueue(task, RequestPriority.Normal);
        }

        private bool DoInstall()
        {
            _logger.Trace("Finish download new version {0} to file {1}", _upgradeUrl, _installationPath);
            // The installer is copied from the entry assembly's folder into the download folder,
            // overwriting any existing file. A failed copy is only logged; the launch below is
            // still attempted, and its failure is handled there.
            var entryLocation = Assembly.GetEntryAssembly().Location;
            var currentDirectory = Path.GetDirectoryName(entryLocation) ?? string.Empty;
            string modulePath;
            var installerPath = Path.Combine(Path.GetDirectoryName(_installationPath) ?? string.Empty, "Installer.exe");

            try
            {
                File.Copy(Path.Combine(currentDirectory, "Installer.exe"), installerPath, true);
            }
            catch (Exception ex)
            {
                _logger.Info("Can't copy installer to " + installerPath, ex);
            }

            // The arguments are the downloaded file, the current process id, the entry executable
            // name, the install folder, a portable flag and the logs folder. The flag is 1 only
            // when the "Portable" app setting equals "True" exactly, so "true" yields 0.
            modulePath = string.Format(
                "/installer \"{0}\" /Pid {1} /exec \"{2}\" /path \"{3}\" /port {4} /logs \"{5}\"",
                _installationPath,
                Process.GetCurrentProcess().Id,
                Path.GetFileName(entryLocation),
                currentDirectory,
                ConfigurationManager.AppSettings.Get("Portable") == "True" ? 1 : 0,
                _pathProvider.LogsFolderPath);

            _logger.Trace("Start installer {0} with params {1}", installerPath, modulePath);

            try
            {
                Process.Start(installerPath, modulePath);
            }
            catch (Win32Exception ex)
            {
                // Both failure branches return false without shutting down, so the caller decides
                // whether to abort.
                if (ex.NativeErrorCode == ErrorCancelled)
                {
                    _logger.Info("Installation was cancelled by user. Exception: " + ex);
                    return false;
                }

                _logger.Error("Fail run installer", ex);
                return false;
            }
            catch (FileNotFoundException ex)
            {
                _logger.Error("Fail run installer", ex);
                return false;
            }

            // The application is shut down only once the installer process has started, and true
            // is returned although the application is closing.
            Shutdown();
            return true;
        }

        private void OnVersionOutOfDate()
        {
            // The download starts before the dialog is shown, and the dialog's result decides what
            // follows. A result other than true, or an install that fails, calls _onAbort. On
            // success DoInstall shuts down, and _onSuccess is not called.
            var downloadFileViewModel = _getDownloadFileViewModel();
            downloadFileViewModel.Text = GetString("VersionValidator_DownloadLastVersion");

            _logger.Info("New version download was started");
            _logger.Trace("Start download new version {0} to file {1}", _upgradeUrl, _installationPath);
            downloadFileViewModel.Start(_upgradeUrl, _installationPath);

            if (_interactionService.ShowDialog<DownloadFileView>(downloadFileViewModel) != true || !DoInstall())
            {
                _logger.Info("New version download was aborted");
                _onAbort();
            }
        }

        /// <summary>
        /// Exit button of the error dialog: it closes the dialog as confirmed and then shuts the
        /// application down.
        /// </summary>
        private void OnExitExecuted(IDialogViewModel viewModel)
        {
            viewModel.DialogResult = true;
            Shutdown();
        }

        /// <summary>
        /// Continue button of the error dialog: startup proceeds through _onSuccess even though the
        /// version could not be checked.
        /// </summary>
        private void OnOkExecuted(IDialogViewModel viewModel)
        {
            viewModel.DialogResult = true;
            _onSuccess();
        }

        private void SetInstallerName()
        {
            string destinationDirectory = _pathBuilder.GetFolderPath(FolderType.Temp);
            if (!Directory.Exists(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }

            _installationPath = Path.Combine(destinationDirectory, "lastVersion.exe");
        }

        private void ShowMultiCommandDialog(string messageKey, string title, string imageSource, params ICommandBase[] commands)
        {
            // A null dialog result, meaning it closed without any command, shuts the application
            // down.
            if (_interactionService.ShowMultiCommandDialog(GetString(messageKey), title, imageSource, true, true, commands) == null)
            {
                Shutdown();
            }
        }

        private void Shutdown()
        {
            _logger.Info("Shutdown application");
            // The second log entry is written after Shutdown returns, which does not end the
            // current method.
            Application.Current.Shutdown();
            _logger.Info("Application shutdowned");
        }

        private string GetString(string key)
        {
            return _localizationRegistry.CurrentProvider.GetString(key, false);
        }
    }
}
