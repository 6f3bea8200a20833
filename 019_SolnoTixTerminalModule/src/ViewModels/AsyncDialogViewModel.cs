/*
 * Base dialog view model for forms that submit asynchronously. Submitting clears the error, sets
 * IsBusy and publishes AsyncFormSubmitedEvent, and submit and cancel stay disabled while busy.
 * Errors arrive later through ShowError or the OnSubmitError overloads, which clear IsBusy and
 * append text to ErrorText. Messages passed to ShowError(Message) are kept and re-rendered through
 * the terminal message visitor when the language changes.
 */
using System;
using System.Collections.Generic;
using IxneDor.Helpers;
using GALVENO.UI;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Commands;
using SolnoTix.Controls.Commands;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.UI.ViewModels;
using GALVENO.UI.ViewModels.Dialogs;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    public abstract class AsyncDialogViewModel: DialogViewModel, IAsyncViewModel
    {
        private const string SubmitButtonTextKey = "Confirmation_Submit";
        private const string CancelButtonTextKey = "Confirmation_Cancel";
        internal static readonly string ErrorTitleTextKey = "AsyncDialogView_ErrorTitle";
        private readonly ITerminalMessageVisitor _terminalMessageVisitor;
        /// <summary>
        /// Holds every Message shown so far, in arrival order, so the error text can be rebuilt in
        /// the new language when localization changes.
        /// </summary>
        private readonly List<Message> _errorMessages;

        internal static readonly string IsBusyPropertyName = PropertyName.For<AsyncDialogViewModel>(p => p.IsBusy);
        private bool _isBusy;

        internal static readonly string ErrorTitleTextPropertyName = PropertyName.For<AsyncDialogViewModel>(p => p.ErrorTitleText);

        internal static readonly string ErrorTextPropertyName = PropertyName.For<AsyncDialogViewModel>(p => p.ErrorText);
        private string _errorText;

        internal static readonly string SubmitTextPropertyName = PropertyName.For<AsyncDialogViewModel>(p => p.SubmitText);
        internal static readonly string CancelTextPropertyName = PropertyName.For<AsyncDialogViewModel>(p => p.CancelText);


        protected virtual string SubmitTextKey
        {
            get { return SubmitButtonTextKey; }
        }

        protected virtual string CancelTextKey
        {
            get { return CancelButtonTextKey; }
        }

        protected virtual string ErrorTitleKey
        {
            get { return ErrorTitleTextKey; }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            // Raising CanExecuteChanged on both commands makes the UI re-query CanSubmit and
            // OnCanCancel, so the buttons are disabled as soon as the busy flag changes.
            set
            {
                Set(ref _isBusy, value, IsBusyPropertyName);
                SubmitCommand.RaiseCanExecuteChanged();
                CancelCommand.RaiseCanExecuteChanged();
            }
        }

        public string ErrorTitleText
        {
            get { return GetString(ErrorTitleKey); }
        }

        public string ErrorText
        {
            get { return _errorText; }
            set { Set(ref _errorText, value, ErrorTextPropertyName); }
        }

        public virtual string SubmitText
        {
            get { return GetString(SubmitTextKey); }
        }

        public virtual string CancelText
        {
            get { return GetString(CancelTextKey); }
        }

        public IDelegateCommand CancelCommand { get; private set; }

        protected AsyncDialogViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator, ITerminalMessageVisitor terminalMessageVisitor)
            : base(localizationRegistry, eventAggregator)
        {
            _terminalMessageVisitor = terminalMessageVisitor;

            _errorMessages = new List<Message>();

            CancelCommand = new DelegateCommandEx(OnCancelCommand, OnCanCancel);

            DialogMinWidth = 360;
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            // This writes the field rather than the property, so the text is reset without a
            // notification before replay. Without the reset, the replayed messages would be
            // appended to the old-language text. For stored messages A and B, the result is A, a
            // newline, then B.
            _errorText = string.Empty;
            _errorMessages.ForEach(ShowErrorImpl);

            // The button captions and the title are read from the registry on each get, so these
            // notifications make bindings fetch the new-language strings.
            OnPropertyChanged(CancelTextPropertyName, SubmitTextPropertyName, ErrorTitleTextPropertyName, ErrorTextPropertyName);
        }

        protected override void OnSubmit()
        {
            ErrorText = string.Empty;
            IsBusy = true;

            // The event is published with a null payload. IsBusy stays true until a ShowError call
            // clears it.
            EventAggregator.GetEvent<AsyncFormSubmitedEvent>().Publish(null);
        }

        protected override bool CanSubmit()
        {
            return base.CanSubmit() && !IsBusy;
        }

        protected virtual void OnCancelCommand()
        {
            DialogResult = false;
        }

        private bool OnCanCancel()
        {
            return !IsBusy;
        }

        protected void ShowError(string text)
        {
            // Any error ends the busy state, which re-enables both commands.
            IsBusy = false;

            // New text is appended on a new line only when both sides are non-empty. Empty or null
            // text replaces the current value, so ShowError("") clears the error. For example,
            // ErrorText "X" plus "Y" gives "X", a newline, then "Y".
            if (!string.IsNullOrEmpty(ErrorText) && !string.IsNullOrEmpty(text))
            {
                ErrorText = ErrorText + Environment.NewLine + text;
            }
            else
            {
                ErrorText = text;
            }
        }

        public void ShowError(Message message)
        {
            // The message is recorded before it is displayed, so OnLocalizationChangedEvent can
            // replay it. The same message passed twice is stored and shown twice.
            _errorMessages.Add(message);
            ShowErrorImpl(message);
        }

        protected virtual void OnSubmitError(ApiTradeOrderResponseDTO obj)
        {
            ShowError(EventAggregator.SendRedCardNotification(obj));
        }

        protected virtual void OnSubmitError(ErrorDTO obj)
        {
            ShowError(EventAggregator.SendTradeErrorNotification(obj));
        }

        private void ShowErrorImpl(Message message)
        {
            // The visitor turns the message into display text, which then goes through the
            // appending ShowError(string) overload.
            ShowError(message.Accept(_terminalMessageVisitor));
        }
    }
}
