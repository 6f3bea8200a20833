/*
 * Paints a button as a live price tile: a template border whose background shows the price
 * direction or a closed market, an arrow glyph for the last move, and the price text. All five
 * dependency properties share one change callback, so a new price, a version bump, a flag or a
 * color set each repaints through UpdateControl. OnApplyTemplate has to run first to fetch the
 * template parts. Until it does, or while Price or MarketColors is null, a repaint does nothing.
 * UpdatePrice and IsPriceDisabled are virtual, so derived buttons can change the text and the
 * greyed-out rule.
 */
#region using

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using GALVENO.UI.Helpers;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.UI.ViewModels.Properties.Helpers;

#endregion

namespace SolnoTix.TerminalModule.Controls
{
    public class ColoredPriceButton : Button
    {
        /// <summary>
        /// UpdateControl never reads this value. Changing it only fires OnStateChanged, which
        /// forces a repaint when Price still holds the same instance. Setting the same reference
        /// again would not raise the Price callback.
        /// </summary>
        public static readonly DependencyProperty PriceVersionProperty =
            DependencyProperty.Register(
                "PriceVersion",
                typeof(int),
                typeof(ColoredPriceButton),
                new PropertyMetadata(
                    0,
                    OnStateChanged));

        public static readonly DependencyProperty PriceProperty =
            DependencyProperty.Register(
                "Price",
                typeof(PriceViewModel),
                typeof(ColoredPriceButton),
                new PropertyMetadata(
                    null,
                    OnStateChanged));

        /// <summary>
        /// Null counts as visible, because UpdateControl reads it with ?? true. Only an explicit
        /// false collapses the arrow. IsPriceHighlightVisible below follows the same rule for the
        /// border background.
        /// </summary>
        public static readonly DependencyProperty IsPriceArrowVisibleProperty =
            DependencyProperty.Register(
                "IsPriceArrowVisible",
                typeof(bool?),
                typeof(ColoredPriceButton),
                new PropertyMetadata(
                    null,
                    OnStateChanged));

        public static readonly DependencyProperty IsPriceHighlightVisibleProperty =
            DependencyProperty.Register(
                "IsPriceHighlightVisible",
                typeof(bool?),
                typeof(ColoredPriceButton),
                new PropertyMetadata(
                    null,
                    OnStateChanged));

        public static readonly DependencyProperty MarketColorsProperty =
            DependencyProperty.Register(
                "MarketColors",
                typeof(MarketPropertyInfo),
                typeof(ColoredPriceButton),
                new PropertyMetadata(null, OnStateChanged));

        /// <summary>
        /// This is the background used when the highlight is switched off. It is built once and
        /// shared by every instance.
        /// </summary>
        private static readonly SolidColorBrush TransparentBrush = 
            ColorHelper.ToBrush(System.Drawing.Color.Transparent);

        private Border _border;
        private TextBlock _runArrow;
        private TextBlock _txtPrice;

        public int PriceVersion
        {
            get { return (int) GetValue(PriceVersionProperty); }
            set { SetValue(PriceVersionProperty, value); }
        }

        public PriceViewModel Price
        {
            get { return (PriceViewModel) GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }

        public bool? IsPriceArrowVisible
        {
            get { return (bool?) GetValue(IsPriceArrowVisibleProperty); }
            set { SetValue(IsPriceArrowVisibleProperty, value); }
        }

        public bool? IsPriceHighlightVisible
        {
            get { return (bool?) GetValue(IsPriceHighlightVisibleProperty); }
            set { SetValue(IsPriceHighlightVisibleProperty, value); }
        }

        public MarketPropertyInfo MarketColors
        {
            get { return (MarketPropertyInfo) GetValue(MarketColorsProperty); }
            set { SetValue(MarketColorsProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Template parts are found by name. A missing part, or one of another type, leaves its
            // field null.
            this._border = this.GetTemplateChild("Border") as Border;
            this._runArrow = this.GetTemplateChild("textArrow") as TextBlock;
            this._txtPrice = this.GetTemplateChild("txtPrice") as TextBlock;

            if (this._runArrow != null)
            {
                // Placeholder text, shown until a repaint with a real price replaces it.
                this._runArrow.Text = "▲";
            }
            if (this._txtPrice != null)
            {
                this._txtPrice.Text = "0.000000";
            }

            // Paints right away, because callbacks for Price or MarketColors set before the
            // template existed returned early at the null-part check.
            this.UpdateControl();
        }

        protected virtual void UpdatePrice(PriceViewModel price)
        {
            // Called only from UpdateControl, after a non-null price has been confirmed. It writes
            // the view model's PriceValue string as it is.
            this._txtPrice.Text = price.PriceValue;
        }

        protected virtual bool IsPriceDisabled(PriceViewModel price)
        {
            // A price counts as disabled when its market is closed or the price itself is flagged
            // disabled. Either case turns the border to ClosedMarketColor in UpdateControl.
            return price.IsMarketStatusClosed || price.IsDisabledPrice;
        }

        private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Shared callback for every property of this class. The cast skips any sender that is
            // not a ColoredPriceButton.
            var dialog = d as ColoredPriceButton;
            dialog?.UpdateControl();
        }

        private void UpdateControl()
        {
            // The parts are null before OnApplyTemplate. Price and MarketColors come from bindings
            // that may arrive in any order, so each is checked separately.
            if (this._runArrow == null || this._border == null)
            {
                return;
            }

            var currentPrice = this.Price;
            var marketColors = this.MarketColors;

            if (currentPrice == null || marketColors == null)
            {
                return;
            }

            // Example: with the flag null and IsMovedUp true, the arrow is visible and shows ▲ in
            // ArrowUpColor. With the flag false, the arrow is collapsed and its glyph and color
            // stay as last set.
            if (this.IsPriceArrowVisible ?? true)
            {
                this._runArrow.Visibility = Visibility.Visible;

                this._runArrow.Foreground = currentPrice.IsMovedUp ? marketColors.ArrowUpColor.Brush : marketColors.ArrowDownColor.Brush;
                this._runArrow.Text = currentPrice.IsMovedUp ? "▲" : "▼";
            }
            else
            {
                this._runArrow.Visibility = Visibility.Collapsed;
            }

            if (this.IsPriceHighlightVisible ?? true)
            {
                // A closed market wins over direction: a disabled price gets ClosedMarketColor
                // even if it has just moved up.
                if(this.IsPriceDisabled(currentPrice))
                {
                    this._border.Background = marketColors.ClosedMarketColor.Brush;
                }
                else
                {
                    this._border.Background = currentPrice.IsMovedUp ? marketColors.PriceUpColor.Brush : marketColors.PriceDownColor.Brush;
                }
            }
            else
            {
                this._border.Background = TransparentBrush;
            }

            // The text is written after the colors, and it is written even when both the arrow and
            // the highlight are hidden.
            this.UpdatePrice(currentPrice);
        }

    }
}
