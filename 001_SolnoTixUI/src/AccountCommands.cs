/*
 * Builds the account-related commands and visibility flags that a view binds to. Each web-page
 * command comes from CreateUrlCommand: it opens the URL that the URL service builds for its
 * UrlType, and it is enabled only while logged in and while that URL can be built. The matching
 * Is...Visible properties check only whether the URL can be built. Login opens the login dialog,
 * and logout is handed to the login flow manager. All change notifications come from
 * UpdateCommandStates, which runs when a UrlsChangedEvent is published, so bound flags and command
 * states are re-read only then.
 */
namespace SolnoTix.UI
{
    using System;
    using IxneDor.Core;
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.Commands;
    using GALVENO.UI.Interfaces;
    using Prism.Events;
    using SolnoTix.Services.Info;
    using SolnoTix.UI.Views.Dialogs;
    using SolnoTix.UI.ViewModels.Dialogs;
    using GALVENO.Services.CiPrism;
    using SolnoTix.Controls.Commands;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.SessionManagement;

    public class AccountCommands : ObjectBase, IAccountCommands
    {
        /// <summary>
        /// Localization keys; CreateUrlCommand stores each one on its command's Action property.
        /// </summary>
        private const string AdvantageWebKey = "AdvantageWeb_Title";
        private const string ChangePasswordKey = "ChangePassword_Title";
        private const string UpdateDetailsKey = "UpdateDetails_Title";
        private const string FundingKey = "Funding_Title";
        private const string WithdrawalKey = "Withdrawal_Title";
        private const string ViewStatementsKey = "ViewStatements_Title";
        private const string ChatKey = "Chat_Title";
        private const string TwoFactorAuthenticationKey = "TwoFactorAuthentication_TwoFactorAuthentication";
        private const string TermsAndConditionsKey = "TermsAndConditions_Title";
        private const string AllLiveAccKey = "AddLiveAcc_Title";
        /// <summary>
        /// Supplies the login status read by IsLoggedIn, by the login and logout commands and by
        /// every URL command's can-execute check.
        /// </summary>
        protected readonly ISession Session;
        protected IUrlService UrlService { get; }
        protected IInteractionService InteractionService { get; }
        protected ILoginFlowManager LoginFlowManager { get; }
        public bool IsViewTermsVisible => UrlService.CanCreateUrl(UrlType.TermsAndConditions);
        /// <summary>
        /// Needs both a buildable URL and a logged-on account flagged for 2FA; the null-conditional
        /// chain gives false instead of throwing when the session or the account is null.
        /// </summary>
        public bool IsTwoFactorAuthenticationVisible => UrlService.CanCreateUrl(UrlType.TwoFactorAuthentication) &&
                                                        Session?.LogonClientAccount?.Is2FaEnabledAo == true;
        public bool IsChangePasswordVisible => UrlService.CanCreateUrl(UrlType.ChangePassword);
        public bool IsUpdateDetailsVisible => UrlService.CanCreateUrl(UrlType.UpdateDetails);
        public bool IsFundingVisible => UrlService.CanCreateUrl(UrlType.Funding);
        public bool IsWithdrawalVisible => UrlService.CanCreateUrl(UrlType.Withdrawal);
        public bool IsViewStatementsVisible => UrlService.CanCreateUrl(UrlType.ViewStatements);
        public bool IsOnlineChatVisible => UrlService.CanCreateUrl(UrlType.OnlineChat);
        public bool IsAdvantageWebVisible => UrlService.CanCreateUrl(UrlType.AdvantageWeb);
        /// <summary>
        /// Tests for LoggedIn exactly, so every other status value reads as not logged in.
        /// </summary>
        public bool IsLoggedIn => Session.Status == SessionStatus.LoggedIn;
        public bool IsAddLiveAccVisible => UrlService.CanCreateUrl(UrlType.AddLiveAcc);

        public IDelegateCommand ViewTermsCommand { get; }
        public IDelegateCommand AccountInformationCommand { get; set; }
        public IDelegateCommand ChangePasswordCommand { get; protected set; }
        public IDelegateCommand UpdateDetailsCommand { get; }
        public IDelegateCommand FundingCommand { get; }
        public IDelegateCommand WithdrawalCommand { get; }
        public IDelegateCommand ViewStatementsCommand { get; protected set; }
        public IDelegateCommand OnlineChatCommand { get; }
        public IDelegateCommand LoginCommand { get; }
        public IDelegateCommand LogoutCommand { get; }
        public IDelegateCommand AdvantageWebCommand { get; protected set; }
        public IDelegateCommand TwoFactorAuthenticationCommand { get; set; }
        public IDelegateCommand AddLiveAccCommand { get; protected set; }

        public AccountCommands(IUrlService urlService, IInteractionService interactionService, IEventAggregator eventAggregator,
            ILoginFlowManager loginFlowManager, ISession session)
        {
            UrlService = urlService;
            InteractionService = interactionService;
            LoginFlowManager = loginFlowManager;
            Session = session;

            // Each URL command captures its own UrlType, so its URL is built when the command
            // executes, from the service's state at that moment, not at construction.
            AdvantageWebCommand = CreateUrlCommand(AdvantageWebKey, UrlType.AdvantageWeb);
            ChangePasswordCommand = CreateUrlCommand(ChangePasswordKey, UrlType.ChangePassword);
            FundingCommand = CreateUrlCommand(FundingKey, UrlType.Funding);
            ViewTermsCommand = CreateUrlCommand(TermsAndConditionsKey, UrlType.TermsAndConditions);
            OnlineChatCommand = CreateUrlCommand(ChatKey, UrlType.OnlineChat);
            TwoFactorAuthenticationCommand = CreateUrlCommand(TwoFactorAuthenticationKey, UrlType.TwoFactorAuthentication);
            UpdateDetailsCommand = CreateUrlCommand(UpdateDetailsKey, UrlType.UpdateDetails);
            ViewStatementsCommand = CreateUrlCommand(ViewStatementsKey, UrlType.ViewStatements);
            WithdrawalCommand = CreateUrlCommand(WithdrawalKey, UrlType.Withdrawal);
            AddLiveAccCommand = CreateUrlCommand(AllLiveAccKey, UrlType.AddLiveAcc);

            // Login is enabled only for status LoggedOut and logout only for LoggedIn, so for any
            // other status value both are disabled.
            LoginCommand = new DelegateCommandEx(OnLoginCommand, () => Session.Status == SessionStatus.LoggedOut);
            LogoutCommand = new DelegateCommandEx(OnLogoutCommand, () => IsLoggedIn);

            // This subscription is the only trigger for UpdateCommandStates here; without it,
            // bound flags and command states would keep the values read at first binding.
            eventAggregator.GetEvent<UrlsChangedEvent>().Subscribe(OnUrlsChanged);
        }

        protected virtual void OnLoginCommand()
        {
            InteractionService.ShowDialog<LoginView, LoginViewModel>(null);
        }

        protected virtual void OnLogoutCommand()
        {
            LoginFlowManager.Logout(false);
        }

        private void OnUrlsChanged(EventArgs e)
        {
            UpdateCommandStates();
        }

        /// <summary>
        /// Raises PropertyChanged for every visibility flag plus IsLoggedIn, then CanExecuteChanged
        /// for every command, because all of their checks read the same URL service and session. A
        /// new URL command or flag must be added to both lists, or its bound state goes stale;
        /// derived classes can override this to refresh their own members.
        /// </summary>
        protected virtual void UpdateCommandStates()
        {
            OnPropertyChanged(new string[]
            {
                nameof(IsChangePasswordVisible),
                nameof(IsFundingVisible),
                nameof(IsUpdateDetailsVisible),
                nameof(IsViewStatementsVisible),
                nameof(IsViewTermsVisible),
                nameof(IsWithdrawalVisible),
                nameof(IsLoggedIn),
                nameof(IsAdvantageWebVisible),
                nameof(IsOnlineChatVisible),
                nameof(IsTwoFactorAuthenticationVisible),
                nameof(IsAddLiveAccVisible)
            });
            LoginCommand.RaiseCanExecuteChanged();
            LogoutCommand.RaiseCanExecuteChanged();
            ChangePasswordCommand.RaiseCanExecuteChanged();
            UpdateDetailsCommand.RaiseCanExecuteChanged();
            FundingCommand.RaiseCanExecuteChanged();
            WithdrawalCommand.RaiseCanExecuteChanged();
            ViewStatementsCommand.RaiseCanExecuteChanged();
            AdvantageWebCommand.RaiseCanExecuteChanged();
            OnlineChatCommand.RaiseCanExecuteChanged();
            TwoFactorAuthenticationCommand.RaiseCanExecuteChanged();
            ViewTermsCommand.RaiseCanExecuteChanged();
            AddLiveAccCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Example: CreateUrlCommand(FundingKey, UrlType.Funding) gives a command that is disabled
        /// until the user is logged in and a Funding URL can be built. When executed, it asks the
        /// interaction service to show UrlService.CreateUrl(UrlType.Funding). The key is only
        /// stored on Action and plays no part in executing the command.
        /// </summary>
        protected IDelegateCommand CreateUrlCommand(string key, UrlType urlType)
        {
            var cmd = new DelegateCommandEx(() => InteractionService.ShowUrl(UrlService.CreateUrl(urlType))
                , () => IsLoggedIn && UrlService.CanCreateUrl(urlType));
            cmd.Action = key;
            return cmd;
        }
    }
}
