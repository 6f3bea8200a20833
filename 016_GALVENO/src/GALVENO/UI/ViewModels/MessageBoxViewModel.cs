using System.Diagnostics.CodeAnalysis;
using System.Windows;
using IxneDor.Helpers;
using GALVENO.UI.Helpers;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls.Commands;

namespace GALVENO.UI.ViewModels
{
    /// <summary>
    /// Dialog model with an image, a set of buttons and text; it records which button closed it.
    /// </summary>
    public class MessageBoxViewModel:SolnoTix.UI.ViewModels.DialogViewModel
    {
        private static readonly string DialogImagePropertyName = PropertyName.For<MessageBoxViewModel>(p => p.DialogImage);
        private MessageBoxImage _dialogImage;

        /// <summary>
        /// Gets or sets the dialog image.
        /// </summary>
        /// <value>
        /// The dialog image.
        /// </value>
        [ExcludeFromCodeCoverage]
        public MessageBoxImage DialogImage
        {
            get { return _dialogImage; }
            set { Set(ref _dialogImage, value, DialogImagePropertyName); }
        }

        private static readonly string ButtonsPropertyName = PropertyName.For<MessageBoxViewModel>(p => p.Buttons);
        private MessageBoxButton _buttons;

        /// <summary>
        /// Gets or sets the buttons.
        /// </summary>
        /// <value>
        /// The buttons.
        /// </value>
        [ExcludeFromCodeCoverage]
        public MessageBoxButton Buttons
        {
            get { return _buttons; }
            set { Set(ref _buttons, value, ButtonsPropertyName); }
        }

        private static readonly string TextPropertyName = PropertyName.For<MessageBoxViewModel>(p => p.Text);
        private string _text;

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            get { return _text; }
            set { Set(ref _text, value, TextPropertyName); }
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        public MessageBoxResult Result
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the button command.
        /// </summary>
        /// <value>
        /// The button command.
        /// </value>
        public IDelegateCommand<MessageBoxResult> ButtonCommand { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxViewModel"/> class.
        /// </summary>
        /// <param name="localizationRegistry">The localization registry.</param>
        public MessageBoxViewModel(Services.Localization.ILocalizationRegistry localizationRegistry):base(localizationRegistry)
        {
            ButtonCommand = new DelegateCommandEx<MessageBoxResult>(OnButtonCommand);
            // Message boxes are capped at the shared middle dialog width.
            DialogMaxWidth = UiHelper.MiddleDialogWidth;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxViewModel"/> class.
        /// </summary>
        public MessageBoxViewModel() : this(null)
        {
        }


        /// <summary>
        /// Called when [button command].
        /// </summary>
        /// <param name="status">The status.</param>
        protected virtual void OnButtonCommand(MessageBoxResult status)
        {
            // The raw button result is kept for callers that need to tell No from Cancel.
            Result = status;
            // Only OK and Yes count as a positive dialog result; No, Cancel and None all give
            // false.
            DialogResult = Result == MessageBoxResult.OK || Result == MessageBoxResult.Yes;
        }
    }
}
