using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services.Time;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// View model for autocomplete in search of auto suggestion.
    /// </summary>
    public class AutoCompleteViewModel : AutocompleteMarketViewModel
    {
        /// <summary>
        /// The selected market identifier.
        /// </summary>
        private int? _selectedMarketId;

        /// <summary>
        /// Gets or sets the selected market identifier.
        /// </summary>
        /// <value>
        /// The selected market identifier.
        /// </value>
        public int? SelectedMarketId
        {
            get { return _selectedMarketId; }
            set { Set(ref _selectedMarketId, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoCompleteViewModel" /> class
        /// </summary>
        /// <param name="localizationRegistry">The Localization Registry.</param>
        /// <param name="tradingApiService">The trading api service.</param>
        /// <param name="session">The current session</param>
        /// <param name="marketsService">Market service.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="dispatcherTimer">The background Timer.</param>
        /// <param name="tagFilterBuilder">The tag filter builder</param>
        public AutoCompleteViewModel(ILocalizationRegistry localizationRegistry, ITradingApiService tradingApiService, ISession session, IMarketsService marketsService, ILogger logger, IDispatcherTimer dispatcherTimer, ITagFilterBuilder tagFilterBuilder)
            : base(localizationRegistry, tradingApiService, session, marketsService, logger, dispatcherTimer, tagFilterBuilder)
        {
        }
        
        /// <summary>
        /// Called when mask has changed.
        /// </summary>
        protected override void OnMaskChanged()
        {
            // SelectedMarketId itself is not changed here, only re-announced, so bindings re-read
            // it before the base class reacts to the new mask.
            OnPropertyChanged("SelectedMarketId");
            base.OnMaskChanged();
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            // Base clearing runs first, then the selection is dropped so no market id survives a
            // cleared search.
            SelectedMarketId = null;
        }
    }
}
