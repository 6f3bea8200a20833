/*
 * Collects user-facing interactions behind one service: message and confirmation boxes, error
 * dialogs, and typed dialogs built from a view and model type. It also covers property editors,
 * URL and web views, file and folder pickers, prompts, busy and UI-blocking overlays, and
 * clipboard, cursor and window-state helpers. Dialog methods mostly return bool?, matching
 * IDialogViewModel.DialogResult. Some file-dialog overloads take an Action<string> in place of
 * returning a string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using IxneDor.Core;
using GALVENO.UI.Core;

namespace GALVENO.UI.Interfaces
{
	public interface IInteractionService
	{
		bool? ShowErrorDialog(Exception exception);
		void SetCursor(Cursor cursor);
		void SetClipboardText(string text);
		FolderBrowserResult ShowFolderBrowserDialog(string title, string selectedFolder = null);
		/// <summary>
		/// With only text given, this shows a modal OK box with an exclamation icon and a null
		/// caption.
		/// </summary>
		MessageBoxResult ShowMessageBox(string text, MessageBoxImage image = MessageBoxImage.Exclamation, MessageBoxButton button = MessageBoxButton.OK, string caption = null, bool isModal = true);
		void ShowText(string title, string text, Action<IDialogViewModel> initModel = null);
		/// <summary>
		/// The trailing params array takes the dialog's commands. ButtonCommand instances can
		/// supply a caption and default and cancel flags.
		/// </summary>
		bool? ShowMultiCommandDialog(string messageText, string title, string imageSource, bool isModal = true, bool canClose = true, params ICommandBase[] commands);
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
		bool? ShowPropertiesDialog<T>() where T : IPropertyAdapterViewModel;
		/// <summary>
		/// This overload receives the adapter as an instance; the next one takes only the model and
		/// names the adapter by type.
		/// </summary>
		bool? ShowPropertiesDialog<TAdapter, TModel>(TAdapter adapter, TModel model) where TAdapter : IModelPropertyAdapter<TModel>;
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
		bool? ShowPropertiesDialog<TAdapter, TModel>(TModel model) where TAdapter : IModelPropertyAdapter<TModel>;
		bool? ShowPropertiesDialog(IDialogViewModel model);
		void ShowUrl(UrlInfo url);
		void ShowUrlDialog(string url, string title);
		void ShowUrl(string url, string title);
		/// <summary>
		/// The title is given as a function here and as a plain string in the next overload.
		/// </summary>
		void ShowUrl(string url, Func<string> titleFunc, bool isModal, bool isBackEnabled);
		void ShowUrl(string url, string title, bool isModal, bool isBackEnabled);
		/// <summary>
		/// Only this overload returns a Task that the caller can await.
		/// </summary>
		System.Threading.Tasks.Task ShowUrl(string url, bool isModal);
		void CloseAllWebViews();
		void StartApp(IApplicationInfo info);
		void OpenFolder(string folderPath, string arguments = null);
		/// <summary>
		/// This overload takes extra parameters and returns bool; the next lets the caller pick the
		/// buttons and returns the full MessageBoxResult.
		/// </summary>
		bool ShowConfirmationBoxForKey(string resourceKey, params object[] parameters);
		MessageBoxResult ShowConfirmationBoxForKey(string promptKey, MessageBoxButton buttons);
		bool ShowConfirmationBoxForText(string prompt);
		void ShowInfoBox(string resourceKey, params object[] parameters);
		void ShowErrorBox(string text, params object[] parameters);
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
		bool? ShowDialog<TView, TViewModel>(Action<TViewModel> initModel = null) where TViewModel : IDialogViewModel;
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
		[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
		TViewModel ShowDialogEx<TView, TViewModel>(Action<TViewModel> initModel = null) where TViewModel : IDialogViewModel;
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
		bool? ShowDialog<TView>(IDialogViewModel viewModel);
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
		void ShowAsyncDialog<TView>(IAsyncViewModel model, bool showModal = false);
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
		void ShowAsyncDialog<TView, TModel>(Action<TModel> initModel = null, bool showModal = false) where TModel : IAsyncViewModel;
		/// <summary>
		/// Paired forms: the first hands the chosen name to onResult, and the second returns it.
		/// </summary>
		void ShowSaveDialog(Action<string> onResult, string defaultExt, string filter, string fileName = null);
		string ShowSaveDialog(string defaultExt, string filter, string fileName = null);
		void ShowOpenDialog(Action<string> onResult, string defaultExt, string filter);
		string SaveFileDialog(string fileName, bool restoreDirectory);
		/// <summary>
		/// Title and prompt are passed as keys, and validate and onSubmit are optional.
		/// </summary>
		string ShowPrompt(string keyTitle, string keyPrompt, Predicate<string> validate = null, Action<string> onSubmit = null);
		void ShowBusyDialog(int showInterval, string messageId, Action<IBusyIndicatorViewModel> initializer = null);
		void CloseBusyDialog();
		/// <summary>
		/// UnblockUI is the matching release call.
		/// </summary>
		void BlockUI(int delay);
		void UnblockUI();
		void ShowAboutDialog();
		/// <summary>
		/// These expose the dialogs and windows currently open.
		/// </summary>
		IEnumerable<IDialogViewModel> OpenedDialogViewModels { get; }
		IEnumerable<IWindowView> OpenedViews { get; }
		void SetMainWindowsState(WindowState state);
		Window GetActiveWindow();
		bool IsModalWindowOpened();
	}
}
