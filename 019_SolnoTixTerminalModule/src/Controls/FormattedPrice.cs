/*
 * Shows a price in one of two layouts inside the template: three separate text parts (high,
 * middle, low), or a single no-wrap text. Knockout prices always use the single text, unless
 * IsNotKoPrice is set. Otherwise FxFormattingEnabled on the price picks the three-part layout.
 * Each path makes one layout visible and collapses the other.
 */
using System.Windows;
using System.Windows.Controls;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.TerminalModule.Controls
{
    public class FormattedPrice : ColoredPriceButton
    {
        /// <summary>
        /// When true, a price that has a KnockoutLevel is still shown as a normal price rather than
        /// as its knockout price.
        /// </summary>
        public static readonly DependencyProperty IsNotKoPriceProperty = DependencyProperty.Register("IsNotKoPrice", typeof(bool), typeof(FormattedPrice), new PropertyMetadata(false));
       
        public bool IsNotKoPrice
        {
            get { return (bool)GetValue(IsNotKoPriceProperty); }
            set { SetValue(IsNotKoPriceProperty, value); }
        }
        
        private TextBlock _textHighPart;
        private TextBlock _textMiddlePart;
        private TextBlock _textLowPart;
        private TextBlock _textPriceValueNoWrap;
        public override void OnApplyTemplate()
        {
            // The fields are filled before base.OnApplyTemplate runs, so they are already set if
            // that call leads to UpdatePrice.
            _textHighPart = GetTemplateChild("textHighPart") as TextBlock;
            _textMiddlePart = GetTemplateChild("textMiddlePart") as TextBlock;
            _textLowPart = GetTemplateChild("textLowPart") as TextBlock;
            _textPriceValueNoWrap = GetTemplateChild("textPriceValueNoWrap") as TextBlock;
            base.OnApplyTemplate();
        }

        protected override void UpdatePrice(PriceViewModel price)
        {
            // The four text blocks and the price are used without null checks, so the template
            // must define all four named parts. Example: IsNotKoPrice false with a KnockoutLevel
            // present shows GetKnockoutPrice alone.
            if (!IsNotKoPrice && price.KnockoutLevel!=null)
            {
                _textHighPart.Visibility = _textMiddlePart.Visibility = _textLowPart.Visibility = Visibility.Collapsed;
                _textPriceValueNoWrap.Visibility = Visibility.Visible;
                _textPriceValueNoWrap.Text = price.GetKnockoutPrice();
            }
            else
            {
                if (price.FxFormattingEnabled)
                {
                    string priceHigh, priceMiddle, priceLow;
                    // The out arguments come in low, middle, high order, the reverse of the field
                    // order above.
                    price.GetPriceParts(out priceLow, out priceMiddle, out priceHigh);

                    _textHighPart.Text = priceHigh;
                    _textMiddlePart.Text = priceMiddle;
                    _textLowPart.Text = priceLow;

                    _textHighPart.Visibility = _textMiddlePart.Visibility = _textLowPart.Visibility = Visibility.Visible;
                    _textPriceValueNoWrap.Visibility = Visibility.Collapsed;

                }
                else
                {
                    _textHighPart.Visibility = _textMiddlePart.Visibility = _textLowPart.Visibility = Visibility.Collapsed;
                    _textPriceValueNoWrap.Visibility = Visibility.Visible;
                    _textPriceValueNoWrap.Text = price.PriceValueNoWrap;
                }
            }
            
        }

        /// <summary>
        /// The price counts as disabled only while its market status is closed.
        /// </summary>
        protected override bool IsPriceDisabled(PriceViewModel price)
        {
            return price.IsMarketStatusClosed;
        }
    }
}
