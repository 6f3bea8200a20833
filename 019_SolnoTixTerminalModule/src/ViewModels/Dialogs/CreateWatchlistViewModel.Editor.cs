/*
 * Lets the user build a watchlist from a set of instruments shown as checkable items, keeping only
 * the checked ones. Naming, the duplicate check, saving and opening the result are handled by the
 * base dialog.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using SolnoTix.UI.ViewModels;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Markets;
using SolnoTix.TerminalModule.Views.Docking;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class CreateWatchlistViewModel : CreateWatchlistViewModelBase
    {
        private IEnumerable<CheckableItemModel<int>> _instruments;

        /// <summary>
        /// Each item's Value is a market id; the view is expected to fill this list before submit.
        /// </summary>
        public IEnumerable<CheckableItemModel<int>> Instruments
        {
            get { return _instruments; }
            set { Set(ref _instruments, value); }
        }

        public override ViewType ViewType
        {
            get { return TerminalDialogViews.CreateWatchlist; }
        }

        public CreateWatchlistViewModel(ILocalizationRegistry localizationRegistry,
            IInteractionService interactionService, ITerminalDockingService dockingService,
            IWatchlistService watchlistService) : base(localizationRegistry, interactionService, dockingService,
                watchlistService)
        {
        }

        protected override Watchlist GetWatchlist()
        {
            // Each checked item becomes one watchlist item carrying its market id, and unchecked
            // items are dropped.
            var watchlistItems =
                Instruments.Where(item => item.IsChecked)
                    .Select(item => new ApiClientAccountWatchlistItemDTO {MarketId = item.Value})
                    .ToArray();
            // Unlike the base version, the name is passed through as entered, without trimming.
            return new Watchlist { Name = Name, Items = watchlistItems };
        }
    }
}
