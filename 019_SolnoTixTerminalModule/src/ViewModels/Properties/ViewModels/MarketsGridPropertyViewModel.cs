/*
 * Grid property model for market lists that adds two visibility flags, one for price arrows and
 * one for price highlighting, on top of the common grid settings. Defaults, restore-defaults
 * availability, saving and restoring each extend the base behaviour with these two flags under
 * their own keys.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public class MarketsGridPropertyViewModel<T> : CommonGridPropertyViewModel<T>, IMarketsGridPropertyViewModel where T : PropertyAdapterViewModel
    {
        #region Constants

        /// <summary>
        /// Element names used by GetState and RestoreState and passed to Set; the two flag keys are
        /// the ones read and written here.
        /// </summary>
        private const string ArrowUpColorKey = "ArrowUpColor";
        private const string ArrowDownColorKey = "ArrowDownColor";
        private const string PriceUpColorKey = "PriceUpColor";
        private const string PriceDownColorKey = "PriceDownColor";
        private const string ClosedMarketColorKey = "ClosedMarketColor";
        private const string IsPriceArrowVisibleKey = "IsPriceArrowVisible";
        private const string IsPriceHighlightVisibleKey = "IsPriceHighlightVisible";

        private const string DefaultArrowUpColor = "#FFFFFFFF";
        private const string DefaultArrowDownColor = "#FF000000";
        private const string DefaultPriceUpColor = "#FF5272CF";
        private const string DefaultPriceDownColor = "#FFDF4D4B";
        private const string DefaultClosedMarketColor = "#FFA0A0A0";

        #endregion

        #region	Properties

        /// <summary>
        /// Starts true, matching SetDefaultState; both flags being true is the state the
        /// restore-defaults check treats as default.
        /// </summary>
        private bool _isPriceArrowVisible = true;
        public bool IsPriceArrowVisible
        {
            get { return _isPriceArrowVisible; }
            set { Set(ref _isPriceArrowVisible, value, IsPriceArrowVisibleKey); }
        }

        private bool _isPriceHighlightVisible = true;
        public bool IsPriceHighlightVisible
        {
            get { return _isPriceHighlightVisible; }
            set { Set(ref _isPriceHighlightVisible, value, IsPriceHighlightVisibleKey); }
        }

        #endregion

        #region Construction

        public MarketsGridPropertyViewModel(
            IInteractionService interactionService,
            IGridSettingService gridSettingService,
            IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Restore Defaults is offered when the base reports a difference or either flag is off.
        /// For example, hiding only the arrows enables it even when the base check returns false.
        /// </summary>
        protected override bool CanRestoreDefaultsCommand()
        {
            return base.CanRestoreDefaultsCommand() || !IsPriceArrowVisible || !IsPriceHighlightVisible;
        }

        public override void SetDefaultState()
        {
            IsPriceArrowVisible = true;
            IsPriceHighlightVisible = true;

            base.SetDefaultState();
        }

        protected override void GetState(PropertiesState document)
        {
            // The base writes its elements first and the two flags follow under their keys.
            base.GetState(document);

            document.AddElement(IsPriceArrowVisibleKey, IsPriceArrowVisible);
            document.AddElement(IsPriceHighlightVisibleKey, IsPriceHighlightVisible);
        }

        protected override void RestoreState(PropertiesState document)
        {
            base.RestoreState(document);

            // Missing elements fall back to false, so a document saved without these flags
            // restores both as hidden, unlike the true defaults.
            document.GetBool(value => { IsPriceArrowVisible = value; }, IsPriceArrowVisibleKey, false);
            document.GetBool(value => { IsPriceHighlightVisible = value; }, IsPriceHighlightVisibleKey, false);
        }

        #endregion
    }
}
