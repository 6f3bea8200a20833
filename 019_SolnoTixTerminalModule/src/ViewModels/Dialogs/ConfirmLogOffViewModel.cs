/*
 * Backs the log-off confirmation dialog, choosing between a plain prompt and one that warns about
 * open positions with no stop protection. The constructor seeds the account margin and the
 * position count from the current service snapshots. It then subscribes to the margin and position
 * events on the UI thread, so both stay live while the dialog is open. OnClose turns the dialog
 * answer into a ConfirmLogOffResult and drops both subscriptions. The expanded state of the
 * financial overview is read from the property registry and written back to it, so it carries over
 * between openings.
 */
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.UI;
using Prism.Events;
using System.Linq;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class ConfirmLogOffViewModel : DialogViewModel
    {
        internal const string SimpleConfirmKey = "ConfirmLogOffViewModel_Simple_Confirm";
        internal const string ExtendedConfirmKey = "ConfirmLogOffViewModel_Extended_Confirm";
        internal const string ButtonReviewKey = "ConfirmLogOffViewModel_Button_Review";
        internal const string ButtonNoKey = "Confirmation_No";

        private readonly IEventAggregator _eventAggregator;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IAccountCommands _accountCommands;
        private readonly ISession _session;
        /// <summary>
        /// Number of open positions with no stop protection, recomputed on every positions
        /// snapshot; it sets the dialog text and decides whether a "No" answer becomes Review.
        /// </summary>
        private int _positionsCountWithoutStopLimits;

        private string _text;
        public string Text
        {
            get { return _text; }
            private set { Set(ref _text, value); }
        }

        private string _closeButtonText;
        public string CloseButtonText
        {
            get { return _closeButtonText; }
            private set { Set(ref _closeButtonText, value); }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            // Set calls OnIsExpandedChanged, which stores the new value in the property registry
            // and asks for a new layout.
            set { Set(ref _isExpanded, value, OnIsExpandedChanged); }
        }

        protected override string KeyTitle
        {
            get { return "Confirmation_Header"; }
        }

        public ConfirmLogOffResult Result { get; private set; }

        public AccountViewModelBase AccountViewModel { get; }

        public IDelegateCommand FundingCommand
        {
            get { return _accountCommands.FundingCommand; }
        }

        public bool IsFundingVisible
        {
            get { return _accountCommands.IsFundingVisible; }
        }

        public bool IsFinancialOverviewVisible
        {
            get { return _session.ServerSettings.LogOutCfo; }
        }

        public ConfirmLogOffViewModel(IDataFormatter dataFormatter, IEventAggregator eventAggregator, IAccountMarginService accountMarginService,
            ILocalizationRegistry localizationRegistry, IPortfolioService portfolioService, IPropertyRegistry propertyRegistry, IAccountCommands accountCommands,
            ISession session)
            : base(localizationRegistry)
        {
            DialogMaxWidth = 400;
            DialogMinWidth = 400;

            _eventAggregator = eventAggregator;
            _propertyRegistry = propertyRegistry;
            _accountCommands = accountCommands;
            _session = session;

            // Assigns the backing field directly, so during construction the stored value is not
            // written back and no remeasure is requested.
            _isExpanded = _propertyRegistry.Properties.MiscellaneousProperties.ExpandCfo;

            AccountViewModel = new AccountViewModelBase(dataFormatter, null);
            AddModel(AccountViewModel);

            // Seeding from the current snapshots means Text, CloseButtonText and the account panel
            // have values before any event arrives.
            OnAccountMarginChanged(accountMarginService.GetAccountMargin());
            OnOpenPositionsChanging(portfolioService.GetOpenPositions());

            // Handlers run on the UI thread because they set bound properties; OnClose removes
            // both subscriptions.
            _eventAggregator.GetEvent<ActiveAccountMarginChangedEvent>().Subscribe(OnAccountMarginChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>().Subscribe(OnOpenPositionsChanging, ThreadOption.UIThread);
        }

        public override void OnClose()
        {
            base.OnClose();

            // Closing without an answer (a null DialogResult) keeps the user logged in.
            if (!DialogResult.HasValue)
            {
                Result = ConfirmLogOffResult.SkipLogout;
            }
            else if (DialogResult.Value)
            {
                Result = ConfirmLogOffResult.Logout;
            }
            else
            {
                // An explicit answer while the Review button is shown is turned into a request to
                // review the unprotected positions; otherwise "No" just cancels the log-off.
                Result = _session.ServerSettings.LogOutPositionCount && _positionsCountWithoutStopLimits > 0 ? ConfirmLogOffResult.Review : ConfirmLogOffResult.SkipLogout;
            }

            _eventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>().Unsubscribe(OnOpenPositionsChanging);
            _eventAggregator.GetEvent<ActiveAccountMarginChangedEvent>().Unsubscribe(OnAccountMarginChanged);
        }

        private void OnIsExpandedChanged()
        {
            _propertyRegistry.Properties.MiscellaneousProperties.ExpandCfo = _isExpanded;

            OnInvalidateMeasure();
        }

        private void OnOpenPositionsChanging(OpenPosition[] positions)
        {
            // For NFA-enabled accounts, a position counts as unprotected when it has no associated
            // stop order, including when AssociatedOrders itself is null; for other accounts it
            // counts when its IfDone is empty.
            _positionsCountWithoutStopLimits = positions.Count(e =>
            {
                if (_session.ActiveClientAccount.IsNfaEnabledClient)
                {
                    return e.AssociatedOrders?.Stop == null;
                }

                return e.IfDone.IsEmpty();
            });

            // Example: with LogOutPositionCount on and 3 positions of which 2 lack stops, Text
            // becomes the extended message with 2 and the close button reads Review; with 0
            // unprotected, or with the setting off, the simple message and No are shown.
            if (_session.ServerSettings.LogOutPositionCount && _positionsCountWithoutStopLimits > 0)
            {
                Text = GetString(ExtendedConfirmKey, _positionsCountWithoutStopLimits);
                CloseButtonText = GetString(ButtonReviewKey);
            }
            else
            {
                Text = GetString(SimpleConfirmKey);
                CloseButtonText = GetString(ButtonNoKey);
            }
        }

        /// <summary>
        /// Forwards each margin update to the embedded account view model.
        /// </summary>
        private void OnAccountMarginChanged(ClientAccountMarginDTO margin)
        {
            AccountViewModel.OnAccountMarginChanged(margin);
        }
    }
}
