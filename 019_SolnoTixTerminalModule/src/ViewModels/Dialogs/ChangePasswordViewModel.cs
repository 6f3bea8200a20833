/*
 * Drives a change-password dialog with old, new and confirmation fields. The fields are validated
 * through IDataErrorInfo, and the same rules gate the submit command. Every change to a password
 * field re-evaluates whether Submit and Clear can run. Submitting calls the trading API. A failure
 * flags the old password as invalid and shows a failure message. A success either closes the
 * dialog, when CloseOnSuccess is set, or clears the form and shows a success message.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    using System.ComponentModel;
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.Commands;
    using GALVENO.UI.Interfaces;
    using SolnoTix.Services.Server.Clients;
    using SolnoTix.TerminalModule.Views.Docking;
    using Prism.Events;
    using System.Threading.Tasks;
    using IxneDor.Helpers;
    
    public sealed class ChangePasswordViewModel : AdvancedAsyncDialogViewModel, IDataErrorInfo
    {
        private readonly ITradingApiService _tradingApiService;

        private const string DialogTitleKey = "ChangePassword_ChangeYourPassword";

        internal const string ChangePasswordSuccessKey = "ChangePassword_Change_Success";

        internal const string ChangePasswordFailureKey = "ChangePassword_Change_Failure";

        internal const string IncorrectPasswordErrorKey = "ChangePassword_IncorrectPassword";

        /// <summary>
        /// New passwords must be 8 to 15 characters after trimming (see MinPasswordLength and
        /// ValidatePassword).
        /// </summary>
        private const int MaxPasswordLength = 15;

        internal const int InvalidCredentialsCode = 4010;

        private const int MinPasswordLength = 8;

        /// <summary>
        /// Set after a rejected change; the indexer reports it as the error on the OldPassword
        /// field.
        /// </summary>
        private bool _isInvalidCredentials;

        /// <summary>
        /// When true, a successful change closes the dialog with DialogResult true instead of
        /// clearing the form and showing a success message.
        /// </summary>
        public bool CloseOnSuccess { get; set; }
		
        private string _oldPassword;

        public string OldPassword
        {
            get { return _oldPassword; }
            set { Set(ref _oldPassword, value, "OldPassword"); }
        }

        private string _newPassword;

        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                // The confirmation check compares both fields, so editing one re-raises the other
                // and the view re-queries its error too.
                if (Set(ref _newPassword, value, "NewPassword"))
                {
                    OnPropertyChanged(() => ConfirmNewPassword);
                }
            }
        }

        private string _confirmNewPassword;

        public string ConfirmNewPassword
        {
            get { return _confirmNewPassword; }
            set
            {
                if (Set(ref _confirmNewPassword, value, "ConfirmNewPassword"))
                {
                    OnPropertyChanged(() => NewPassword);
                }
            }
        }

        private string _statusMessage;

        public string StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                Set(ref _statusMessage, value, "StatusMessage");
                // Runs after every assignment, including null from ClearStatusMessage, even when
                // the value has not changed.
                OnInvalidateMeasure();
            }
        }

        protected override string KeyTitle
        {
            get { return DialogTitleKey; }
        }

        public override GALVENO.UI.Core.ViewType ViewType
        {
            get { return TerminalDialogViews.ChangePassword; }
        }

        public IDelegateCommand ClearCommand { get; }

        public ChangePasswordViewModel(ITradingApiService tradingApiService, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator) : base(localizationRegistry, eventAggregator)
        {
            _tradingApiService = tradingApiService;
            ClearCommand = new DelegateCommandEx(OnClearCommand, CanClear);
        }	

        /// <summary>
        /// Drops the invalid-credentials flag and clears the status message together, so the
        /// OldPassword error and the failure text disappear at once.
        /// </summary>
        public void ResetIsInvalidCredentials()
        {
            ChangeIsInvalidCredentials(false);
            ClearStatusMessage();
        }

        public void ClearStatusMessage()
        {
            StatusMessage = null;
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);

            // Only the three password fields affect CanSubmitCommand and CanClear, so only they
            // refresh both commands. ChangeIsInvalidCredentials also raises OldPassword, so it
            // refreshes them too.
            if (args.PropertyName.Or(() => NewPassword, () => OldPassword, () => ConfirmNewPassword))
            {
                SubmitCommand.RaiseCanExecuteChanged();
                ClearCommand.RaiseCanExecuteChanged();
            }
        }

        protected override async Task OnSubmitCommand()
        {
            // A false result from the service is treated as wrong credentials: the failure text is
            // shown and the OldPassword field is marked in error.
            if (!await _tradingApiService.ChangePassword(OldPassword, NewPassword))
            {
                StatusMessage = GetString(ChangePasswordFailureKey);
                ChangeIsInvalidCredentials(true);
                return;
            }
            if (CloseOnSuccess)
            {
                DialogResult = true;
                return;
            }
            // OnClearCommand sets StatusMessage to null, so the success message has to be assigned
            // after it.
            OnClearCommand();
            StatusMessage = GetString(ChangePasswordSuccessKey);
        }

        private void OnClearCommand()
        {
            NewPassword = null;
            OldPassword = null;
            ConfirmNewPassword = null;
            ChangeIsInvalidCredentials(false);
            StatusMessage = null;
            
        }

        private bool CanClear()
        {
            // Clear is enabled while any one of the three fields holds text.
            return NewPassword.IsNotEmpty() || OldPassword.IsNotEmpty() || ConfirmNewPassword.IsNotEmpty();
        }

        protected override bool CanSubmitCommand()
        {
            // OldPassword is not part of this check. The confirmation mismatch is only checked
            // once the new password itself is valid.
            string error = ValidatePassword(NewPassword) ?? ValidateConfirmation();

            return base.CanSubmitCommand() && (error == null);
        }

        #region IDataErrorInfo
        /// <summary>
        /// The indexer returns localized text rather than keys. Every rule uses the same
        /// IncorrectPasswordErrorKey, so the fields share one message.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                string error = null;
                if (columnName == "OldPassword")
                {
                    // The old password is not format-checked here; it shows an error only after
                    // the server has rejected it.
                    error = _isInvalidCredentials ? IncorrectPasswordErrorKey : null;
                }
                else if (columnName == "NewPassword")
                {
                    error = ValidatePassword(NewPassword);
                }
                else if (columnName == "ConfirmNewPassword")
                {
                    // The confirmation must pass the same length rule and also equal NewPassword
                    // exactly, untrimmed.
                    error = ValidatePassword(ConfirmNewPassword) ?? ValidateConfirmation();
                }
                if (error != null)
                {
                    return GetString(error);
                }
                return null;
            }
        }

        string IDataErrorInfo.Error
        {
            get { return null; }
        }
        #endregion

        #region private
        private static string ValidatePassword(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return IncorrectPasswordErrorKey;
            }
            // Length is measured on the trimmed text. For example, "  abcdefg  " trims to 7
            // characters and fails, while "abcdefgh" gives 8 and passes.
            var len = text.Trim().Length;
            if (len < MinPasswordLength || len > MaxPasswordLength)
            {
                return IncorrectPasswordErrorKey;
            }
            return null;
        }

        private string ValidateConfirmation()
        {
            // Ordinal string comparison, so two nulls count as a match. A null field is already
            // rejected by ValidatePassword.
            if (ConfirmNewPassword != NewPassword)
            {
                return IncorrectPasswordErrorKey;
            }
            return null;
        }

        private void ChangeIsInvalidCredentials(bool newValue)
        {
            _isInvalidCredentials = newValue;
            // Raising OldPassword makes the view re-read its IDataErrorInfo error and, through the
            // OnPropertyChanged override, refreshes both commands.
            OnPropertyChanged(() => OldPassword);
        }
        #endregion
    }
}
