/*
 * Drives a dialog for editing a trading profile: its name, product type, default flag and which
 * managed accounts are allocated to it. Choosing a product type marks the dialog busy, resolves
 * the trading account id and asks the advisor service to load profiles. The result arrives as a
 * ProfilesLoadedEvent on the UI thread, which rebuilds the allocated and unallocated account lists
 * and refills the two-list button controller. Submit needs a non-blank name, a product type, at
 * least one allocated account and no load in progress; it saves a Profile built from this view
 * model. OnClose detaches the event subscription and the collection handler that the constructor
 * attached.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Threading.Tasks;
    using IxneDor.Collections;
    using IxneDor.Core;
    using IxneDor.Helpers;
    using IxneDor.Interfaces.Localization;
    using SolnoTix.Enums;
    using GALVENO.UI.Core;
    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Events;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.TradingAdvisor;
    using SolnoTix.UI.ViewModels;
    using SolnoTix.UI.ViewModels.Dialogs;
    using SolnoTix.TerminalModule.Views.Docking;
    using Prism.Events;

    public class ProfileEditorViewModel : AdvancedAsyncDialogViewModel, IProfile
    {
        /// <summary>
        /// Localization keys for DataLoadingMessage: the first is shown while a load runs, the
        /// second once it ends.
        /// </summary>
        internal const string DataLoadingMessageKey = "Watchlist_MarketInfo_LoadingPrompt";
        internal const string NoDataLoadedMessageKey = "InstrumentChart_NoData";

        private readonly ISession _session;
        private readonly ITradingAdvisorService _tradingAdvisorService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Both lists are replaced on every profiles load and handed to the controller through
        /// Fill, so the empty lists passed in the constructor only seed it.
        /// </summary>
        private List<AllocatedAccount> _allocatedAccounts;
        private List<AllocatedAccount> _unallocatedAccounts;
        /// <summary>
        /// Captured in Init so that a profile which started out as default cannot have IsDefault
        /// turned off through the UI.
        /// </summary>
        private bool _isInitiallyDefault;
        private NameValuePair<ProductType> _selectedProductType;
        private NameValuePair<ProfileType> _selectedProfileType;

        private string _dataLoadingMessage;
        private string _name;
        private bool _isDefault;

        protected override string KeyTitle
        {
            get { return "ProfileEditor_Title"; }
        }

        public NameValuePair<ProductType>[] ProductTypes { get; }

        public NameValuePair<ProfileType>[] ProfileTypes { get; }

        public NameValuePair<ProductType> SelectedProductType
        {
            get { return _selectedProductType; }
            set
            {
                Set(ref _selectedProductType, value, OnSelectedProductTypeChanged);
            }
        }

        public NameValuePair<ProfileType> SelectedProfileType
        {
            get { return _selectedProfileType; }
            set
            {
                if (Set(ref _selectedProfileType, value))
                {
                    // A null selection keeps the previous ProfileType. IsDefaultEnabled depends on
                    // the selected type, so it is re-raised here.
                    ProfileType = _selectedProfileType?.Value ?? ProfileType;
                    OnPropertyChanged("IsDefaultEnabled");
                }
            }
        }

        public string DataLoadingMessage
        {
            get { return _dataLoadingMessage; }
            private set { Set(ref _dataLoadingMessage, value); }
        }

        public SelectedItemsButtonsController<AllocatedAccount> ButtonsController { get; }

        public string Name
        {
            get { return _name; }
            // Submit depends on a non-blank name, so each change re-checks CanSubmitCommand.
            set { Set(ref _name, value, () => SubmitCommand.RaiseCanExecuteChanged()); }
        }

        public int? Id { get; private set; }
        public int TradingAccountId { get; private set; }
        public ProfileType ProfileType { get; private set;}

        public bool IsDefault
        {
            get { return _isDefault; }
            set { Set(ref _isDefault, value); }
        }

        public bool IsDefaultEnabled
        {
            // Disabled when the profile was already default or when MultiAccount is selected.
            get { return !_isInitiallyDefault && SelectedProfileType.Value != ProfileType.MultiAccount; }
        }

        public override ViewType ViewType
        {
            get { return TerminalDialogViews.ProfileEditor; }
        }

        public ProfileEditorViewModel(ISession session,
            ILocalizationRegistry localizationRegistry,
            ITradingAdvisorService tradingAdvisorService,
            IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            _tradingAdvisorService = tradingAdvisorService;
            _eventAggregator = eventAggregator;
            _session = session;
            ProfileTypes = EnumHelper.GetData<ProfileType>();
            // One entry per distinct account type of the active client, so two accounts of the
            // same type give a single choice.
            ProductTypes = _session.ActiveClientAccount.TradingAccounts
                                                       .Select(e => e.AccountType)
                                                       .Distinct()
                                                       .Select(i => new NameValuePair<ProductType>(EnumHelper.GetDescription(i), i))
                                                       .ToArray();

            _allocatedAccounts = new List<AllocatedAccount>();
            _unallocatedAccounts = new List<AllocatedAccount>();

            // CanMoveLeft allows moving accounts back only when more than one is allocated and not
            // all are checked, so at least one always stays. For example, 3 allocated with 2
            // checked allows it, while 3 with 3 checked or a single allocated account does not.
            ButtonsController = new SelectedItemsButtonsController<AllocatedAccount>(_allocatedAccounts,
                                                                                     _unallocatedAccounts,
                                                                                     i => new CheckableItemModel<AllocatedAccount>(string.Empty, i))
            {
                IsAllMoveLeftVisible = false,
                CanMoveLeft = () => ButtonsController.Selected.Count > 1 && ButtonsController.Selected.Count(i => i.IsChecked) < ButtonsController.Selected.Count,
            };
            // Adding or removing allocated accounts changes whether submit is allowed.
            ButtonsController.Selected.CollectionChanged += AllocatedAccounts_CollectionChanged;

            // The handler touches bound lists and properties, so it runs on the UI thread.
            _eventAggregator.GetEvent<ProfilesLoadedEvent>()
                            .Subscribe(OnProfilesLoaded, ThreadOption.UIThread);
        }

        public void Init(Profile profile)
        {
            Id = profile.Id;
            Name = profile.Name;
            TradingAccountId = profile.TradingAccountId;
            ProfileType = profile.ProfileType;
            IsDefault = profile.IsDefault;
            // Taken after IsDefault is set, so it records the profile's original flag.
            _isInitiallyDefault = IsDefault;
            // Assigning the product type runs OnSelectedProductTypeChanged, which starts the first
            // account load for this profile.
            SelectedProductType = ProductTypes.FirstOrDefault(e => e.Value == profile.ProductType);
            // If no entry matches, the selection is null and ProfileType keeps the value assigned
            // from the profile above.
            SelectedProfileType = ProfileTypes.FirstOrDefault(e => e.Value == profile.ProfileType);
        }

        public override void OnClose()
        {
            _eventAggregator.GetEvent<ProfilesLoadedEvent>()
                            .Unsubscribe(OnProfilesLoaded);
            ButtonsController.Selected.CollectionChanged -= AllocatedAccounts_CollectionChanged;
            // Clearing the delegate drops the lambda that holds a reference to this view model.
            ButtonsController.CanMoveLeft = null;
            base.OnClose();
        }

        private void OnProfilesLoaded(Profile[] profiles)
        {
            var profile = profiles.FirstOrDefault(p => p.Id == Id);
            // When no loaded profile has this Id, the allocated list starts empty.
            _allocatedAccounts = profile?.AllocatedAccounts ?? new List<AllocatedAccount>();
            // Must run after _allocatedAccounts is replaced, because GetUnallocatedAccounts
            // excludes the ids in that list.
            _unallocatedAccounts = GetUnallocatedAccounts(_tradingAdvisorService.GetManagedAccounts()).ToList();
            IsBusy = false;
            // Setting IsBusy to false shows the no-data text first. It is cleared here only when
            // at least one account exists on either side.
            if (!_allocatedAccounts.IsEmpty() || !_unallocatedAccounts.IsEmpty())
            {
                DataLoadingMessage = string.Empty;
            }
            UpdateButtonsController();
        }

        protected override void OnIsBusyChanged()
        {
            // While busy the loading prompt shows; otherwise the no-data text, which
            // OnProfilesLoaded clears when accounts were found.
            DataLoadingMessage = IsBusy ? GetString(DataLoadingMessageKey) : GetString(NoDataLoadedMessageKey);
        }

        protected override async Task OnSubmitCommand()
        {
            // The Profile takes this view model as its IProfile together with the product type and
            // the allocated account values. DialogResult is set only after the save returns.
            await _tradingAdvisorService.SaveProfile(new Profile(this,
                                                                 SelectedProductType.Value,
                                                                 ButtonsController.Selected.Select(e => e.Value)));
            DialogResult = true;
        }

        protected override bool CanSubmitCommand()
        {
            if (!base.CanSubmitCommand())
            {
                return false;
            }
            // When ButtonsController is null, the null-conditional yields null, which is not equal
            // to false, so submit stays blocked.
            return !string.IsNullOrWhiteSpace(Name) &&
                   SelectedProductType != null &&
                   ButtonsController?.Selected.IsEmpty() == false &&
                   !IsBusy;
        }

        private void AllocatedAccounts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SubmitCommand.RaiseCanExecuteChanged();
        }

        private void OnSelectedProductTypeChanged()
        {
            IsBusy = true;
            // The id belongs to the client's trading account for the chosen product type and is
            // carried into the saved profile.
            TradingAccountId = _session.ActiveClientAccount.GetTradingAccountId(SelectedProductType.Value);
            _tradingAdvisorService.LoadProfiles();
            SubmitCommand.RaiseCanExecuteChanged();
        }

        private IEnumerable<AllocatedAccount> GetUnallocatedAccounts(IEnumerable<TradingAccount> managedClients)
        {
            var allocatedIds = _allocatedAccounts.Select(e => e.TradingAccountId).Distinct().ToArray();
            // Cast to int so it can be compared with each managed account's ProductTypeId. For
            // example, with allocated ids {5, 7} and managed accounts 5, 7 and 9 of the chosen
            // type, only account 9 becomes unallocated.
            int selectedProductType = (int)SelectedProductType.Value;
            return managedClients.Where(e => e.ProductTypeId == selectedProductType && !allocatedIds.Contains(e.TradingAccountId))
                                 .Select(managedClient => new AllocatedAccount(managedClient));
        }

        private void UpdateButtonsController()
        {
            // Refills both sides from the current lists, then re-checks submit because the
            // allocated side may now be empty.
            ButtonsController.Fill(_allocatedAccounts, _unallocatedAccounts, i => new CheckableItemModel<AllocatedAccount>(string.Empty, i));
            SubmitCommand.RaiseCanExecuteChanged();
        }
    }
}
