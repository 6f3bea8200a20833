/*
 * Holds a grid's appearance settings (header font, text font, row color and alternate row color)
 * and saves and loads them by string key through a PropertiesState document. It also exposes the
 * row and alternate brushes the view binds to. When no color is chosen, a brush falls back to the
 * grid setting service's theme brush, and a theme-change event re-raises both brush notifications
 * so bindings pick up the new defaults. Null in all four settings is the default state. Restore
 * first asks for confirmation through RestoreDefault, then resets the grid's column state, lets
 * the caller adjust it and applies it again to the view.
 */
using System;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.ViewModels.Properties;
using System.Windows.Media;
using Prism.Events;
using GALVENO.UI.GridView;
using GALVENO.UI.Services;
using GALVENO.UI.Events;
using GALVENO.UI.Workspaces;
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.Controls;

namespace SolnoTix.UI.ViewModels.Properties
{
    public abstract class CommonGridPropertyViewModel<T> : EditablePropertyViewModelBase<T>, ICommonGridPropertyViewModel
         where T : PropertyAdapterViewModel
    {
        /// <summary>
        /// Names raised for the two computed brush properties, which have no setter, so a change to
        /// their color or to the theme must announce them explicitly.
        /// </summary>
        private static readonly string RowBrushPropertyName = "RowBrush";
        private static readonly string AlternateBrushPropertyName = "AlternateBrush";

        #region Private constants

        /// <summary>
        /// Keys under which each value is written in GetState and read in RestoreState; both
        /// methods must use the same key for a value, or saved settings are not found again.
        /// </summary>
        private const string HeaderFontKey = "HeaderFont";
        private const string TextFontKey = "TextFont";
        private const string RowColorKey = "RowColor";
        private const string AlternateColorKey = "AlternateColor";

        #endregion

        #region Private fields

        private FontModel _headerFont;
        private FontModel _textFont;
        private ColorModel _alternateColor;
        private ColorModel _rowColor;

        #endregion

        #region Protected fields

        protected IGridSettingService GridSettingService { get; private set; }

        #endregion

        #region Public properties

        public FontModel HeaderFont
        {
            get
            {
                return _headerFont;
            }
            set
            {
                Set(ref _headerFont, value, HeaderFontKey);
            }
        }

        public FontModel TextFont
        {
            get
            {
                return _textFont;
            }
            set
            {
                Set(ref _textFont, value, TextFontKey);
            }
        }

        public ColorModel AlternateColor
        {
            get
            {
                return _alternateColor;
            }
            set
            {
                // AlternateBrush is announced only when Set reports a change, because its value is
                // derived from this color.
                if (Set(ref _alternateColor, value, AlternateColorKey))
                {
                    OnPropertyChanged(AlternateBrushPropertyName);
                }
            }
        }

        public Brush AlternateBrush
        {
            get
            {
                // A null color means no user choice, so the theme's alternating row brush is
                // returned instead.
                if (AlternateColor != null)
                {
                    return AlternateColor.Brush;
                }

                return DefaultAlternateBrush;
            }
        }

        protected Brush DefaultAlternateBrush
        {
            get
            {
                return GridSettingService.GridSetting.AlternatingRowColor;
            }
        }

        protected Brush DefaultRowBrush
        {
            get
            {
                return GridSettingService.GridSetting.RowColor;
            }
        }

        public ColorModel RowColor
        {
            get
            {
                return _rowColor;
            }
            set
            {
                if (Set(ref _rowColor, value, RowColorKey))
                {
                    OnPropertyChanged(RowBrushPropertyName);
                }
            }
        }

        public Brush RowBrush
        {
            get
            {
                if (RowColor != null)
                {
                    return RowColor.Brush;
                }

                return DefaultRowBrush;
            }
        }

        #endregion

        protected CommonGridPropertyViewModel(IInteractionService interactionService, IGridSettingService gridSettingService, IEventAggregator eventAggregator)
            : base(interactionService)
        {
            GridSettingService = gridSettingService;
            // Routes theme changes to OnThemeChange so brushes that resolve to theme defaults are
            // refreshed.
            eventAggregator.GetEvent<AfterThemeChangedEvent>().Subscribe(OnThemeChange);
        }

        #region ICommonGridPropertyViewModel Members

        public void Restore(IGridAware gridAware, IGridView gridView, SetDefaultGridState setDefaultGridState)
        {
            // If the user declines the confirmation, neither the properties nor the grid state are
            // touched.
            if (!RestoreDefault())
            {
                return;
            }

            // The state is taken off the owner while it is reset and customised, and assigned back
            // only after both steps are done.
            GridState gridState = gridAware.GridState;
            gridAware.GridState = null;

            // Column defaults are built from the view's current columns; the optional
            // setDefaultGridState callback can then adjust them before the state is reattached.
            gridState.SetDefault(gridView.Columns);

            if (setDefaultGridState != null)
            {
                setDefaultGridState(gridState, gridView);
            }

            gridAware.GridState = gridState;
            // After the restore, no column stays frozen and all columns are sized to fit.
            gridView.FrozenColumnCount = 0;
            gridView.SizeAllColumnsFitCommand.Execute();
        }

        #endregion

        #region Protected Methods

        protected virtual void OnThemeChange(object obj)
        {
            // Both brushes are re-raised on every theme change, even when a custom color is set
            // and the brush itself will not change.
            OnPropertyChanged(RowBrushPropertyName, AlternateBrushPropertyName);
        }

        protected override bool CanRestoreDefaultsCommand()
        {
            // Enabled as soon as any of the four settings differs from its null default.
            return RowColor != null || AlternateColor != null || HeaderFont != null || TextFont != null;
        }

        public override void SetDefaultState()
        {
            // Assigning through the properties raises change notifications, including the brush
            // notifications when a color was previously set.
            RowColor = null;
            AlternateColor = null;
            HeaderFont = null;
            TextFont = null;
        }

        protected override void RestoreState(PropertiesState document)
        {
            HeaderFont = document.GetFont(HeaderFontKey);
            TextFont = document.GetFont(TextFontKey);
            RowColor = document.GetColor(RowColorKey);
            AlternateColor = document.GetColor(AlternateColorKey);
        }

        protected override void GetState(PropertiesState document)
        {
            document.AddElement(HeaderFontKey, HeaderFont);
            document.AddElement(TextFontKey, TextFont);
            document.AddElement(RowColorKey, RowColor);
            document.AddElement(AlternateColorKey, AlternateColor);
        }

        #endregion
    }
}
