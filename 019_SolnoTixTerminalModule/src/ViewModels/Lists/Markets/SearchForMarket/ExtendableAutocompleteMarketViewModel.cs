/*
 * Builds the market autocomplete list with at most 20 markets and, when more markets matched, a
 * localized "more" entry with value -1 at the end; on a language change that entry is relabeled.
 */
using System;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services.Time;
using SolnoTix.Interfaces;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets.SearchForMarket
{
    internal class ExtendableAutocompleteMarketViewModel : AutocompleteMarketViewModel
    {
        internal const string MoreTextKey = "SearchForMarket_More";
        private const int MaximumItemCount = 20;

        public ExtendableAutocompleteMarketViewModel(ILocalizationRegistry localizationRegistry, ITradingApiService tradingApiService, ISession session, 
            IMarketsService marketsService, ILogger logger, IDispatcherTimer dispatcherTimer, ITagFilterBuilder tagFilterBuilder) 
            : base(localizationRegistry, tradingApiService, session, marketsService, logger, dispatcherTimer, tagFilterBuilder)
        {
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // The list is longer than 20 only when FillAutoComplete appended the "more" entry, so
            // index 20 is that entry. For example, 25 markets give 20 rows plus the "more" row at
            // index 20.
            if (AutoComplete.Length <= MaximumItemCount)
            {
                return;
            }
            AutoComplete[MaximumItemCount].Name = GetString(MoreTextKey);
            OnPropertyChanged("AutoComplete");
        }

        internal override void FillAutoComplete(IMarketBaseInfo[] markets)
        {
            var itemModels = markets.Select(e => new NameValuePair<int>(e.Name, e.MarketId)).Take(MaximumItemCount);

            if (markets.Length > MaximumItemCount)
            {
                // The extra entry carries -1 instead of a market id, and it is added only when
                // more than 20 markets matched.
                itemModels = itemModels.Concat(new NameValuePair<int>(GetString(MoreTextKey), -1));
            }
            AutoComplete = itemModels.ToArray();
        }
    }
}
