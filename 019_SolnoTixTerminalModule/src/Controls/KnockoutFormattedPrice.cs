/*
 * Shows a knockout price label: a title, a price string, an optional direction arrow, and a border
 * colored from MarketColors. OnApplyTemplate fetches four named template parts and paints the
 * title, the price and the border once. After that, only Title and Price carry the change
 * callback, and it routes to UpdateControl. The other properties are read when the template is
 * applied or at the next Title or Price change. IsColoredBox chooses between a box colored by
 * IsOpen with white text and a ClosedMarketColor box with black text.
 */
#region using

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using SolnoTix.UI.ViewModels.Properties.Helpers;

#endregion

namespace SolnoTix.TerminalModule.Controls
{
    public class KnockoutFormattedPrice : Button
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(
                "Title",
                typeof (string),
                typeof (KnockoutFormattedPrice),
                new PropertyMetadata(
                    null,
                    OnStateChanged));

        public static readonly DependencyProperty PriceProperty =
            DependencyProperty.Register(
                "Price",
                typeof (string),
                typeof (KnockoutFormattedPrice),
                new PropertyMetadata(
                    null,
                    OnStateChanged));

        /// <summary>
        /// Registered without a change callback, so a new color set shows up only when the template
        /// is applied again or when Title or Price next changes.
        /// </summary>
        public static readonly DependencyProperty
            MarketColorsProperty = DependencyProperty.Register(
                "MarketColors",
                typeof (MarketPropertyInfo),
                typeof (KnockoutFormattedPrice),
                new PropertyMetadata(null));

        /// <summary>
        /// IsOpen, IsArrowVisible, IsMovedUp and IsColoredBox also have no callback. A change to
        /// any of them is painted only at template time or alongside a later Title or Price change.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(
                "IsOpen",
                typeof (bool),
                typeof (KnockoutFormattedPrice),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsArrowVisibleProperty =
            DependencyProperty.Register(
                "IsArrowVisible",
                typeof (bool),
                typeof (KnockoutFormattedPrice),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsMovedUpProperty =
            DependencyProperty.Register(
                "IsMovedUp",
                typeof (bool),
                typeof (KnockoutFormattedPrice),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsColoredBoxProperty =
            DependencyProperty.Register(
                "IsColoredBox",
                typeof (bool),
                typeof (KnockoutFormattedPrice),
                new PropertyMetadata(false));

        private TextBlock _textDirection;
        private TextBlock _textPriceValueNoWrap;
        private Border _border;
        private TextBlock _runArrow;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _border = this.GetTemplateChild("Border") as Border;
            _textDirection = this.GetTemplateChild("textDirection") as TextBlock;
            _textPriceValueNoWrap = this.GetTemplateChild("textPriceValueNoWrap") as TextBlock;
            _runArrow = this.GetTemplateChild("koTextArrow") as TextBlock;

            if (_textPriceValueNoWrap != null)
            {
                // A null Price shows the placeholder "0.0" here. After that, UpdatePrice skips
                // null, so the last shown text stays in place.
                _textPriceValueNoWrap.Text = this.Price ?? "0.0";
            }

            if (_border != null)
            {
                // With IsColoredBox set, IsOpen picks PriceUpColor or PriceDownColor and the text
                // turns white. Otherwise the box gets ClosedMarketColor and black text. Both
                // branches read MarketColors, so it has to be set before the template is applied.
                if(IsColoredBox)
                {
                    if (IsOpen)
                    {
                        _border.Background = MarketColors.PriceUpColor.Brush;
                    }
                    else
                    {
                        _border.Background = MarketColors.PriceDownColor.Brush;
                    }

                    this.Foreground = Brushes.White;
                }
                else
                {

                    _border.Background = this.MarketColors.ClosedMarketColor.Brush;
                    this.Foreground = Brushes.Black;
                }
                
            }

            if (_textDirection != null)
            {
                // The title is written directly here. Later title changes go through SetTitle.
                _textDirection.Text = this.Title;
            }
        }

        public string Title
        {
            get { return (string) GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string Price
        {
            get { return (string) GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }

        public MarketPropertyInfo MarketColors
        {
            get { return (MarketPropertyInfo) GetValue(MarketColorsProperty); }
            set { SetValue(MarketColorsProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool) GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public bool IsArrowVisible
        {
            get { return (bool) GetValue(IsArrowVisibleProperty); }
            set { SetValue(IsArrowVisibleProperty, value); }
        }

        public bool IsMovedUp
        {
            get { return (bool) GetValue(IsMovedUpProperty); }
            set { SetValue(IsMovedUpProperty, value); }
        }

        public bool IsColoredBox
        {
            get { return (bool) GetValue(IsColoredBoxProperty); }
            set { SetValue(IsColoredBoxProperty, value); }
        }

        private void UpdatePrice(string price)
        {
            // A null price keeps the previous text instead of clearing it.
            if (_textPriceValueNoWrap != null && price != null)
            {
                _textPriceValueNoWrap.Text = price;
            }
        }

        private void UpdateArrow()
        {
            // The caller has already checked _runArrow and IsArrowVisible. The glyph follows the
            // IsMovedUp property, not a price object.
            _runArrow.Text = IsMovedUp ? "▲" : "▼";
        }

        private void SetTitle(string title)
        {
            if (_textDirection != null)
            {
                _textDirection.Text = title;
            }
        }

        private void UpdateControl()
        {
            // Nothing is painted until the template has supplied a border, so changes that arrive
            // before OnApplyTemplate are covered by its own first paint.
            if (_border == null)
            {
                return;
            }

            this.UpdatePrice(this.Price);
            this.SetTitle(this.Title);
            // When IsArrowVisible is false, the arrow is left untouched, not collapsed. Its
            // visibility comes only from the template.
            if (_runArrow != null && IsArrowVisible)
            {
                this.UpdateArrow();
            }

            // This method has no else branch. With IsColoredBox false, it keeps whatever
            // background and foreground were last set. Only OnApplyTemplate applies the
            // ClosedMarketColor and black-text style.
            if (_border != null && IsColoredBox)
            {
                if (IsOpen)
                {
                    _border.Background = MarketColors.PriceUpColor.Brush;
                }
                else
                {
                    _border.Background = MarketColors.PriceDownColor.Brush;
                }

                this.Foreground = Brushes.White;
            }
        }

        private static void OnStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Reached only when Title or Price changes, the two properties registered with this
            // callback.
            var dialog = d as KnockoutFormattedPrice;
            if (dialog != null)
            {
                dialog.UpdateControl();
            }
        }
    }
}
