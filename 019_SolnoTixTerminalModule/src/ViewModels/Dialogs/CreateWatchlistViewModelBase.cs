/*
 * Dialog base for creating a named watchlist. Submit first rejects a name that matches an existing
 * watchlist, then adds the watchlist returned by GetWatchlist through the watchlist service. It
 * then opens a docked Watchlist panel bound to the new id and closes with a true result.
 * Subclasses override GetWatchlist to add content. Changes to both Name and the busy flag
 * re-evaluate whether submit is allowed.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Markets;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.Views.Docking;
using System;
using System.Linq;
using GALVENO.Services;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class CreateWatchlistViewModelBase : DialogViewModel
    {
        internal const string WatchlistAlreadyExistsKey = "Watchlist_AlreadyExists";

        private readonly IInteractionService _interactionService;
        private readonly ITerminalDockingService _dockingService;
        private readonly IWatchlistService _watchlistService;
        private string _name;
        private bool _isBusy;

        protected override string KeyTitle
        {
            get { return "CreateWatchlist_Title"; }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                Set(ref _name, value);
                // Submit availability depends on the name, so it is re-checked on every edit.
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                Set(ref _isBusy, value);
                // Toggling busy disables or re-enables submit while a save is running.
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        public CreateWatchlistViewModelBase(ILocalizationRegistry localizationRegistry, IInteractionService interactionService, ITerminalDockingService dockingService, IWatchlistService watchlistService) : base(localizationRegistry)
        {
            _interactionService = interactionService;
            _dockingService = dockingService;
            _watchlistService = watchlistService;
        }

        /// <summary>
        /// This is async void, so only the ValidateException handled below is caught here. The
        /// duplicate check runs before anything is saved.
        /// </summary>
        protected override async void OnSubmit()
        {
            if (IsWatchlistNameExists())
            {
                _interactionService.ShowInfoBox(WatchlistAlreadyExistsKey);
                return;
            }
            IsBusy = true;
            try
            {
                // Add returns the new watchlist's id, which is used to open the matching panel.
                var watchlistId = await _watchlistService.Add(GetWatchlist());
                // The panel state carries the id so the opened view shows the watchlist just
                // created.
                var panelInfo = new PanelInfo(TerminalViews.Watchlist) { State = new WatchlistState { WatchlistId = watchlistId } };
                _dockingService.OpenView(panelInfo);
                IsBusy = false;
                DialogResult = true;
            }
            catch (ValidateException e)
            {
                _interactionService.ShowValidation(e);
                // On validation failure the dialog stays open, and busy is cleared so the user can
                // correct the input and retry.
                IsBusy = false;
            }
        }
 
        protected override bool CanSubmit()
        {
            // Names that are empty or whitespace only keep submit disabled, as does an operation
            // in progress.
            return base.CanSubmit() && !IsBusy && !string.IsNullOrWhiteSpace(Name);
        }

        protected virtual Watchlist GetWatchlist()
        {
            // Surrounding spaces are removed: "  Daily " is saved as "Daily".
            return new Watchlist { Name = Name.Trim() };
        }

        protected override void OnError(ErrorDTO error)
        {
            // Clears busy before the base error handling so submit becomes available again.
            IsBusy = false;
            base.OnError(error);
        }

        private bool IsWatchlistNameExists()
        {
            // Compares the name exactly as typed, untrimmed and case-sensitive, against every
            // existing watchlist name.
            return _watchlistService.GetWatchlists().Any(o => o.Name == Name);
        }
    }
}
