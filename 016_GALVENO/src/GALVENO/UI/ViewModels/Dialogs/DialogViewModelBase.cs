/*
 * Base for dialog view models. It holds the window state a dialog view binds to (title, size,
 * position, visibility, topmost, modality), plus the close and submit commands, with DialogResult
 * recording the outcome. Initialize, OnLoad and OnClose forward to an optional chain of
 * DialogViewModelAsspect links added through With, and OnClosing publishes a save-state event. A
 * localization change re-raises Title and the InvalidateMeasure event, so views can refresh text
 * and layout.
 */
using System;
using System.Windows;
using System.Windows.Media;
using IxneDor;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Events;
using GALVENO.UI.Helpers;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects;
using Prism.Events;

namespace GALVENO.UI.ViewModels.Dialogs
{
	/// <inheritdoc cref="IDialogViewModel" />
	public abstract class DialogViewModelBase<TCommand> : ViewModelBase, IDialogViewModel where TCommand : ICommandBase
	{
		#region Fields

		private System.Nullable<bool> _dialogResult;
		private bool _sizeToContent = true;
		/// <summary>
		/// Size and position start as NaN, meaning no explicit value has been set. DialogMinHeight
		/// stays 0 and SizeToContent starts true.
		/// </summary>
		private double _dialogWidth = double.NaN;
		private double _dialogHeight = double.NaN;
		private string _title;
		private double _dialogTop = double.NaN;
		private double _dialogLeft = double.NaN;
		private double _dialogMinHeight;
		private bool _isVisible = true;
		private bool _isTopmost;
		private WindowState _windowState;
		private DialogViewModelAsspect _aspect;

		#endregion

		#region Properties

		/// <summary>
		/// The runtime type name, such as "ErrorViewModel" for that subclass.
		/// </summary>
		public virtual string AutomationId => this.GetType().Name;

		/// <summary>
		/// Used for a font which will adjust it's representation based on device pixel density (display vs print)
		/// </summary>
		public static TextFormattingMode TextFormattingMode => TextFormattingMode.Display;

		/// <summary>
		/// Gets the title
		/// </summary>
		protected virtual string KeyTitle => string.Empty;

		/// <inheritdoc />
		public double DialogMinWidth { get; protected set; }

		/// <inheritdoc />
		public double DialogMaxWidth { get; set; }

		/// <inheritdoc />
		public bool IsModal { get; set; }

		/// <inheritdoc />
		public bool IsSingleInstance { get; set; }

		/// <inheritdoc />
		public virtual ViewType ViewType
		{
			get { return null; }
		}

		public System.Nullable<bool> DialogResult
		{
			get { return _dialogResult; }
			set { Set(ref _dialogResult, value); }
		}

		/// <inheritdoc />
		public virtual string Title
		{
			get 
			{
				// An explicit Title wins. Otherwise the localized text for KeyTitle is used when a
				// registry exists; without a registry, the null _title is returned.
				if (_title != null)
				{
					return _title;
				}

				if (LocalizationRegistry != null)
				{
					return GetString(KeyTitle);
				}

				return _title;
			}

			set { Set(ref _title, value); }
		}

		/// <inheritdoc />
		public bool SizeToContent
		{
			get { return _sizeToContent; }
			set { Set(ref _sizeToContent, value); }
		}

		/// <inheritdoc />
		public double DialogWidth
		{
			get { return _dialogWidth; }
			set { Set(ref _dialogWidth, value); }
		}

		/// <inheritdoc />
		public double DialogHeight
		{
			get { return _dialogHeight; }
			set { Set(ref _dialogHeight, value); }
		}

		/// <inheritdoc />
		public double DialogMinHeight
		{
			get { return _dialogMinHeight; }
			set { Set(ref _dialogMinHeight, value); }
		}

		/// <inheritdoc />
		public double DialogTop
		{
			get { return _dialogTop; }
			set { Set(ref _dialogTop, value); }
		}

		/// <inheritdoc />
		public double DialogLeft
		{
			get { return _dialogLeft; }
			set { Set(ref _dialogLeft, value); }
		}

		/// <summary>
		/// Gets or sets the IsTopmost
		/// </summary>
		public bool IsTopmost
		{
			get { return _isTopmost; }
			set { Set(ref _isTopmost, value); }
		}

		/// <summary>
		/// Gets or sets state of the window
		/// </summary>
		public WindowState WindowState
		{ 
			get { return _windowState; }
			set { Set(ref _windowState, value); }
		}

		/// <inheritdoc />
		public bool IsVisible
		{
			get { return _isVisible; }
			set { Set(ref _isVisible, value); }
		}

		#endregion

		#region Event declaration

		public event EventHandler InvalidateMeasure;

		#endregion

		#region Service commands

		/// <summary>
		/// Gets the close command
		/// </summary>
		public IDelegateCommand CloseCommand { get; private set; }

		/// <summary>
		/// Gets the submit command or null
		/// </summary>
		public TCommand SubmitCommand { get; protected set; }

		/// <summary>
		/// Explicit interface member that exposes the typed SubmitCommand as ICommandBase. It stays
		/// null until a subclass sets it, as DialogViewModel does.
		/// </summary>
		ICommandBase IDialogViewModel.SubmitCommand
		{
			get { return SubmitCommand; }
		}

		#endregion

		protected DialogViewModelBase (ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
			: base(localizationRegistry, eventAggregator)
		{
			// Defaults: no width limit, modal, and multiple instances allowed.
			DialogMaxWidth = double.PositiveInfinity;

			CloseCommand = new DelegateCommandEx(OnCloseCommand);

			IsModal = true;

			IsSingleInstance = false;
		}

		#region Public Methods

		/// <inheritdoc />
		public virtual void Initialize()
		{
			_aspect?.Initialize(this);
		}

		public void With(DialogViewModelAsspect aspect)
		{
			// The first aspect becomes the head of the chain. Later ones are appended to its end,
			// so they run in the order they were added.
			if (_aspect == null)
			{
				_aspect = aspect;
				return;
			}

			_aspect.With(aspect);
		}

		/// <summary>
		/// Makes dialog view topmost
		/// </summary>
		public void ActivateView()
		{
			// A minimized dialog is restored to Normal; a maximized one stays maximized.
			if (WindowState != WindowState.Maximized)
			{
				WindowState = WindowState.Normal;
			}

			// IsTopmost is set to true and then immediately to false, so a bound window receives
			// both changes and ends up not topmost.
			IsTopmost = true;

			IsTopmost = false;
		}

		#endregion

		#region Protected Methods

		/// <inheritdoc />
		public override void OnLoad()
		{
			base.OnLoad();

			_aspect?.Load(this);
		}

		/// <inheritdoc />
		public override void OnClose()
		{
			base.OnClose();

			_aspect?.Close(this);
		}

		/// <inheritdoc />
		public virtual bool OnClosing()
		{
			// EventAggregator can be null, as with dialogs built through DialogViewModel's
			// parameterless constructor; the event is then skipped. The method always returns
			// true.
			EventAggregator?
				.GetEvent<SaveViewModelStateEvent>()
				.Publish(new SaveViewModelStateEventArgs(this, GetStateAction.CloseWindow));

			return true;
		}

		protected virtual void OnError(ErrorDTO error)
		{
			Logger.Warning(error.BuildDetails());
		}

		protected override void OnLocalizationChangedEvent(EventArgs obj)
		{
			base.OnLocalizationChangedEvent(obj);
			// The localized title may have changed, and new text can change the dialog's size, so
			// measure is invalidated as well.
			OnPropertyChanged(nameof(Title));
			OnInvalidateMeasure();
		}

		protected void OnInvalidateMeasure()
		{
			Raise(InvalidateMeasure);
		}

		protected virtual void OnCloseCommand()
		{
			// The close command ends the dialog with false, while DialogViewModel's submit sets
			// true.
			DialogResult = false;
		}
		#endregion

	}
}
