/*
 * Gathers the application's user-facing WPF interaction in one place: message and confirmation
 * boxes, file and folder pickers, a busy indicator, dialogs built from container-resolved view
 * models, launching URLs, folders and other applications, and briefly blocking input on the main
 * window. Most dialog methods resolve a view model from Container, let an optional callback
 * initialize it, build or reuse a view, and end in the protected ShowDialog(object,
 * IDialogViewModel). That method sets the owner, publishes RestoreViewModelStateEvent and shows
 * the view modally or not according to the model. Localized texts and box titles come from the
 * registry's current provider. BlockUI and the timer tick work as a pair: BlockUI disables
 * main-window hit testing and starts the timer, and the tick stops it and re-enables input.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Logging;
using GALVENO.Services.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.Views;
using SolnoTix.UI.Business.Events;
using SolnoTix.UI.Dialogs;
using SolnoTix.UI.ViewModels;
using SolnoTix.UI.ViewModels.Trading;
using SolnoTix.UI.Views.Dialogs;
using Microsoft.Practices.Prism.Events;
using JetBrains.Annotations;
using SolnoTix.Controls;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using IxneDor.Core;
using IxneDor.Monads;
using Microsoft.Win32;
using DialogResult = System.Windows.Forms.DialogResult;
using SolnoTix.UI.Enums;
using SolnoTix.UI.ViewModels.Automation;

namespace SolnoTix.UI.Business.Interaction
{
    public partial class InteractionService : IInteractionService
    {
        /// <summary>
        /// Filled on first use by BusyIndicatorModel, so ShowBusyDialog and CloseBusyDialog work on
        /// the same instance.
        /// </summary>
        private IBusyIndicatorViewModel _busyIndicatorModel;

        /// <summary>
        /// Resource keys, not texts; they are resolved through GetString each time a box is shown.
        /// </summary>
        private const string InformationBoxTitleKey = "MessageBox_Information_Title";
        private const string ErrorBoxTitleKey = "MessageBox_Error_Title";
        private const string PromptBoxTitleKey = "MessageBox_Prompt_Title";

        protected readonly IContainer Container;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly ILogger _logger;
        private readonly IDispatcher _dispatcher;
        private readonly IEventAggregator _eventAggregator;
        private readonly IWindowsManager _windowsManager;

        /// <summary>
        /// Ticks run on the dispatcher of the thread that constructs the service; OnTimerElapsed
        /// stops it, so each BlockUI call produces at most one tick.
        /// </summary>
        private readonly DispatcherTimer _timer;

        #region Init

        public IEnumerable<IDialogViewModel> OpenedDialogViewModels => _windowsManager.GetModels<IDialogViewModel>();

        /// <summary>
        /// Returns null when no window of the application is currently active.
        /// </summary>
        public Window GetActiveWindow()
        {
            return Application.Current.Windows
                               .Cast<Window>()
                               .FirstOrDefault(window => window.IsActive);
        }

        /// <summary>
        /// True while the calling thread is inside a modal loop; ShowDialog uses this to make a new
        /// view topmost so it is not hidden behind the open modal window.
        /// </summary>
        public bool IsModalWindowOpened()
        {
            return ComponentDispatcher.IsThreadModal;
        }

        /// <summary>
        /// Only container, localizationRegistry and dispatcher are checked for null; the other
        /// dependencies are stored as given.
        /// </summary>
        public InteractionService(IContainer container,
            ILocalizationRegistry localizationRegistry,
            ILogger logger,
            [NotNull] IDispatcher dispatcher,
            IEventAggregator eventAggregator,
            IWindowsManager windowsManager)
        {
            if (container == null)
                throw new ArgumentNullException(nameof(container));

            if (localizationRegistry == null)
                throw new ArgumentNullException(nameof(localizationRegistry));

            if (dispatcher == null)
                throw new ArgumentNullException(nameof(dispatcher));

            Container = container;
            _localizationRegistry = localizationRegistry;
            _logger = logger;
            _dispatcher = dispatcher;
            _eventAggregator = eventAggregator;
            _windowsManager = windowsManager;

            // No interval is set here; BlockUI sets it before every start.
            _timer = new DispatcherTimer();
            _timer.Tick += OnTimerElapsed;
        }

        public IEnumerable<IView> OpenedViews => _windowsManager.GetOpenedViews();

        #endregion

        /// <summary>
        /// Resolves ErrorViewModel, shows ErrorView modally over the main window and returns its
        /// DialogResult once it closes.
        /// </summary>
        public bool? ShowErrorDialog(Exception exception)
        {
            ErrorViewModel model = Container.GetInstance<ErrorViewModel>();
            model.Init(exception);
            var view = new ErrorView(model)
            {
                Owner = (ContentControl) Application.Current.MainWindow
            };
            view.ShowDialog();

            return view.DialogResult;
        }

        public void SetClipboardText(string text)
        {
            Clipboard.SetText(text);
        }

        public void ShowUrl(UrlInfo url)
        {
            ShowUrl(url.Url);
        }

        /// <summary>
        /// UriBuilder adds the http scheme to a string that has none; if parsing throws, the raw
        /// string is used instead. A failure to start the target is logged and shown to the user as
        /// an error box.
        /// </summary>
        public void ShowUrl(string url)
        {
            string navigateUri;
            try
            {
                navigateUri = new UriBuilder(url).ToString();
            }
            catch (Exception exception)
            {
                _logger.Error("Show Url Exception:" + exception);
                navigateUri = url;
            }

            try
            {
                _logger.Info("Openning url:" + navigateUri);
                Process.Start(navigateUri);
            }
            catch (Exception e)
            {
                _logger.Error(e.ToString());
                ShowErrorBox(e.Message);
            }
        }

        /// <summary>
        /// Reuses a running instance found by FindProcess by activating its main window; only when
        /// none is found is StartupPath started.
        /// </summary>
        public void StartApp(IApplicationInfo info)
        {
            var process = FindProcess(info);
            if (process == null)
            {
                Process.Start(info.StartupPath);
            }
            else
            {
                ProcessHelper.ActivateMainWindow(process);
            }
        }

        public void OpenFolder(string folderPath)
        {
            Process.Start(folderPath);
        }
        
        /// <summary>
        /// Formats the localized resource with parameters and returns true only when the user
        /// clicks OK.
        /// </summary>
        public bool ShowConfirmationBoxForKey(string resourceKey, params object[] parameters)
        {
            return ShowConfirmationBoxForText(GetString(resourceKey, parameters));
        }

        public bool ShowConfirmationBoxForText(string prompt)
        {
            return ShowMessageBox(prompt, MessageBoxImage.Question, MessageBoxButton.OKCancel, GetString(PromptBoxTitleKey)) == MessageBoxResult.OK;
        }

        /// <summary>
        /// Returns the raw MessageBoxResult, so callers can tell the buttons apart, for example
        /// Yes, No or Cancel.
        /// </summary>
        public MessageBoxResult ShowConfirmationBoxForKey(string promptKey, MessageBoxButton buttons)
        {
            return ShowMessageBox(GetString(promptKey), MessageBoxImage.Question, buttons, GetString(PromptBoxTitleKey));
        }

        /// <summary>
        /// The description shown is fixed text. IsOk is true only for DialogResult.OK, while
        /// SelectedFolder is returned whatever the result was.
        /// </summary>
        public FolderBrowserResult ShowFolderBrowserDialog(string title, string selectedFolder = null)
        {
            using (var folderBrowserDialog = new FolderBrowserDialog
                                                 {
                                                     Description = "Select the logs directory.",
                                                     ShowNewFolderButton = false,
                                                     SelectedPath = selectedFolder
                                                 })
            {
                DialogResult result = folderBrowserDialog.ShowDialog();
                return new FolderBrowserResult
                {
                    IsOk = (result == DialogResult.OK),
                    SelectedFolder = folderBrowserDialog.SelectedPath
                };
            }
        }

        /// <summary>
        /// A null caption falls back to the main window title. With isModal false the view is shown
        /// with Show and this method returns without waiting, so Result is read before the user
        /// answers.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string text,
            MessageBoxImage image = MessageBoxImage.Exclamation,
            MessageBoxButton button = MessageBoxButton.OK,
            string caption = null,
            bool isModal = true)
        {
            var vm = ShowDialogEx<MessageBoxView, MessageBoxViewModel>(m =>
            {
                m.Buttons = button;
                m.DialogImage = image;
                m.IsModal = isModal;
                m.Title = caption ?? Application.Current.MainWindow.Title;
                m.Text = text;
            });

            return vm.Result;
        }

        /// <summary>
        /// Returns the chosen path, or null when the dialog returns false or null.
        /// </summary>
        public string SaveFileDialog(string fileName, bool restoreDirectory)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.FileName = fileName;
            saveFileDialog.RestoreDirectory = restoreDirectory;
            if (saveFileDialog.ShowDialog().GetValueOrDefault())
                return saveFileDialog.FileName;

            return null;
        }

        /// <summary>
        /// The view model is created directly rather than from the container. The entered value is
        /// returned only for a true dialog result; cancelling, or an exception caught in
        /// ShowDialog, gives null.
        /// </summary>
        public string ShowPrompt(string keyTitle, string keyPromt, Predicate<string> validate = null, Action<string> onSubmit = null)
        {
            var vm = new PromptViewModel
            {
                Text = GetString(keyPromt),
                Title = GetString(keyTitle),
                Validate = validate,
                SubmitAction = onSubmit
            };

            var view = new PromptView(vm);

            var result = ShowDialog(view, vm);
            if (result == true)
                return vm.Value;
            return null;
        }

        /// <summary>
        /// Off the UI thread the call posts itself to the dispatcher, so the property is only set
        /// on the UI thread.
        /// </summary>
        public void UnBlockUI()
        {
            if (_dispatcher.CheckAccess())
            {
                Application.Current.MainWindow.IsHitTestVisible = true;
            }
            else
            {
                _dispatcher.BeginInvoke((Action) UnBlockUI);
            }
        }


        /// <summary>
        /// Input stays disabled for delay milliseconds, for example 500 ms, after which the tick
        /// calls UnBlockUI; off the UI thread the call is reposted with the same delay.
        /// </summary>
        public void BlockUI(int delay)
        {
            if (_dispatcher.CheckAccess())
            {
                Application.Current.MainWindow.IsHitTestVisible = false;
                _timer.Interval = TimeSpan.FromMilliseconds(delay);
                _timer.Start();
            }
            else
            {
                _dispatcher.BeginInvoke((Action<int>) BlockUI, delay);
            }
        }

        /// <summary>
        /// Resolved lazily from the container on first access and cached in _busyIndicatorModel.
        /// </summary>
        private IBusyIndicatorViewModel BusyIndicatorModel
        {
            get { return _busyIndicatorModel ?? (_busyIndicatorModel = Container.GetInstance<IBusyIndicatorViewModel>()); }
        }

        public void SetCursor(Cursor cursor)
        {
            Mouse.OverrideCursor = cursor;
        }

        /// <summary>
        /// Clears the previous DialogResult, initializes with messageId and showInterval, lets the
        /// caller adjust the model, then starts it before showing. Whether this call blocks depends
        /// on the model's IsModal; CloseBusyDialog closes the same model.
        /// </summary>
        public void ShowBusyDialog(int showInterval, string messageId, Action<IBusyIndicatorViewModel> initializer = null)
        {
            BusyIndicatorModel.DialogResult = null;
            BusyIndicatorModel.Initialize(messageId, showInterval);

            if (initializer != null)
            {
                initializer(BusyIndicatorModel);
            }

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

        /// <summary>
        /// Activate follows the state change so that, for example, restoring from minimized also
        /// brings the window to the foreground.
        /// </summary>
        public void SetMainWindowsState(WindowState state)
        {
            var window = Application.Current.MainWindow;
            window.WindowState = state;
            window.Activate();
        }

        /// <summary>
        /// The localized resource is a format string; parameters fill its placeholders.
        /// </summary>
        public void ShowInfoBox(string resourceKey, params object[] parameters)
        {
            ShowMessageBox(string.Format(GetString(resourceKey), parameters), MessageBoxImage.Asterisk, MessageBoxButton.OK, GetString(InformationBoxTitleKey));
        }

        /// <summary>
        /// A null text becomes empty. The text itself is used as a format string, so braces in it
        /// are read as placeholders for parameters.
        /// </summary>
        public void ShowErrorBox(string text, params object[] parameters)
        {
            ShowMessageBox(string.Format(text ?? string.Empty, parameters), MessageBoxImage.Hand, MessageBoxButton.OK, GetString(ErrorBoxTitleKey));
        }

        /// <summary>
        /// Shows the dialog and returns only the model's DialogResult.
        /// </summary>
        public bool? ShowDialog<TView, TViewModel>(Action<TViewModel> initModel = null) where TViewModel : IDialogViewModel
        {
            return ShowDialogEx<TView, TViewModel>(initModel).DialogResult;
        }

        /// <summary>
        /// Returns the view model itself, so callers can read results beyond DialogResult, as
        /// ShowMessageBox does with Result.
        /// </summary>
        public TViewModel ShowDialogEx<TView, TViewModel>(Action<TViewModel> initModel = null) where TViewModel : IDialogViewModel
        {
            TViewModel viewModel = Container.GetInstance<TViewModel>();

            if (initModel != null)
            {
                initModel(viewModel);
            }

            ShowDialog<TView>(viewModel);
            return viewModel;
        }

        /// <summary>
        /// For single-instance models, an already open window of type TView is reused: a RadWindow
        /// is brought to the front and shown again with the new model. Otherwise the view comes
        /// from a container-resolved factory that takes the view model.
        /// </summary>
        public bool? ShowDialog<TView>(IDialogViewModel viewModel)
        {
            TView view;

            if (viewModel.IsSingleInstance)
            {
                view = _windowsManager.GetWindows().OfType<TView>().FirstOrDefault();
                if (view != null)
                {
                    (view as Telerik.Windows.Controls.RadWindow)
                        .Do(e => e.BringToFront());
                    return ShowDialog(view, viewModel);
                }
            }

            Func<IDialogViewModel, TView> createView = Container.GetInstance<Func<IDialogViewModel, TView>>();
            view = createView(viewModel);

            return ShowDialog(view, viewModel);
        }

        public void ShowAsyncDialog<TView>(IAsyncViewModel model, bool showModal = false)
        {
            ShowAsyncDialogParametrized<TView>(model, showModal);
        }

        /// <summary>
        /// Resolves the model from the container and applies initModel before the view is built.
        /// </summary>
        public void ShowAsyncDialog<TView, TModel>(Action<TModel> initModel = null, bool showModal = false) where TModel : IAsyncViewModel
        {
            TModel model = Container.GetInstance<TModel>();

            if (initModel != null)
            {
                initModel(model);
            }

            ShowAsyncDialog<TView>(model, showModal);
        }

        /// <summary>
        /// The inner view comes from the container and is wrapped in AsyncDialogView, owned by the
        /// main window. This path does not go through ShowDialog(object, IDialogViewModel), so
        /// RestoreViewModelStateEvent is not published here.
        /// </summary>
        private void ShowAsyncDialogParametrized<TView>(IAsyncViewModel model, bool showModal)
        {
            var innerView = Container.GetInstance<TView>();

            var view = new AsyncDialogView(innerView, model)
            {
                Owner = (ContentControl) Application.Current.MainWindow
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

        /// <summary>
        /// onResult is called only when the user confirms; nothing happens on cancel. A blank
        /// fileName leaves the dialog's default. With AddExtension, defaultExt is appended when the
        /// typed name has no extension.
        /// </summary>
        public void ShowSaveDialog(Action<string> onResult, string defaultExt, string filter, string fileName = null)
        {
            var dlg = new SaveFileDialog
                      {
                          RestoreDirectory = true,
                          DefaultExt = defaultExt,
                          Filter = filter,
                          AddExtension = true,
                      };

            if (!string.IsNullOrWhiteSpace(fileName))
            {
                dlg.FileName = fileName;
            }

            var result = dlg.ShowDialog(Application.Current.MainWindow);
            // Both checks together amount to result == true.
            if (result.GetValueOrDefault() && result.HasValue)
            {
                onResult(dlg.FileName);
            }
        }

        /// <summary>
        /// Same flow as ShowSaveDialog, without a preset file name or extension appending.
        /// </summary>
        public void ShowOpenDialog(Action<string> onResult, string defaultExt, string filter)
        {
            var dlg = new OpenFileDialog
                      {
                          RestoreDirectory = true,
                          DefaultExt = defaultExt,
                          Filter = filter,
                      };

            var result = dlg.ShowDialog(Application.Current.MainWindow);
            if (result.GetValueOrDefault() && result.HasValue)
            {
                onResult(dlg.FileName);
            }
        }

        /// <summary>
        /// Title and text are set first, so initModel can still override them.
        /// </summary>
        public void ShowText(string title, string text, Action<IDialogViewModel> initModel = null)
        {
            ShowDialog<TextView, TextViewModel>(m =>
                                                    {
                                                        m.Title = title;
                                                        m.Text = text;

                                                        if (initModel != null)
                                                        {
                                                            initModel(m);
                                                        }
                                                    });
        }

        /// <summary>
        /// Commands are appended in the order given. The result is the dialog's DialogResult, or
        /// null if showing the dialog threw.
        /// </summary>
        public bool? ShowMultiCommandDialog(string messageText, string title, string imageSource, bool isModal = true, params ICommandEx[] commands)
        {
            var viewModel = Container.GetInstance<MultiCommandDialogViewModel>();

            viewModel.MessageText = messageText;
            viewModel.ImageSource = imageSource;
            viewModel.Title = title;
            viewModel.IsModal = isModal;

            viewModel.Commands.AddRange(commands);

            return ShowDialog<MultiCommandDialogView>(viewModel);
        }

        /// <summary>
        /// Initialize runs before the view is shown, so the model is populated when PropertiesView
        /// binds to it.
        /// </summary>
        public bool? ShowPropertiesDialog<T>() where T : IPropertyAdapterViewModel
        {
            var viewModel = Container.GetInstance<T>();
            viewModel.Initialize();

            return ShowPropertiesDialog(viewModel);
        }

        /// <summary>
        /// Resolves the adapter from the container and passes it with the model to the
        /// adapter-based overload.
        /// </summary>
        public bool? ShowPropertiesDialog<TAdapter, TModel>(TModel model) where TAdapter : IModelPropertyAdapter<TModel>
        {
            return ShowPropertiesDialog<TAdapter, TModel>(Container.GetInstance<TAdapter>(), model);
        }

        /// <summary>
        /// Virtual, so a derived service can replace how property dialogs are presented.
        /// </summary>
        public virtual bool? ShowPropertiesDialog(IDialogViewModel model)
        {
            var view = new PropertiesView(model);

            return ShowDialog(view, model);
        }

        /// <summary>
        /// Stopping first makes the timer one-shot; otherwise it would keep calling UnBlockUI every
        /// interval.
        /// </summary>
        private void OnTimerElapsed(object sender, EventArgs e)
        {
            _timer.Stop();
            UnBlockUI();
        }

        /// <summary>
        /// Candidates are processes named like the StartupPath executable without its extension;
        /// one matches only when its CiAppKey environment variable equals info.AppKey. Any
        /// exception, for example while reading another process's environment, is logged as a
        /// warning and gives null, so StartApp starts a new instance.
        /// </summary>
        private Process FindProcess(IApplicationInfo info)
        {
            try
            {
                return Process
                    .GetProcessesByName(Path.GetFileNameWithoutExtension(info.StartupPath))
                    .FirstOrDefault(e => ProcessHelper.GetEnvironmentVariables(e)["CiAppKey"] == info.AppKey);
            }
            catch (Exception e)
            {
                _logger.Warning("Error search process {0}:\n {1}", info.StartupPath, e);
                return null;
            }
        }

        /// <summary>
        /// Views are handled through dynamic, so any view type works as long as it exposes Owner,
        /// IsTopmost, ShowDialog, Show and DialogResult. The restore event is published before
        /// showing, so the model's state is restored first. Any exception, including a missing
        /// member at runtime, is logged and turns into a null result.
        /// </summary>
        protected bool? ShowDialog(object view, IDialogViewModel model)
        {
            try
            {
                // ReSharper disable once PossibleNullReferenceException
                ((dynamic) view).Owner = Application.Current.MainWindow;
                _eventAggregator.GetEvent<RestoreViewModelStateEvent>().Publish(new RestoreViewModelStateEventArgs(model));

                _logger.Trace("Show dialog {0}: {1}", model.GetType().Name, model.Title);

                if (IsModalWindowOpened())
                {
                    ((dynamic) view).IsTopmost = true;
                }

                TrackDialogView(model);

                if (model.IsModal)
                {
                    ((dynamic) view).ShowDialog();
                }
                else
                {
                    ((dynamic) view).Show();
                }

                // For modal views this is read after the window closes; for non-modal views it is
                // read right after Show.
                return ((dynamic) view).DialogResult;
            }
            catch (Exception e)
            {
                _logger.Error(e.ToString());
                return null;
            }
        }

        /// <summary>
        /// The localized text is used as a format string for args.
        /// </summary>
        private string GetString(string key, params object[] args)
        {
            return string.Format(GetString(key), args);
        }

        /// <summary>
        /// Looked up on the current provider at each call, so a provider change affects later
        /// texts.
        /// </summary>
        private string GetString(string key)
        {
            return _localizationRegistry.CurrentProvider.GetString(key);
        }

        /// <summary>
        /// Virtual hook called before a dialog is shown; the base version only writes a trace
        /// entry.
        /// </summary>
        protected virtual void TrackDialogView(IDialogViewModel model)
        {
            _logger.Trace("Show async dialog {0}: {1}", model.GetType().Name, model.Title);
        }
    }
}
