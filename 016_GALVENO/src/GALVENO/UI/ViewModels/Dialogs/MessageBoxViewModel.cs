using System.Diagnostics.CodeAnalysis;
using System.Windows;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Helpers;
using GALVENO.UI.Interfaces;
using Prism.Events;

namespace GALVENO.UI.ViewModels.Dialogs
{
	/// <summary>
	/// Represents a view model for a message box dialog view
	/// </summary>
	/// <remarks>Design-time supported</remarks>
	public class MessageBoxViewModel : DialogViewModel
	{
		#region Fields

		private MessageBoxImage _dialogImage;
		private MessageBoxButton _buttons;
		private string _text;

		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the image of the message box
		/// </summary>
		[ExcludeFromCodeCoverage]
		public MessageBoxImage DialogImage
		{
			get { return _dialogImage; }
			set { Set(ref _dialogImage, value); }
		}

		/// <summary>
		/// Gets or sets the buttons
		/// </summary>
		[ExcludeFromCodeCoverage]
		public MessageBoxButton Buttons
		{
			get { return _buttons; }
			set { Set(ref _buttons, value); }
		}

		/// <summary>
		/// Gets or sets the text of dialog
		/// </summary>
		public string Text
		{
			get { return _text; }
			set { Set(ref _text, value); }
		}

		/// <summary>
		/// Gets the result of the message box
		/// </summary>
		public MessageBoxResult Result { get; private set; }
		#endregion

		#region Commands

		/// <summary>
		/// Gets the clicked button command
		/// </summary>
		public IDelegateCommand<MessageBoxResult> ButtonCommand { get; private set; }

		
		#endregion

		/// <summary>
		/// The localization registry may be null, which leaves the title empty unless it is set.
		/// </summary>
		public MessageBoxViewModel(ILocalizationRegistry localizationRegistry)
			: base(localizationRegistry)
		{
			ButtonCommand = new DelegateCommandEx<MessageBoxResult>(OnButtonCommand);
			DialogMaxWidth = UiHelper.MiddleDialogWidth;
		}

		public MessageBoxViewModel()
			: this(null)
		{
		}

		#region Protected Methods

		protected virtual void OnButtonCommand(MessageBoxResult status)
		{
			Result = status;
			// Only OK and Yes count as a positive result; Cancel, No and None close with false,
			// and Result keeps the exact button.
			DialogResult = (Result == MessageBoxResult.OK) || (Result == MessageBoxResult.Yes);
		}
		#endregion
	}
}
