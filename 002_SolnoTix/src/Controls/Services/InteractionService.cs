/*
 * Acts as the application's single entry point for user interaction: message boxes, prompts,
 * error, about, text, properties and multi-command dialogs, file and folder pickers, a busy
 * indicator, UI blocking, web views run in a separate process, and starting or activating external
 * applications. Most dialogs follow one path: ShowDialogEx resolves a view model from the
 * container and runs the caller's initializer, ShowDialog<TView> finds or creates the view, and
 * the protected ShowDialog initializes the model, sets the owner, publishes a restore event and
 * shows the view modally or modelessly. Shared state includes a weak-reference table of open web
 * view models, which a background timer prunes, a lazily created busy indicator model, and a
 * dispatcher timer that ends a BlockUI period.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using IxneDor.Core;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.UI.Commands;
using GALVENO.UI.Events;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.ViewModels.Dialogs;
using GALVENO.UI.Views;
using SolnoTix.UI.Dialogs;
using SolnoTix.UI.Views.Dialogs;
using Microsoft.Win32;
using Prism.Events;
using Telerik.Windows.Controls;
using System.Threading.Tasks;
using SolnoTix.Controls.Views;
using Forms = System.Windows.Forms;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using LightInject;

namespace SolnoTix.Controls.Services
{
    [SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" )]
    public class InteractionService : IInteractionService
    {
        /// <summary>
        /// Resource keys for the captions of information, error and prompt boxes, resolved through
        /// the current localization provider.
        /// </summary>
        private const string InformationBoxTitleKey = "MessageBox_Information_Title";
        private const string ErrorBoxTitleKey = "MessageBox_Error_Title";
        private const string PromptBoxTitleKey = "MessageBox_Prompt_Title";

        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly ILogger _logger;
        private readonly IDispatcher _dispatcher;
        private readonly IEventAggregator _eventAggregator;
        private readonly IWindowsManager _windowsManager;
        private readonly IApplication _application;
        private readonly IWebClient _webClient;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why the table it
        /// prunes is a ConcurrentDictionary.
        /// </summary>
        private readonly Timer _viewsDictionaryCleanTimer;
        /// <summary>
        /// Ticks on the dispatcher thread and is used only to end a BlockUI period by re-enabling
        /// hit testing.
        /// </summary>
        private readonly DispatcherTimer _timer;
        private IBusyIndicatorViewModel _busyIndicatorModel;
        /// <summary>
        /// Tracks web view models by the hash code of their WeakReference wrapper, so closed views
        /// can still be garbage collected; entries leave through the periodic cleanup or
        /// CloseAllWebViews.
        /// </summary>
        private readonly ConcurrentDictionary<int, WeakReference> _cefViewsDictionary = new ConcurrentDictionary<int, WeakReference>();

        protected IContainer Container { get; }

        public IEnumerable<IDialogViewModel> OpenedDialogViewModels => _windowsManager.GetModels<IDialogViewModel>();

        /// <summary>
        /// Resolved from the container on first access and then cached, so every busy dialog call
        /// reuses the same model instance.
        /// </summary>
        private IBusyIndicatorViewModel BusyIndicatorModel => _busyIndicatorModel ?? (_busyIndicatorModel = Container.GetInstance<IBusyIndicatorViewModel>());

        public InteractionService(IContainer container, 
            ILocalizationRegistry localizationRegistry, 
            ILogger logger, 
            IDispatcher dispatcher, 
            IEventAggregator eventAggregator, 
            IWindowsManager windowsManager, 
            IApplication application, 
            IWebClient webClient)
        {
            Container = container;
            _localizationRegistry = localizationRegistry;
            _logger = logger;
            _dispatcher = dispatcher;
            _eventAggregator = eventAggregator;
            _windowsManager = windowsManager;
            _application = application;
            _webClient = webClient;
            _timer = new DispatcherTimer();
            // OnTimerElapsed stops this timer and unblocks the UI, making each BlockUI call a
            // one-shot delay.
            _timer.Tick += OnTimerElapsed;

            // Timer for cleaning Web view dictionary

            _viewsDictionaryCleanTimer = new Timer(900000);
            // The interval set just above is 900000 ms, i.e. the cleanup runs every 15 minutes;
            // Enabled = true starts it from construction.
            _viewsDictionaryCleanTimer.Elapsed += CleanWeakReferenceDictionary;
            _viewsDictionaryCleanTimer.Enabled = true;
        }

        /// <summary>
        /// Runs on a timer thread; it snapshots the keys of dead references with ToArray before
        /// removing them, so the dictionary is not modified while the query is still enumerating
        /// it.
        /// </summary>
        private void CleanWeakReferenceDictionary(object state, ElapsedEventArgs elapsedEventArgs)
        {
            // Clear in background

            if (_cefViewsDictionary.IsEmpty)
            {
                // Keeps the cleanup cycle running even when there was nothing to prune.
                _viewsDictionaryCleanTimer.Start();
                return;
            }

            // Remove null references

            foreach (var key in _cefViewsDictionary.Where(wr => wr.Value.Target == null).Select(wr => wr.Key).ToArray())
            {
                WeakReference reference;
                // TryRemove simply returns false if CloseAllWebViews already removed the same key
                // concurrently.
                _cefViewsDictionary.TryRemove(key, out reference);
            }

            _viewsDictionaryCleanTimer.Start();
        }



        public IEnumerable<IWindowView> OpenedViews => _windowsManager.GetOpenedViews();

        public Window GetActiveWindow()
        {
            // Returns null when no application window is active, for example while another program
            // has focus.
            return _application.Windows.Cast<Window>().FirstOrDefault(window => window.IsActive);
        }

        public bool IsModalWindowOpened()
        {
            // True while a modal message loop runs on the calling thread; ShowDialog uses this to
            // raise new dialogs above an existing modal one.
            return ComponentDispatcher.IsThreadModal;
        }

        public bool? ShowErrorDialog(Exception exception)
        {
            // The error dialog bypasses the shared ShowDialog path: it is always modal, owned by
            // the main window, and publishes no restore event.
            var errorViewModel = Container.GetInstance<ErrorViewModel>();
            errorViewModel.Init(exception);

            var errorView = new ErrorView(errorViewModel)
            { Owner = _application.MainWindow };
            errorView.ShowDialog();

            return errorView.DialogResult;
        }

        public void SetClipboardText(string text)
        {
            Clipboard.SetText(text);
        }

        public void ShowUrl(UrlInfo url)
        {
            StartCef(url.Url, url.Title);
        }

        public void ShowUrl(string url, string title)
        {
            StartCef(url, title);
        }

        public void ShowUrl(string url, string title, bool isModal, bool isBackEnabled)
        {
            StartCef(url, title, isModal, isBackEnabled);
        }

        /// <summary>
        /// If computing the title throws, the failure is logged as a warning and the page still
        /// opens with an empty title.
        /// </summary>
        public void ShowUrl(string url, Func<string> titleFunc, bool isModal, bool isBackEnabled)
        {
            try
            {
                var title = titleFunc.Invoke();
                StartCef(url, title, isModal, isBackEnabled);
            }
            catch (Exception ex)
            {
                _logger.Warning(ex);
                StartCef(url, String.Empty, isModal, isBackEnabled);
            }
        }

        public async Task ShowUrl( string url, bool isModal )
        {
            try
            {
                // Fetching the page title may fail on network errors; the catch below falls back
                // to an empty title so the page is still shown.
                var title = await _webClient.GetPageTitle( url );
                StartCef( url, title, isModal );
            }
            catch ( Exception ex )
            {
                _logger.Warning( ex );
                StartCef( url, String.Empty, isModal );
            }
        }

        /// <summary>
        /// Keys are copied first so entries can be removed while iterating; a reference whose
        /// target was already collected is removed without anything to close.
        /// </summary>
        public void CloseAllWebViews()
        {
            foreach (var key in _cefViewsDictionary.Select(wr => wr.Key).ToArray())
            {
                WeakReference reference;
                if (_cefViewsDictionary.TryRemove(key, out reference))
                {
                    (reference.Target as CefViewModel)?.CloseCommand.Execute();
                }
            }
        }

        public void ShowUrlDialog(string url, string title)
        {
            StartCef(url, title, true);
        }

        /// <summary>
        /// The external process starts first; if StartProcess returns null, no window is shown and
        /// nothing is tracked.
        /// </summary>
        private void StartCef(string url, string title, bool isModal = false, bool isBackEnabled = false)
        {
            var process = CefViewModel.StartProcess(_logger, url, isBackEnabled);

            if (process == null) return;
            
            // For a modal view ShowDialogEx returns only after the window closes, so the reference
            // is registered after the view is gone; modeless views are registered while still
            // open.
            var weakReference = new WeakReference(ShowDialogEx<CefView, CefViewModel>(m =>
            {
                m.IsModal = isModal;
                m.Initialize(process, url, title);
            }));

            // TryAdd ignores a duplicate key, so a hash collision leaves the new view untracked
            // and CloseAllWebViews will not close it.
            _cefViewsDictionary.TryAdd(weakReference.GetHashCode(), weakReference);
        }

        /// <summary>
        /// Reuses a running instance identified by FindProcess, by executable name and application
        /// key, instead of starting a second copy.
        /// </summary>
        public void StartApp(IApplicationInfo info)
        {
            // Find process

            var process = FindProcess(info);
            if (process != null)
            {
                // If process if found -> activate

                ProcessHelper.ActivateMainWindow(process);
            }
            else
            {
                // Otherwise start new

                Process.Start(info.StartupPath);
            }
        }

        public void OpenFolder(string folderPath, string arguments = null)
        {
            Process.Start(new ProcessStartInfo(folderPath, arguments));
        }

        /// <summary>
        /// The resource string is formatted with the parameters, and the result is true only when
        /// the user presses OK.
        /// </summary>
        public bool ShowConfirmationBoxForKey(string resourceKey, params object[] parameters)
        {
            return ShowConfirmationBoxForText(GetString(resourceKey, parameters));
        }

        public bool ShowConfirmationBoxForText(string prompt)
        {
            return ShowMessageBox(prompt, MessageBoxImage.Question, MessageBoxButton.OKCancel, GetString(PromptBoxTitleKey), true) == MessageBoxResult.OK;
        }

        /// <summary>
        /// Unlike the bool overload, this returns the raw MessageBoxResult so callers can tell
        /// apart buttons such as Yes, No and Cancel.
        /// </summary>
        public MessageBoxResult ShowConfirmationBoxForKey(string promptKey, MessageBoxButton buttons)
        {
            return ShowMessageBox(GetString(promptKey), MessageBoxImage.Question, buttons, GetString(PromptBoxTitleKey), true);
        }

        /// <summary>
        /// IsOk is true only for an OK result, but SelectedFolder is returned in every case, so
        /// callers should check IsOk before using it.
        /// </summary>
        public FolderBrowserResult ShowFolderBrowserDialog(string title, string selectedFolder = null)
        {
            using (var dialog = new Forms.FolderBrowserDialog())
            {
                dialog.Description = "Select the logs directory.";
                dialog.ShowNewFolderButton = false;
                dialog.SelectedPath = selectedFolder;
                var result = dialog.ShowDialog();

                return new FolderBrowserResult()
                {
                    IsOk = result == Forms.DialogResult.OK,
                    SelectedFolder = dialog.SelectedPath
                };
            }
        }

        public MessageBoxResult ShowMessageBox(string text, 
            MessageBoxImage image = MessageBoxImage.Exclamation, 
            MessageBoxButton button = MessageBoxButton.OK, 
            string caption = null, 
            bool isModal = true)
        {
            // Off the UI thread the call is marshalled synchronously, so the caller blocks until
            // the box closes and receives its result.
            return _dispatcher.CheckAccess()
                ? ShowMessageBoxImpl(text, image, button, caption, isModal)
                : _dispatcher.Invoke(() => ShowMessageBoxImpl(text, image, button, caption, isModal));
        }

        private MessageBoxResult ShowMessageBoxImpl(string text, MessageBoxImage image, MessageBoxButton button, string caption, bool isModal)
        {
            return ShowDialogEx<MessageBoxView,  MessageBoxViewModel> (m =>
            {
                m.Buttons = button;
                m.DialogImage = image;
                m.IsModal = isModal;
                // A null caption falls back to the main window's title.
                m.Title = caption ?? _application.MainWindow.Title;
                m.Text = text;
            }).Result;
        }

        public string SaveFileDialog(string fileName, bool restoreDirectory)
        {
            var saveFileDialog = new SaveFileDialog
            {
                FileName = fileName,
                RestoreDirectory = restoreDirectory
            };
            
            // Returns null when the user cancels or closes the dialog.
            return saveFileDialog.ShowDialog() == true ? saveFileDialog.FileName : null;
        }

        public string ShowPrompt(string keyTitle, string keyPrompt, Predicate<string> validate = null, Action<string> onSubmit = null)
        {
            var model = new PromptViewModel
            {
                Title = GetString(keyTitle),
                Text = GetString(keyPrompt),
                Validate = validate,
                SubmitAction = onSubmit
            };

            var view = new PromptView(model);
            // The entered value is returned only when the dialog result is true; any other outcome
            // yields null.
            return ShowDialog(view, model) == true ? model.Value : null;
        }

        public void UnblockUI()
        {
            if (_dispatcher.CheckAccess())
            {
                _application.MainWindow.IsHitTestVisible = true;
            }
            else
            {
                // BeginInvoke queues the call and returns at once, so off-thread callers do not
                // wait for the UI to be unblocked.
                _dispatcher.BeginInvoke(new Action(UnblockUI));
            }
        }

        /// <summary>
        /// Disables mouse input on the main window for delay milliseconds; with delay 500 the
        /// window ignores clicks for about half a second unless UnblockUI runs earlier.
        /// </summary>
        public void BlockUI(int delay)
        {
            if (_dispatcher.CheckAccess())
            {
                _application.MainWindow.IsHitTestVisible = false;
                _timer.Interval = TimeSpan.FromMilliseconds(delay);
                _timer.Start();
            }
            else
            {
                _dispatcher.BeginInvoke(new Action<int>(BlockUI), delay);
            }
        }

        public void SetCursor(Cursor cursor)
        {
            // Applies application-wide; passing null removes the override and restores normal
            // cursor handling.
            Mouse.OverrideCursor = cursor;
        }

        public void ShowBusyDialog(int showInterval, string messageId, Action<IBusyIndicatorViewModel> initializer = null)
        {
            // The shared model is reset before reuse so a result from a previous busy dialog does
            // not carry over.
            BusyIndicatorModel.DialogResult = null;
            BusyIndicatorModel.Initialize(messageId, showInterval);
            initializer?.Invoke(BusyIndicatorModel);
            // The initializer runs after Initialize and before Start, so it can adjust the model
            // before the indicator begins.
            BusyIndicatorModel.Start();

            ShowDialog<BusyIndicatorView>(BusyIndicatorModel);
        }

        public void CloseBusyDialog()
        {
            BusyIndicatorModel.Close();
        }

        public void ShowAboutDialog()
        {
            ShowDialog<AboutView, AboutViewModel>();
        }

        public void SetMainWindowsState(WindowState state)
        {
            var window = _application.MainWindow;
            // Does nothing when there is no main window, for example during startup or shutdown.
            if (window == null) return;

            window.WindowState = state;
            window.Activate();
        }

        public void ShowInfoBox(string resourceKey, params object[] parameters)
        {
            // The resource string is a format template, so parameters fill its placeholders before
            // display.
            ShowMessageBox(string.Format(GetString(resourceKey), parameters), MessageBoxImage.Asterisk, MessageBoxButton.OK, GetString(InformationBoxTitleKey), true);
        }
        
        public void ShowErrorBox(string text, params object[] parameters)
        {
            // Here the text itself is the format template; null is replaced with an empty string
            // so string.Format does not throw on it.
            ShowMessageBox(string.Format(text ?? string.Empty, parameters), MessageBoxImage.Hand, MessageBoxButton.OK, GetString(ErrorBoxTitleKey), true);
        }

        public bool? ShowDialog<TView, TViewModel>(Action<TViewModel> initModel = null)
            where TViewModel : IDialogViewModel
        {
            return ShowDialogEx<TView, TViewModel>(initModel).DialogResult;
        }

        /// <summary>
        /// Returns the model so callers can read values such as Result after a modal dialog closes,
        /// or keep it for a modeless one.
        /// </summary>
        public TViewModel ShowDialogEx<TView, TViewModel>(Action<TViewModel> initModel = null)
            where TViewModel : IDialogViewModel
        {
            var model = Container.GetInstance<TViewModel>();
            initModel?.Invoke(model);
            ShowDialog<TView>(model);
            return model;
        }

        /// <summary>
        /// Order matters: the model is initialized before the restore event and before showing, and
        /// tracking is logged just before the window appears. Any exception, including a view
        /// lacking the members used through dynamic, is logged and null is returned.
        /// </summary>
        protected bool? ShowDialog(object view, IDialogViewModel model) 
        {
            try
            {
                model.Initialize();

                // The view type is not known here, so Owner, IsTopmost, ShowDialog, Show and
                // DialogResult are bound at run time.
                dynamic dview = view;
                dview.Owner = _application.MainWindow;

                _eventAggregator
                    .GetEvent<RestoreViewModelStateEvent>()
                    .Publish(new RestoreViewModelStateEventArgs(model, null));

                // Move pop-up to top window
                
                if (IsModalWindowOpened())
                {
                    dview.IsTopmost = true;
                }

                TrackDialogView(model);

                if (model.IsModal)
                {
                    dview.ShowDialog();
                }
                else
                {
                    dview.Show();
                }

                // For a modeless view this is read right after Show, so it reflects the state
                // before the user has done anything.
                return dview.DialogResult;
            }
            catch (Exception error)
            {
                _logger.Error(error);
            }

            return null;
        }

        public bool? ShowDialog<TView>(IDialogViewModel viewModel)
        {
            TView view;

            // For single-instance models an open window of the same view type is brought to the
            // front and shown again instead of creating a new one.
            if (viewModel.IsSingleInstance)
            {
                view = _windowsManager.GetWindows().OfType<TView>().FirstOrDefault();
                if (view != null)
                {
                    ((view as RadWindow))?.BringToFront();
                    return ShowDialog(view, viewModel);
                }
            }

            // A factory registered in the container builds the view around the given view model.
            view = Container.GetInstance<Func<IDialogViewModel, TView>>()(viewModel);
            return ShowDialog(view, viewModel);
        }

        public void ShowAsyncDialog<TView>(IAsyncViewModel model, bool showModal = false)
        {
            ShowAsyncDialogParametrized<TView>(model, showModal);
        }

        public void ShowAsyncDialog<TView, TModel>(Action<TModel> initModel = null, bool showModal = false) 
            where TModel : IAsyncViewModel
        {
            var model = Container.GetInstance<TModel>();
            initModel?.Invoke(model);
            ShowAsyncDialog<TView>(model, showModal);
        }

        private void ShowAsyncDialogParametrized<TView>(IAsyncViewModel model, bool showModal)
        {
            // Unlike ShowDialog, this path publishes no restore event and never sets IsTopmost;
            // the resolved view is wrapped in an AsyncDialogView.
            model.Initialize();
            var view = new AsyncDialogView(Container.GetInstance<TView>(), model)
            {
                Owner = _application.MainWindow
            };

            TrackDialogView(model);

            if (showModal)
            {
                view.ShowDialog();
            }
            else
            {
                view.Show();
            }
        }

        public void ShowSaveDialog(Action<string> onResult, string defaultExt, string filter, string fileName = null)
        {
            // The dialog runs on the dispatcher thread, but onResult is invoked on the calling
            // thread and only when a file was chosen.
            var result = _dispatcher.CheckAccess()
                ? ShowSaveDialog(defaultExt, filter, fileName)
                : _dispatcher.Invoke(() => ShowSaveDialog(defaultExt, filter, fileName));

            if (result != null)
            {
                onResult.Invoke(result);
            }
        }

        public string ShowSaveDialog(string defaultExt, string filter, string fileName)
        {
            var saveDialog = new SaveFileDialog
            {
                RestoreDirectory = true,
                DefaultExt = defaultExt,
                Filter = filter,
                AddExtension = true
            };

            // A blank or whitespace-only file name is ignored, leaving the dialog's default name.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                saveDialog.FileName = fileName;
            }

            return saveDialog.ShowDialog(_application.MainWindow) == true ? saveDialog.FileName : null;
        }

        public void ShowOpenDialog(Action<string> onResult, string defaultExt, string filter)
        {
            var openDialog = new OpenFileDialog
            {
                RestoreDirectory = true,
                DefaultExt = defaultExt,
                Filter = filter
            };
            
            // Unlike ShowSaveDialog, this is not marshalled to the dispatcher, so it must be
            // called on the UI thread; onResult runs only on a positive result.
            if (openDialog.ShowDialog(_application.MainWindow) == true)
            {
                onResult.Invoke(openDialog.FileName);
            }
        }

        public void ShowText(string title, string text, Action<IDialogViewModel> initModel = null)
        {
            ShowDialog<TextView, TextViewModel>(m =>
            {
                m.Title = title;
                m.Text = text;
                // The caller's initializer runs last, so it can override the title and text set
                // above.
                initModel?.Invoke(m);
            });
        }

        public bool? ShowMultiCommandDialog(string messageText, 
            string title, 
            string imageSource, 
            bool isModal = true, 
            bool canClose = true,
            params ICommandBase[] commands)
        {
            var model = Container.GetInstance<MultiCommandDialogViewModel>();
            model.MessageText = messageText;
            model.ImageSource = imageSource;
            model.Title = title;
            model.IsModal = isModal;
            model.CanClose = canClose;
            // Commands are appended to the model's existing collection in the order given.
            model.Commands.AddRange(commands);
            return ShowDialog<MultiCommandDialogView>(model);
        }

        public bool? ShowPropertiesDialog<T>()
            where T : IPropertyAdapterViewModel
        {
            var model = Container.GetInstance<T>();
            return ShowPropertiesDialog(model);
        }

        public bool? ShowPropertiesDialog<TAdapter, TModel>(TAdapter adapter, TModel model)
            where TAdapter : IModelPropertyAdapter<TModel>
        {
            // Binds the model into the adapter, then shows the adapter as the dialog's view model.
            adapter.Model = model;
            return ShowPropertiesDialog(adapter);
        }

        public bool? ShowPropertiesDialog<TAdapter, TModel>(TModel model)
            where TAdapter : IModelPropertyAdapter<TModel>
        {
            var adapter = Container.GetInstance<TAdapter>();
            return ShowPropertiesDialog(adapter, model);
        }

        public virtual bool? ShowPropertiesDialog(IDialogViewModel model)
        {
            // Builds the properties view directly, skipping the single-instance lookup done by
            // ShowDialog<TView>.
            var view = new PropertiesView(model);
            return ShowDialog(view, model);
        }

        private void OnTimerElapsed(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once per BlockUI call.
            _timer.Stop();
            UnblockUI();
        }

        private Process FindProcess(IApplicationInfo info)
        {
            try
            {
                // Enumerate processes

                foreach (var process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(info.StartupPath)))
                {
                    // Only a process whose "CiAppKey" environment variable equals the
                    // application's key is treated as the same application.
                    if(ProcessHelper.GetEnvironmentVariables(process)[ "CiAppKey" ] == info.AppKey)
                    {
                        return process;
                    }
                }
            }
            catch (Exception error)
            {
                // Errors while reading process data are logged, and null is returned so StartApp
                // starts a new instance.
                _logger.Warning("Error search process {0}:\n {1}", info.StartupPath, error);
            }

            return null;
        }

        private string GetString(string key, params object[] args)
        {
            // Looks up the localized template and fills its placeholders with args.
            return string.Format(GetString(key), args);
        }

        private string GetString(string key)
        {
            return _localizationRegistry.CurrentProvider.GetString(key);
        }

        /// <summary>
        /// Overridable hook called before every dialog is shown; the base version logs the view
        /// model's type name and title.
        /// </summary>
        protected virtual void TrackDialogView(IDialogViewModel model)
        {
            _logger.Info("Show dialog {0}: {1}", model.GetType().Name, model.Title);
        }
    }
}
