using System.Windows.Media;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Services;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists;
using SolnoTix.UI.ViewModels.Properties;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Properties
{
    /// <summary>
    /// Implements the <see cref="CommonGridPropertyViewModel{TClass,TState}"/> for <see cref="OpenPositionsPropertyAdapterViewModel"/>.
    /// </summary>
    public class OpenPositionsPropertyViewModel : CommonGridPropertyViewModel<OpenPositionsPropertyAdapterViewModel>
    {
        /// <summary>
        /// These names must match the computed brush properties exactly, because the colour setters
        /// and the theme handler raise change notifications under them, and that is how bound rows
        /// and text get redrawn.
        /// </summary>
        private const string NegativeBrushPropertyName = nameof(NegativeBrush);
        private const string PositiveBrushPropertyName = nameof(PositiveBrush);
        private const string PositiveTextBrushPropertyName = nameof(PositiveTextBrush);
        private const string NegativeTextBrushPropertyName = nameof(NegativeTextBrush);

        /// <summary>
        /// These keys serve as both the change-notification names and the element names in the
        /// saved PropertiesState. Renaming one changes the key under which earlier saved state is
        /// read back.
        /// </summary>
        private const string PositivePlColorKey = nameof(PositivePlColor);
        private const string NegativePlColorKey = nameof(NegativePlColor);
        private const string PositivePlTextColorKey = nameof(PositivePlTextColor);
        private const string NegativePlTextColorKey = nameof(NegativePlTextColor);
        private const string IsDefaultHighlightMethodKey = nameof(IsDefaultHighlightMethod);

        #region fields

        /// <summary>
        /// A null colour model means "no user colour". The matching brush then falls back to the
        /// grid default, so null is a valid stored state and not an error.
        /// </summary>
        private ColorModel _positivePlColor;
        private ColorModel _negativePlColor;
        private ColorModel _positivePlTextColor;
        private ColorModel _negativePlTextColor;

        private bool _isDefaultHighlightMethod = true;

        #endregion fields

        #region IsDefaultHighlightMethod

        /// <summary>
        /// Gets and sets whether the default highlight method is used. This is saved in the users' preferences
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is default highlight method; otherwise, <c>false</c>.
        /// </value>
        public bool IsDefaultHighlightMethod
        {
            get => _isDefaultHighlightMethod;
            set => Set(ref _isDefaultHighlightMethod, value, IsDefaultHighlightMethodKey);
        }

        #endregion IsDefaultHighlightMethod

        #region PositivePlColor

        /// <summary>
        /// Gets or sets the color model of the positive plcolor.
        /// </summary>
        /// <value>
        /// The color model of the positive plcolor.
        /// </value>
        public ColorModel PositivePlColor
        {
            get => _positivePlColor;
            set
            {
                // Set returns true only when the value actually changed. The dependent brush is
                // therefore re-announced only on a real change, which keeps bindings from
                // refreshing needlessly.
                if (Set(ref _positivePlColor, value, PositivePlColorKey))
                {
                    OnPropertyChanged(PositiveBrushPropertyName);
                }
            }
        }

        #endregion PositivePlColor
        
        #region NegativePlColor

        /// <summary>
        /// Gets or sets the color model of the negative plcolor.
        /// </summary>
        /// <value>
        /// The color model of the negative plcolor.
        /// </value>
        public ColorModel NegativePlColor
        {
            get => _negativePlColor;
            set
            {
                if (Set(ref _negativePlColor, value, NegativePlColorKey))
                {
                    OnPropertyChanged(NegativeBrushPropertyName);
                }
            }
        }

        #endregion NegativePlColor

        #region NegativeDefaultBrush

        /// <summary>
        /// Gets the default alternate brush.
        /// </summary>
        /// <value>
        /// The default alternate brush.
        /// </value>
        public Brush DefaultNegativeBrush => DefaultAlternateBrush;

        #endregion NegativeDefaultBrush

        #region PositiveDefaultBrush

        /// <summary>
        /// Gets the default row brush.
        /// </summary>
        /// <value>
        /// The default row brush.
        /// </value>
        public Brush DefaultPositiveBrush => DefaultRowBrush;

        #endregion PositiveDefaultBrush

        #region NegativeBrush

        /// <summary>
        /// Gets the negative brush.
        /// </summary>
        /// <value>
        /// The negative brush.
        /// </value>
        public Brush NegativeBrush => GetBrush(DefaultNegativeBrush, NegativePlColor);

        #endregion NegativeBrush

        #region PositiveBrush

        /// <summary>
        /// Gets the positive brush.
        /// </summary>
        /// <value>
        /// The positive brush.
        /// </value>
        public Brush PositiveBrush => GetBrush(DefaultPositiveBrush, PositivePlColor);

        #endregion PositiveBrush

        #region PositivePlTextColor

        /// <summary>
        /// Gets or sets the color model of the positive PL text color.
        /// </summary>
        /// <value>
        /// The color model of the positive PL color.
        /// </value>
        public ColorModel PositivePlTextColor
        {
            get => _positivePlTextColor;
            set
            {
                if (Set(ref _positivePlTextColor, value, PositivePlTextColorKey))
                {
                    OnPropertyChanged(PositiveTextBrushPropertyName);
                }
            }
        }

        #endregion PositivePlTextColor

        #region NegativePlTextColor

        /// <summary>
        /// Gets or sets the color model of the negative PL text color.
        /// </summary>
        /// <value>
        /// The color model of the negative PL color.
        /// </value>
        public ColorModel NegativePlTextColor
        {
            get => _negativePlTextColor;
            set
            {
                if (Set(ref _negativePlTextColor, value, NegativePlTextColorKey))
                {
                    OnPropertyChanged(NegativeTextBrushPropertyName);
                }
            }
        }

        #endregion NegativePlTextColor

        #region DefaultTextBrush

        /// <summary>
        /// Gets the default text brush.
        /// </summary>
        /// <value>
        /// The default text brush.
        /// </value>
        public Brush DefaultTextBrush => GridSettingService.GridSetting.RowFont.Brush;

        #endregion DefaultTextBrush

        #region NegativeTextBrush

        /// <summary>
        /// Gets the negativetext brush.
        /// </summary>
        /// <value>
        /// The negative text brush.
        /// </value>
        public Brush NegativeTextBrush => GetBrush(DefaultTextBrush, NegativePlTextColor);

        #endregion NegativeTextBrush

        #region PositiveTextBrush

        /// <summary>
        /// Gets the positive text brush.
        /// </summary>
        /// <value>
        /// The positive text brush.
        /// </value>
        public Brush PositiveTextBrush => GetBrush(DefaultTextBrush, PositivePlTextColor);

        #endregion PositiveTextBrush

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenPositionsPropertyViewModel"/> class.
        /// </summary>
        /// <param name="interactionService">The interaction service.</param>
        /// <param name="gridSettingService">The grid setting service.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        public OpenPositionsPropertyViewModel(IInteractionService interactionService, IGridSettingService gridSettingService, IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }

        /// <summary>
        /// Called when [theme change].
        /// </summary>
        /// <param name="obj">The Theme change event arguments.</param>
        protected override void OnThemeChange(object obj)
        {
            // The default brushes come from the current grid theme. All four computed brushes are
            // re-announced so that rows with no user colour pick up the new theme defaults.
            OnPropertyChanged(PositiveBrushPropertyName, NegativeBrushPropertyName, PositiveTextBrushPropertyName, NegativeTextBrushPropertyName);
            base.OnThemeChange(obj);
        }

        /// <summary>
        /// Determines whether this instance can restore defaults.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can restore defaults; otherwise, <c>false</c>.
        /// </returns>
        protected override bool CanRestoreDefaultsCommand() => base.CanRestoreDefaultsCommand() || NegativePlColor != null || PositivePlColor != null || NegativePlTextColor != null || PositivePlTextColor != null;

        /// <summary>
        /// Sets the default state of the class.
        /// </summary>
        public override void SetDefaultState()
        {
            // Every colour is cleared to null rather than set to a default brush. This keeps the
            // brushes following the theme, and it also lets CanRestoreDefaultsCommand report false
            // again.
            IsDefaultHighlightMethod = true;
            NegativePlColor = null;
            PositivePlColor = null;
            NegativePlTextColor = null;
            PositivePlTextColor = null;

            base.SetDefaultState();
        }

        /// <summary>
        /// Gets the state of the class.
        /// </summary>
        /// <param name="document">The document.</param>
        protected override void GetState(PropertiesState document)
        {             
            // The base state is written first, and the class-specific entries are added after it.
            // Null colour models are stored as they are and come back as null on restore.
            base.GetState(document);
            document.AddElement(PositivePlColorKey, PositivePlColor);
            document.AddElement(NegativePlColorKey, NegativePlColor);
            document.AddElement(IsDefaultHighlightMethodKey, IsDefaultHighlightMethod);
            document.AddElement(PositivePlTextColorKey, PositivePlTextColor);            
            document.AddElement(NegativePlTextColorKey, NegativePlTextColor);
        }

        /// <summary>
        /// Restores the state of the class.
        /// </summary>
        /// <param name="document">The document.</param>
        protected override void RestoreState(PropertiesState document)
        {
            base.RestoreState(document);
            // Each colour is assigned through its property setter, so a restore also raises the
            // brush change notifications.
            PositivePlColor = document.GetColor(PositivePlColorKey);
            NegativePlColor = document.GetColor(NegativePlColorKey);
            PositivePlTextColor = document.GetColor(PositivePlTextColorKey);
            NegativePlTextColor = document.GetColor(NegativePlTextColorKey);

            // If the key is absent from the document, IsDefaultHighlightMethod is read as false,
            // not true. State saved before this key existed therefore turns the default highlight
            // off.
            document.GetBool(value => IsDefaultHighlightMethod = value, IsDefaultHighlightMethodKey, false);
        }

        /// <summary>
        /// The user colour wins when one is set. For example, PositivePlColor null gives
        /// DefaultRowBrush, and a set colour gives that colour's brush.
        /// </summary>
        private static Brush GetBrush(Brush defaultBrush, ColorModel colorModel)
        {
            return colorModel?.Brush ?? defaultBrush;
        }
    }
}
