/*
 * Pending orders grid settings: a highlight method flag and four order colours on top of the
 * common grid settings. Init assigns fresh ColorModel instances from two static default colours.
 * It runs at construction and on reset, so the colour properties are set before
 * CanRestoreDefaultsCommand reads them. Saving writes the four colours and the flag after the base
 * elements. Restoring reads the colours through GetColor and the flag through GetBool.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using SolnoTix.UI.ViewModels.Properties;
using Prism.Events;
using System.Windows.Media;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public class PendingOrdersPropertyViewModel : CommonGridPropertyViewModel<PendingOrdersPropertyAdapterViewModel>
    {
        #region Constants

        private const string EntryLimitColorKey = "EntryLimitColor";
        private const string EntryStopColorKey = "EntryStopColor";
        private const string LimitColorKey = "LimitColor";
        private const string StopColorKey = "StopColor";
        private const string IsDefaultHighlightMethodKey = "IsDefaultHighlightMethod";
        /// <summary>
        /// Default for both the stop and limit colours, and the value CanRestoreDefaultsCommand
        /// compares them against.
        /// </summary>
        private static readonly Color StopLimitColor = Colors.Yellow;
        /// <summary>
        /// Default for both entry colours, built from RGB components.
        /// </summary>
        private static readonly Color EntryStopLimitColor = Color.FromRgb(191, 215, 191);

        #endregion

        #region Fields

        /// <summary>
        /// Starts true, matching SetDefaultState, but RestoreState falls back to false when the
        /// element is missing.
        /// </summary>
        private bool _isDefaultHighlightMethod = true;

        private ColorModel _entryLimitColor;
        private ColorModel _entryStopColor;
        private ColorModel _limitColor;
        private ColorModel _stopColor;

        #endregion

        #region Procerties

        public bool IsDefaultHighlightMethod
        {
            get { return _isDefaultHighlightMethod; }
            set { Set(ref _isDefaultHighlightMethod, value, IsDefaultHighlightMethodKey); }
        }

        public ColorModel EntryLimitColor
        {
            get { return _entryLimitColor; }
            set { Set(ref _entryLimitColor, value, EntryLimitColorKey); }
        }

        public ColorModel EntryStopColor
        {
            get { return _entryStopColor; }
            set { Set(ref _entryStopColor, value, EntryStopColorKey); }
        }

        public ColorModel LimitColor
        {
            get { return _limitColor; }
            set { Set(ref _limitColor, value, LimitColorKey); }
        }

        public ColorModel StopColor
        {
            get { return _stopColor; }
            set { Set(ref _stopColor, value, StopColorKey); }
        }

        #endregion

        #region Construction

        public PendingOrdersPropertyViewModel(
            IInteractionService interactionService,
            IGridSettingService gridSettingService,
            IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
            // Fills the four colour properties so none is null when CanRestoreDefaultsCommand
            // dereferences them.
            Init();
        }
        #endregion

        #region Method

        protected override bool CanRestoreDefaultsCommand()
        {
            // Compares each colour's Color against its default. For example, a stop colour changed
            // away from yellow enables Restore Defaults even when the base check is false.
            // IsDefaultHighlightMethod is not part of this check.
            return base.CanRestoreDefaultsCommand()
                   || StopColor.Color != StopLimitColor
                   || LimitColor.Color != StopLimitColor
                   || EntryLimitColor.Color != EntryStopLimitColor
                   || EntryStopColor.Color != EntryStopLimitColor;
        }

        public override void SetDefaultState()
        {
            IsDefaultHighlightMethod = true;
            // Init creates new ColorModel instances rather than altering the existing ones, so
            // each colour property is assigned a new object.
            Init();

            base.SetDefaultState();
        }

        protected override void GetState(PropertiesState document)
        {
            base.GetState(document);

            document.AddElement(EntryLimitColorKey, EntryLimitColor);
            document.AddElement(EntryStopColorKey, EntryStopColor);
            document.AddElement(LimitColorKey, LimitColor);
            document.AddElement(StopColorKey, StopColor);
            document.AddElement(IsDefaultHighlightMethodKey, IsDefaultHighlightMethod);
        }

        protected override void RestoreState(PropertiesState document)
        {
            base.RestoreState(document);

            // Each colour is replaced by whatever GetColor returns for its key, with no fallback
            // argument of the kind the flag has.
            EntryLimitColor = document.GetColor(EntryLimitColorKey);
            EntryStopColor = document.GetColor(EntryStopColorKey);
            LimitColor = document.GetColor(LimitColorKey);
            StopColor = document.GetColor(StopColorKey);

            document.GetBool(value => { IsDefaultHighlightMethod = value; }, IsDefaultHighlightMethodKey, false);
        }

        private void Init()
        {
            // Stop and limit share one default, entry limit and entry stop the other, each wrapped
            // in its own ColorModel.
            StopColor = new ColorModel(StopLimitColor);
            LimitColor = new ColorModel(StopLimitColor);
            EntryLimitColor = new ColorModel(EntryStopLimitColor);
            EntryStopColor = new ColorModel(EntryStopLimitColor);
        }

        #endregion
    }
}
