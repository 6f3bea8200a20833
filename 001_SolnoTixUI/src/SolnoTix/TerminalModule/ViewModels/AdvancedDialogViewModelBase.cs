/*
 * Adds a busy flag, an accumulating error message and a cancel command to the dialog view-model
 * base. The submit, cancel and error-title texts are localized, and derived classes may override
 * their keys. Setting IsBusy disables cancelling and refreshes both commands' enabled state.
 * ShowError ends the busy state and appends its message. A localization change clears the error
 * and re-announces every localized text.
 */
namespace SolnoTix.TerminalModule.ViewModels
{
    using System;
    using GALVENO.UI.Commands;
    using GALVENO.UI.Interfaces;
    using GALVENO.UI.ViewModels.Dialogs;
    using Prism.Events;
    using IxneDor.Interfaces.Localization;

    public abstract class AdvancedDialogViewModelBase<TCommand> : DialogViewModelBase<TCommand>, IAsyncViewModel where TCommand : ICommandBase
    {
        internal const string SubmitButtonTextKey = "Confirmation_Submit";
        internal const string CancelButtonTextKey = "Confirmation_Cancel";
        internal const string ErrorTitleTextKey = "AsyncDialogView_ErrorTitle";

        private bool _isBusy;
        private string _errorText;

        protected virtual string SubmitTextKey => SubmitButtonTextKey;

        protected virtual string CancelTextKey => CancelButtonTextKey;

        protected virtual string ErrorTitleKey => ErrorTitleTextKey;

        public bool IsBusy
        {
            get { return _isBusy; }
            // Raises CanExecuteChanged on both commands on every set, even when the value is
            // unchanged. SubmitCommand must therefore be assigned before IsBusy is first set, as
            // the async subclass does in its constructor.
            set
            {
                Set(ref _isBusy, value, OnIsBusyChanged);
                SubmitCommand.RaiseCanExecuteChanged();
                CancelCommand.RaiseCanExecuteChanged();
            }
        }

        public string ErrorTitleText => GetString(ErrorTitleKey);

        public string ErrorText
        {
            get { return _errorText; }
            set { Set(ref _errorText, value); }
        }

        public virtual string SubmitText => GetString(SubmitTextKey);

        public virtual string CancelText => GetString(CancelTextKey);

        public IDelegateCommand CancelCommand { get; }

        protected AdvancedDialogViewModelBase(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator) : base(localizationRegistry, eventAggregator)
        {
            CancelCommand = new DelegateCommandEx(OnCancelCommand, OnCanCancel);
            DialogMinWidth = 360;
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            // The error is wiped rather than kept, so a message shown before a language switch
            // disappears.
            ErrorText = string.Empty;
            OnPropertyChanged(new[] { nameof(CancelText), nameof(SubmitText), nameof(ErrorTitleText), nameof(ErrorText) });
        }

        protected virtual void OnIsBusyChanged()
        {
        }

        protected virtual void OnCancelCommand()
        {
            DialogResult = false;
        }

        /// <summary>
        /// Cancelling is blocked while busy, so CancelCommand cannot close the dialog in the middle
        /// of an operation.
        /// </summary>
        private bool OnCanCancel()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Example: with ErrorText "A", ShowError("B") gives "A", a newline, then "B". ShowError
        /// with null or empty text replaces ErrorText with that value, which clears earlier
        /// messages; it also always sets IsBusy to false first.
        /// </summary>
        protected void ShowError(string text)
        {
            IsBusy = false;

            if (!string.IsNullOrEmpty(ErrorText) && !string.IsNullOrEmpty(text))
            {
                ErrorText = ErrorText + Environment.NewLine + text;
            }
            else
            {
                ErrorText = text;
            }
        }
    }
}
