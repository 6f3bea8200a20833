using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using SolnoTix.Services.Events;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.SessionManagement;
using SolnoTix.UI.ViewModels;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// The account details panel: a grid of the active account's margin figures, kept up to date
    /// from the account margin events and emptied on log-out.
    /// </summary>
    public abstract class AccountDetailsViewModelBase : GridViewModel<AccountViewModelBase>
    {
        /// <summary>
        /// Shows the margin known now and subscribes to its changes and to the session status.
        /// </summary>
        protected AccountDetailsViewModelBase(
            IDataFormatter dataFormatter,
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            IAccountMarginService accountMarginService)
            : base(localizationRegistry, eventAggregator)
        {
            this.Account = new AccountViewModelBase(dataFormatter, null);
            this.Items.Add(this.Account);

            var margin = accountMarginService.GetAccountMargin();
            if (margin != null)
            {
                this.Account.OnAccountMarginChanged(margin);
            }

            this.EventAggregator.GetEvent<ActiveAccountMarginChangedEvent>().Subscribe(this.OnAccountMarginChanged, ThreadOption.UIThread);
            this.EventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(this.OnSessionStatusChange, ThreadOption.UIThread);
        }

        /// <summary>
        /// Gets the figures of the active account (the grid's only row).
        /// </summary>
        public AccountViewModelBase Account { get; }

        /// <inheritdoc />
        public override string GridId => "AccountDetails";

        /// <summary>
        /// Called on every session status change; log-out clears the figures.
        /// </summary>
        protected virtual void OnSessionStatusChange(SessionStatusChangedEventArgs args)
        {
            if (args.NewStatus == SessionStatus.LoggedOut)
            {
                this.Account.OnAccountMarginChanged(ClientAccountMarginDTO.Empty);
            }
        }

        /// <summary>
        /// Stops listening to the margin and session events.
        /// </summary>
        public override void OnClose()
        {
            this.EventAggregator.GetEvent<ActiveAccountMarginChangedEvent>().Unsubscribe(this.OnAccountMarginChanged);
            this.EventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(this.OnSessionStatusChange);
            base.OnClose();
        }

        private void OnAccountMarginChanged(ClientAccountMarginDTO margin)
        {
            this.Account.OnAccountMarginChanged(margin);
        }
    }
}
