using System.Windows.Controls;
using GALVENO.UI.Events;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.Interfaces;
using CydaFen.DeveloperModule.Core;
using CydaFen.DeveloperModule.Views;
using Prism.Events;
using Telerik.Windows.Controls;

namespace CydaFen.DeveloperModule.ViewModels
{
	/// <summary>
	/// Shell view model.
	/// </summary>
	public class ShellViewModel : ViewModelBase
    {
        /// <summary>
        /// The window title is the branded application title, a space, and this suffix.
        /// </summary>
        internal const string DevStudioTitle = "Development Studio";
        private object _activeModel;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="eventAggregator">Event aggregator</param>
		public ShellViewModel(IEventAggregator eventAggregator, IBrandedApplication application)
        {
            eventAggregator.GetEvent<ActiveViewChangedEvent>().Subscribe(OnActiveViewChanged);
			Title = application.Configuration.Title + $" {DevStudioTitle}";
        }

        /// <summary>
        /// Active Model
        /// </summary>
        public object ActiveModel
        {
            get { return _activeModel; }
            private set { Set(ref _activeModel, value); }
        }

        /// <summary>
        /// Called when the active view has been changed. Sets the <see cref="ActiveModel"/> according to the new active view.
        /// </summary>
        /// <param name="value">new active view</param>
        protected virtual void OnActiveViewChanged(object value)
		{
			// ActiveModel changes only when the activated pane's content is a Control. Other
			// activations, including null, keep the previous ActiveModel.
			var radpane = value as RadPane;
            var control = radpane?.Content as Control;
			if (control != null)
			{
				ActiveModel = control.DataContext;
			}
		}

		private string _title = string.Empty;

		/// <summary>
		/// App title
		/// </summary>
		public string Title
		{
			get { return _title; }
			set { Set(ref _title, value); }
		}
	}
}
