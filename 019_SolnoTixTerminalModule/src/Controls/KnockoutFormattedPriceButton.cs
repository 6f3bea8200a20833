/*
 * The arrow color, border background, outline and text color all come from one rule,
 * IsHighlightedBox, which compares IsBuyPrice with IsKnockoutUp. Every dependency property routes
 * through OnStateChanged to UpdateControl. That method paints the arrow, then the border, then
 * calls UpdatePrice for the text. UpdatePrice switches between a three-part split display and a
 * single no-wrap string, depending on the price's FxFormattingEnabled. Nothing is painted until
 * the template parts, Price and MarketColors are all available.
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
    /// <summary>
    /// Price box for one knockout side. The side that matches the knockout direction is
    /// highlighted, and a closed market is greyed out. It is repainted on any change of price,
    /// version, arrow, side, highlight flags or MarketColors.
    /// </summary>
    public class KnockoutFormattedPriceButton : Button
    {
        /// <summary>
        /// UpdateControl never reads this value. Changing it only triggers a repaint, which covers
        /// a PriceViewModel instance that was updated in place and so raises no Price callback.
        /// </summary>
        public static readonly DependencyProperty PriceVersionProperty =
            DependencyProperty.Register(
                "PriceVersion",
                typeof(int),
                typeof(KnockoutFormattedPriceButton),
                new PropertyMetadata(
                    0,
                    OnStateChanged));

        public static readonly DependencyProperty PriceProperty =
            DependencyProperty.Register(
                "Price",
                typeof(PriceViewModel),
                typeof(KnockoutFormattedPriceButton),
                new PropertyMetadata(
                    null,
                    OnStateChanged));

        /// <summary>
        /// Null counts as visible, because UpdateControl reads it with ?? true.
        /// IsPriceHighlightVisible follows the same rule for the border background.
        /// </summary>
        public static readonly DependencyProperty IsPriceArrowVisibleProperty =
            DependencyProperty.Register(
                "IsPriceArrowVisible",
                typeof(bool?),
                typeof(KnockoutFormattedPriceButton),
                new PropertyMetadata(
                    null,
                    OnStateChanged));

        /// <summary>
        /// IsKnockoutUp and IsBuyPrice are compared by IsHighlightedBox. Flipping either one swaps
        /// the box between the highlighted style and the unselected style.
        /// </summary>
        public static readonly DependencyProperty IsKnockoutUpProperty =
            DependencyProperty.Register(
                "IsKnockoutUp",
                typeof(bool),
                typeof(KnockoutFormattedPriceButton),
                new PropertyMetadata(
                    false,
                    OnStateChanged));

        public static readonly DependencyProperty IsBuyPriceProperty =
            DependencyProperty.Register(
                "IsBuyPrice",
                typeof(bool),
                typeof(KnockoutFormattedPriceButton),
                new PropertyMetadata(
                    false,
                    OnStateChanged));

        public static readonly DependencyProperty IsPriceHighlightVisibleProperty =
            DependencyProperty.Register(
                "IsPriceHighlightVisible",
                typeof(bool?),
                typeof(KnockoutFormattedPriceButton),
                new PropertyMetadata(
                    null,
                    OnStateChanged));

        public static readonly DependencyProperty MarketColorsProperty =
            DependencyProperty.Register(
                "MarketColors",
                typeof(MarketPropertyInfo),
                typeof(KnockoutFormattedPriceButton),
                new PropertyMetadata(null, OnStateChanged));

        /// <summary>
        /// This is the background used when the highlight is switched off. It is built once and
        /// shared by every instance.
        /// </summary>
        private static readonly SolidColorBrush TransparentBrush = 
            ColorHelper.ToBrush(System.Drawing.Color.Transparent);

        private Border _border;
        private TextBlock _runArrow;
        private TextBlock _textHighPart;
        private TextBlock _textMiddlePart;
        private TextBlock _textLowPart;
        private TextBlock _textPriceValueNoWrap;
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

        public bool IsKnockoutUp
        {
            get { return (bool) GetValue(IsKnockoutUpProperty); }
            set { SetValue(IsKnockoutUpProperty, value); }
        }

        public bool IsBuyPrice
        {
            get { return (bool) GetValue(IsBuyPriceProperty); }
            set { SetValue(IsBuyPriceProperty, value); }
        }

        public bool? IsPriceHighlightVisible
        {
            get { return (bool?) GetValue(IsPriceHighlightVisibleProperty); }
            set { SetValue(IsPriceHighlightVisibleProperty, value); }
        }

        public MarketPropertyInfo MarketColors
        {
            get { return (MarketPropertyInfo)GetValue(MarketColorsProperty); }
            set { SetValue(MarketColorsProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _border = this.GetTemplateChild("Border") as Border;
            _runArrow = this.GetTemplateChild("textArrow") as TextBlock;
            _txtPrice = this.GetTemplateChild("txtPrice") as TextBlock;

            // Placeholder text, shown until the first repaint with a real price replaces it.
            if (_runArrow != null)
            {
                _runArrow.Text = "▲";
            }
            if (_txtPrice != null)
            {
                _txtPrice.Text = "0.000000";
            }

            // UpdatePrice writes these four parts without null checks. The template needs to
            // supply all of them once Price and MarketColors are set.
            _textHighPart = this.GetTemplateChild("textHighPart") as TextBlock;
            _textMiddlePart = this.GetTemplateChild("textMiddlePart") as TextBlock;
            _textLowPart = this.GetTemplateChild("textLowPart") as TextBlock;
            _textPriceValueNoWrap = this.GetTemplateChild("textPriceValueNoWrap") as TextBlock;

            // Paints right away, because property callbacks raised before the template existed
            // returned early at the null-part check.
            UpdateControl();
        }

        private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dialog = d as KnockoutFormattedPriceButton;
            if (dialog != null)
            {
                dialog.UpdateControl();
            }
        }

        /// <summary>
        /// True for a buy price on an up knockout and for a sell price on a down knockout. Example:
        /// IsBuyPrice true and IsKnockoutUp false gives false, so the box takes the unselected
        /// colors and the black outline.
        /// </summary>
        public bool IsHighlightedBox => IsBuyPrice == IsKnockoutUp;

        private void UpdateControl()
        {
            if (_runArrow == null || _border == null)
            {
                return;
            }

            var currentPrice = this.Price;
            var marketColors = this.MarketColors;
            
            if (currentPrice == null || marketColors == null)
            {
                return;
            }

            if ((IsPriceArrowVisible ?? true))
            {
                _runArrow.Visibility = Visibility.Visible;
                // The highlighted box uses ArrowUpColor or ArrowDownColor, and the other box uses
                // the UnselectedKnockout arrow colors. The glyph follows IsMovedUp in both cases.
                if (IsHighlightedBox)
                {
                    _runArrow.Foreground = currentPrice.IsMovedUp ? marketColors.ArrowUpColor.Brush : marketColors.ArrowDownColor.Brush;
                }
                else
                {
                    _runArrow.Foreground = currentPrice.IsMovedUp ? marketColors.UnselectedKnockoutArrowUpColor.Brush : marketColors.UnselectedKnockoutArrowDownColor.Brush;
                }
                _runArrow.Text = currentPrice.IsMovedUp ? "▲" : "▼"; 

                
            }
            else
            {
                _runArrow.Visibility = Visibility.Collapsed;
            }

            if ((IsPriceHighlightVisible ?? true))
            {
                // A closed market overrides the side: the border gets ClosedMarketColor whatever
                // IsHighlightedBox says.
                if(this.IsPriceDisabled(currentPrice))
                {
                    _border.Background = marketColors.ClosedMarketColor.Brush;
                }
                else
                {
                    // Here the box color follows the side, not the price move. A highlighted buy
                    // gets PriceUpColor and a highlighted sell gets PriceDownColor. Any
                    // unhighlighted box gets UnselectedKnockoutPriceBackgroundColor.
                    _border.Background = IsHighlightedBox ? (IsBuyPrice ? marketColors.PriceUpColor.Brush : marketColors.PriceDownColor.Brush) : marketColors.UnselectedKnockoutPriceBackgroundColor.Brush;
                }
            }
            else
            {
                _border.Background = TransparentBrush;
            }

            // The text and outline are written last, and they are written even when the arrow and
            // the highlight are hidden.
            this.UpdatePrice(currentPrice);
        }

        protected void UpdatePrice(PriceViewModel price)
        {
            if (price.FxFormattingEnabled)
            {
                string highPart;
                string middlePart;
                string lowPart;
                // The out arguments are passed in low, middle, high order. Each one lands in the
                // text part of the same name.
                price.GetPriceParts(out lowPart, out middlePart, out highPart);
               
                    
                
                _textHighPart.Text = highPart;
                _textMiddlePart.Text = middlePart;
                _textLowPart.Text = lowPart;
                // Exactly one display mode is visible at a time: the three split parts or the
                // single no-wrap text.
                _textHighPart.Visibility = _textMiddlePart.Visibility = _textLowPart.Visibility = Visibility.Visible;
                _textPriceValueNoWrap.Visibility = Visibility.Collapsed;
            }
            else
            {
                _textHighPart.Visibility = _textMiddlePart.Visibility = _textLowPart.Visibility = Visibility.Collapsed;
                _textPriceValueNoWrap.Visibility = Visibility.Visible;
                _textPriceValueNoWrap.Text = price.PriceValueNoWrap;
            }

            // The outline and text color follow IsHighlightedBox even when IsPriceHighlightVisible
            // is false. An unselected box gets a one-pixel black outline and black text. A
            // highlighted box gets zero thickness, which hides whatever BorderBrush was set
            // before, and white text.
            if (!this.IsHighlightedBox)
            {
                this.Foreground = Brushes.Black;
                _border.BorderThickness = new Thickness(1);
                _border.BorderBrush = Brushes.Black;
            }
            else
            {
                this.Foreground = Brushes.White;
                _border.BorderThickness = new Thickness(0);
            }
        }

        protected bool IsPriceDisabled(PriceViewModel price)
        {
            // Only a closed market counts here. ColoredPriceButton also treats IsDisabledPrice as
            // disabled. This method is not virtual.
            return price.IsMarketStatusClosed;
        }

     }
}
