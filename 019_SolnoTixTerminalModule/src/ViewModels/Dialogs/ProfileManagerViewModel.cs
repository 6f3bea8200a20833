/*
 * Lists the trading-advisor profiles of the active client account for one chosen product type and
 * lets the user create or edit them. Choosing a product type sets the busy flag and asks the
 * advisor service to reload profiles. The result arrives later through a ProfilesLoadedEvent
 * handled on the UI thread. That handler clears the busy flag, refills the list with the
 * non-assisted profiles of that product type and restores the previous selection by id. The busy
 * flag drives the loading message and whether both commands are available. OnLoad picks the
 * product type of the active trading account, which starts the first load, and OnClose
 * unsubscribes from the event.
 */
using System.Linq;
using IxneDor;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using IxneDor.Tasks;
using SolnoTix.Enums;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Views;
using SolnoTix.TerminalModule.Views.Dialogs;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class ProfileManagerViewModel : ListViewModel<ProfileViewModel>
    {
        #region Definitions

        /// <summary>
        /// Localization keys read by OnIsBusyChanged: the first is shown while profiles load, the
        /// second once loading has ended.
        /// </summary>
        internal const string DataLoadingMessageKey = "Watchlist_MarketInfo_LoadingPrompt";

        internal const string NoDataLoadedMessageKey = "InstrumentChart_NoData";

        #endregion

        #region Data members

        private readonly ISession _session;
        private readonly ITradingAdvisorService _tradingAdvisorService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IInteractionService _interactionService;

        private NameValuePair<ProductType> _selectedProductType;
        private bool _isBusy;
        private string _dataLoadingMessage;
        private ObservableCollectionEx<AllocatedAccount> _allocatedAccounts;

        #endregion

        #region Properties

        /// <summary>
        /// Looked up again on each read from SelectedProductType.Value, with no null check, so it
        /// is only used once a product type is chosen, which CanCreateProfileCommand requires.
        /// </summary>
        private int SelectedTradingAccountId => _session.ActiveClientAccount.GetTradingAccountId(SelectedProductType.Value);

        public NameValuePair<ProductType>[] ProductTypes { get; }

        public NameValuePair<ProductType> SelectedProductType
        {
            get { return _selectedProductType; }
            // Each change of product type triggers a profile reload through
            // OnSelectedProductTypeChanged.
            set { Set(ref _selectedProductType, value, OnSelectedProductTypeChanged); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            // Changing the busy flag updates DataLoadingMessage and makes both commands check
            // again whether they can run.
            set { Set(ref _isBusy, value, OnIsBusyChanged); }
        }

        public string DataLoadingMessage
        {
            get { return _dataLoadingMessage; }
            protected set { Set(ref _dataLoadingMessage, value); }
        }

        public ObservableCollectionEx<AllocatedAccount> AllocatedAccounts
        {
            get { return _allocatedAccounts; }
            private set { Set(ref _allocatedAccounts, value); }
        }

        public IDelegateCommand CreateProfileCommand { get; }

        public IDelegateCommand EditSelectedProfileCommand { get; }

        #endregion

        #region Construction

        public ProfileManagerViewModel(
            IInteractionService interactionService,
            ISession session,
            ILocalizationRegistry localizationRegistry,
            ITradingAdvisorService tradingAdvisorService,
            IEventAggregator eventAggregator) : base(localizationRegistry, eventAggregator)
        {
            CreateProfileCommand = new DelegateCommandEx(OnCreateProfileCommand, CanCreateProfileCommand);
            EditSelectedProfileCommand = new DelegateCommandEx(OnEditProfileCommand, CanEditSelectedProfileCommand);
            _tradingAdvisorService = tradingAdvisorService;
            _eventAggregator = eventAggregator;
            _session = session;
            _interactionService = interactionService;

            AllocatedAccounts = new ObservableCollectionEx<AllocatedAccount>();

            // Profiles reach this view-model only through this event. ThreadOption.UIThread lets
            // the handler change the bound collections directly. The subscription is removed in
            // OnClose.
            _eventAggregator.GetEvent<ProfilesLoadedEvent>().Subscribe(OnProfilesLoaded, ThreadOption.UIThread);

            // Builds one entry per distinct account type among the client's trading accounts,
            // labelled with its enum description. For example, two trading accounts of the same
            // type produce a single entry.
            ProductTypes = _session
                .ActiveClientAccount
                .TradingAccounts
                .Select(e => e.AccountType)
                .Distinct()
                .Select(i => new NameValuePair<ProductType>(EnumHelper.GetDescription(i), i))
                .ToArray();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Creation is blocked while a load is running and until a product type is chosen, because
        /// the new profile needs both the product type and the trading account id derived from it.
        /// </summary>
        private bool CanCreateProfileCommand() => !IsBusy && SelectedProductType != null;

        private void OnCreateProfileCommand()
        {
            // The new profile is marked as default when the list is empty or holds only
            // CitWithTradeServer profiles. For example, an empty list gives true, and one profile
            // of any other type gives false.
            var isDefault = Items.IsEmpty() || Items.All(p => p.Value.ProfileType == ProfileType.CitWithTradeServer);

            _interactionService.ShowDialog<ProfileEditorView, ProfileEditorViewModel>(model =>
            {
                model.Init(new Profile(
                    SelectedTradingAccountId,
                    SelectedProductType.Value,
                    isDefault));
            });
        }

        /// <summary>
        /// Defers to the selected row's own edit command. No selection, or an assisted profile,
        /// therefore disables editing here as well.
        /// </summary>
        private bool CanEditSelectedProfileCommand() => SelectedItem?.EditProfileCommand.CanExecute() == true;

        private void OnEditProfileCommand()
        {
            SelectedItem?.EditProfileCommand.Execute();
        }

        #endregion

        public override void OnClose()
        {
            base.OnClose();

            // Unsubscribing keeps later profile loads from refilling a closed dialog.
            _eventAggregator.GetEvent<ProfilesLoadedEvent>().Unsubscribe(OnProfilesLoaded);
        }

        #region Event Handling

        private void OnProfilesLoaded(Profile[] profiles)
        {
            // The busy flag is cleared before the product-type check, so the commands are
            // re-checked even when the result is then ignored.
            IsBusy = false;

            if (SelectedProductType == null) return;

            // The selected profile's id is captured before Fill replaces the items, so the same
            // profile can be selected again afterwards.
            var currentId = SelectedItem?.Value?.Id;

            // Leaves out null profiles, assisted profiles and profiles of other product types.
            // Each remaining profile gets a ProfileViewModel that shares this dialog's services.
            Items.Fill(
                profiles
                .Where(p => p != null && !p.IsAssisted && p.ProductType == SelectedProductType.Value)
                .Select(profile => new ProfileViewModel(profile, _interactionService, _tradingAdvisorService)));

            // Reselects the profile with the saved id. If no item has that id, the first item is
            // chosen, and an empty list leaves the selection null.
            SelectedItem = Items.FirstOrDefault(e => e.Value.Id == currentId) ?? Items.FirstOrDefault();

            // Raised again after the list changes, so create availability is re-checked even if
            // IsBusy was already false.
            CreateProfileCommand.RaiseCanExecuteChanged();
        }

        public override void OnLoad()
        {
            base.OnLoad();

            // Preselects the product type of the active trading account, and assigning it starts
            // the first load. If no entry matches, the value is null, so creation stays disabled
            // and loaded profiles are ignored.
            SelectedProductType = ProductTypes.FirstOrDefault(e => e.Value == _session.ActiveTradingAccount.AccountType);
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();

            if (SelectedItem == null) return;

            // The allocated accounts are copied into a new collection rather than refilled, so
            // bindings see a property change. The edit command is then re-checked for the new row.
            AllocatedAccounts = new ObservableCollectionEx<AllocatedAccount>(SelectedItem.Value.AllocatedAccounts);
            EditSelectedProfileCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Property Event Handling

        private void OnSelectedProductTypeChanged()
        {
            // Busy is set before the load is requested, and OnProfilesLoaded clears it when the
            // event arrives.
            IsBusy = true;

            _tradingAdvisorService.LoadProfiles();
        }

        protected virtual void OnIsBusyChanged()
        {
            DataLoadingMessage = _isBusy
                ? GetString(DataLoadingMessageKey)
                : GetString(NoDataLoadedMessageKey);

            EditSelectedProfileCommand.RaiseCanExecuteChanged();
            CreateProfileCommand.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
