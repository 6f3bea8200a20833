/*
 * Keeps the latest margin snapshot for each trading account and republishes the margin of the
 * session's current account as ActiveAccountMarginChangedEvent. Snapshots arrive from the
 * streaming AccountMarginChangedEvent or from AddAccountMargin, and each one overwrites the
 * earlier one for the same account id. Start must run before streaming updates, account switches
 * and logouts are handled, and Stop detaches the same three handlers. On logout the cache is
 * emptied and an empty snapshot is published.
 */
namespace SolnoTix.Services.Portfolio
{
    using System;
    using System.Collections.Concurrent;
    using System.Reflection;

    using IxneDor.Logging;
    using GALVENO.Services.Core;
    using GALVENO.UI.Events;

    using Prism.Events;

    using SolnoTix.Services.Events;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.Queues.Mappers.DataObjects;
    using SolnoTix.Services.SessionManagement;

    public sealed class AccountMarginService : RunnableServiceBase, IAccountMarginService
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ISession _session;

        private readonly ActiveAccountMarginChangedEvent _activeAccountMarginChangedEvent;

        /// <summary>
        /// Keyed by TradingAccountId; each key holds only the newest DTO received for that account.
        /// </summary>
        private readonly ConcurrentDictionary<int, ClientAccountMarginDTO> _accountsInformation =
            new ConcurrentDictionary<int, ClientAccountMarginDTO>();

        public AccountMarginService(
            ILogger logger,
            IEventAggregator eventAggregator,
            ISession session)
            : base(logger)
        {
            this._eventAggregator = eventAggregator;
            this._session = session;
            _activeAccountMarginChangedEvent = eventAggregator.GetEvent<ActiveAccountMarginChangedEvent>();
        }

        public void AddAccountMargin(ClientAccountMarginDTO dto)
        {
            this.OnAccountMarginChanged(dto);
        }

        public ClientAccountMarginDTO GetAccountMargin()
        {
            // A session without a trading account id looks up key 0; a missing entry yields the
            // shared ClientAccountMarginDTO.Empty rather than null.
            this._accountsInformation.TryGetValue(this._session.TradingAccountId ?? 0, out ClientAccountMarginDTO dto);
            return dto ?? ClientAccountMarginDTO.Empty;
        }

        public override void Start()
        {
            this._eventAggregator.GetEvent<ClientAccountChangedEvent>()
                .Subscribe(this.OnClientAccountChanged);

            this._eventAggregator.GetEvent<Streaming.Events.AccountMarginChangedEvent>()
                .Subscribe(this.OnAccountMarginChanged);

            this._eventAggregator.GetEvent<SessionStatusChangedEvent>()
                .Subscribe(this.OnSessionStatusChanged);
        }

        public override void Stop()
        {
            this._eventAggregator.GetEvent<ClientAccountChangedEvent>()
                .Unsubscribe(this.OnClientAccountChanged);

            this._eventAggregator.GetEvent<Streaming.Events.AccountMarginChangedEvent>()
                .Unsubscribe(this.OnAccountMarginChanged);

            this._eventAggregator.GetEvent<SessionStatusChangedEvent>()
                .Unsubscribe(this.OnSessionStatusChanged);
        }

        private void OnClientAccountChanged(EventArgs args)
        {
            // Publishes the cached entry for the newly selected account, or Empty if nothing has
            // been streamed for it yet.
            this.NotifyOnAccountMarginChanged();
        }

        private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {
            // Only a change to LoggedOut clears the cache; all other status changes are ignored.
            if (args.NewStatus != SessionStatus.LoggedOut)
            {
                return;
            }

            this._accountsInformation.Clear();
            this.NotifyOnAccountMarginChanged();
        }

        private void OnAccountMarginChanged(ClientAccountMarginDTO args)
        {
            // The incoming DTO replaces any stored one for its account even while logged out, but
            // it is published only when logged in and the account counts as current.
            this._accountsInformation.AddOrUpdate(args.TradingAccountId, args, (i, dto) => args);
            if (this._session.Status != SessionStatus.LoggedOut && this.IsCurrentAccountChanged(args))
            {
                this.NotifyOnAccountMarginChanged();
            }
        }

        private bool IsCurrentAccountChanged(ClientAccountMarginDTO args)
        {
            // With a single account every update counts as current, yet the published value is
            // still looked up by the session's account id rather than taken from args.
            var isMultipleAccounts = this._session.ServerSettings?.MultipleAccounts ?? false;

            if (isMultipleAccounts)
            {
                return (this._session.TradingAccountId ?? 0) == args.TradingAccountId;
            }

            return true;
        }

        private void NotifyOnAccountMarginChanged()
        {
            this._activeAccountMarginChangedEvent.Publish(this.GetAccountMargin());
        }
    }
}
