/*
 * Holds the status bar text and a reference to the active algorithm editor view. Status comes from
 * two sources: text published with StatusChangedEvent, and the status of a newly activated pane
 * whose content, or that content's DataContext, implements IHasStatus. Whichever source arrives
 * last is the one shown.
 */
using System.Windows;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using CydaFen.DeveloperModule.Core;
using CydaFen.DeveloperModule.Views;
using SolnoTix.UI.Business.Events;
using Prism.Events;
using Telerik.Windows.Controls;

namespace CydaFen.DeveloperModule.ViewModels
{
    /// <summary>
    /// StatusBar View Model.
    /// </summary>
    public class StatusBarViewModel : ViewModelBase
	{
		private readonly IApplication _application;
        private string _status;
		private AlgorithmEditorView _editor;

		/// <summary>
		/// Constructor.
		/// </summary>
		public StatusBarViewModel(IApplication application, IEventAggregator eventAggregator)
		{
			_application = application;
			eventAggregator.GetEvent<StatusChangedEvent>().Subscribe(OnStatusChangedEvent);
			eventAggregator.GetEvent<GALVENO.UI.Events.ActiveViewChangedEvent>().Subscribe(OnActiveViewChanged);
		}

		private void OnActiveViewChanged(object arg)
		{
			// Arguments that are not panes are ignored, so both Editor and Status keep their
			// previous values.
			var radPane = arg as RadPane;
			if (radPane == null)
				return;

			// Editor becomes null for a pane that hosts no AlgorithmEditorView, and this happens
			// before the status check runs.
			Editor = radPane.Content as AlgorithmEditorView;

			// If the pane offers no status, the previous status text stays.
			if (!(GetStatus(radPane) is IHasStatus status))
				return;
			Status = status.StatusText;
		}
		private void OnStatusChangedEvent(string text)
		{
			Status = text;
		}

		private static IHasStatus GetStatus(RadPane pane)
		{
			// The content itself is checked first. Its DataContext is only a fallback, and content
			// that is not a FrameworkElement yields null.
			if (pane.Content is IHasStatus status)
				return status;

		    return (pane.Content as FrameworkElement)?.DataContext as IHasStatus;
		}

		/// <summary>
		/// Defines the Status
		/// </summary>
		public string Status
		{
			get { return _status; }
			private set { Set(ref _status, value); }
		}

		public string AppVersion => _application.FullVersionText;

	    /// <summary>
	    /// Might be empty
	    /// </summary>
	    public AlgorithmEditorView Editor
	    {
		    get { return _editor; }
			set { Set(ref _editor, value); }
	    }
    }
}
