using System;
using System.Windows.Threading;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using Prism.Events;

namespace GALVENO.UI.ViewModels.Dialogs
{
	/// <summary>
	/// The busy dialog: shows a localized message while the interface is blocked and closes itself
	/// when its interval has passed, or earlier through <see cref="Close"/>.
	/// </summary>
	public class BusyIndicatorViewModel : DialogViewModel, IBusyIndicatorViewModel
	{
		private readonly DispatcherTimer _timer = new DispatcherTimer();
		private bool _isBusy;
		private string _text;

		public BusyIndicatorViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
			: base(localizationRegistry, eventAggregator)
		{
			_timer.Tick += (sender, e) => Close();
		}

		/// <summary>
		/// Gets or sets whether the dialog is shown.
		/// </summary>
		public bool IsBusy
		{
			get { return _isBusy; }
			set { Set(ref _isBusy, value); }
		}

		/// <summary>
		/// Gets the localized message of the key given to <see cref="Initialize(string, int)"/>.
		/// </summary>
		public string Text
		{
			get { return _text; }
			private set { Set(ref _text, value); }
		}

		/// <summary>
		/// Sets the message key and how many milliseconds the dialog stays open at most.
		/// </summary>
		public void Initialize(string key, int interval)
		{
			Text = GetString(key);
			_timer.Interval = TimeSpan.FromMilliseconds(interval);
		}

		/// <summary>
		/// Marks the dialog busy and starts its interval.
		/// </summary>
		public void Start()
		{
			IsBusy = true;
			_timer.Start();
		}

		/// <summary>
		/// Stops the interval and closes the dialog.
		/// </summary>
		public void Close()
		{
			_timer.Stop();
			IsBusy = false;
			DialogResult = true;
		}
	}
}
