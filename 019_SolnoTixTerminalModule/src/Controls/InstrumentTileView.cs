/*
 * Shows one instrument's quote by writing text, arrow images, visibility and font sizes straight
 * into parts looked up by name, with no bindings. The first fill happens in whichever of
 * OnApplyTemplate or the DataContext handler runs once both a template and a view model exist.
 * After that, each DataChanged from the model calls FillData. FillData reads MarketPrice, hands
 * the offer and bid sides to FillOffer and FillBid, and then writes the low, high and spread
 * labels.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Helpers;
using IxneDor.Monads;
using SolnoTix.Controls.Helpers;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.TerminalModule.Views.Converters;

namespace SolnoTix.TerminalModule.Controls
{
    /// <summary>
    /// Templated tile that writes prices straight into named template parts. It holds a DataChanged
    /// subscription on its view model from DataContext change or Loaded until Unloaded.
    /// </summary>
    public class InstrumentTileView : Control
    {
        #region Fields

        /// <summary>
        /// The model whose DataChanged is currently handled. It is set on a DataContext change or
        /// on Loaded, and cleared on Unloaded so that a later Loaded reads the DataContext again.
        /// </summary>
        private InstrumentViewModel _model;

        #endregion

        public InstrumentTileView()
        {
            DataContextChanged += InstrumentTileView_OnDataContextChanged;
            Unloaded += OnUnloaded;
            Loaded += OnLoaded;
        }

        /// <summary>
        /// This acts only after Unloaded has cleared _model. If the DataContext handler has already
        /// subscribed, returning here keeps the handler from being attached twice.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_model != null)
            {
                return;
            }

            _model = DataContext as InstrumentViewModel;
            if (_model == null)
            {
                return;
            }

            _model.DataChanged += DataChanged;
            FillData();
        }

        /// <summary>
        /// InstrumentTileViewFactory reads and sets this when it hands out pooled tiles. The
        /// control itself never reads it.
        /// </summary>
        public bool IsFree { get; set; }

        /// <summary>
        /// Detaching here stops the model's event from reaching a tile that has left the visual
        /// tree. DataContext is kept, so the next Loaded can subscribe again.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_model != null)
            {
                _model.DataChanged -= DataChanged;
            }

            _model = null;
        }

        #region Visual Children Elements
        /// <summary>
        /// Each of these stays null until OnApplyTemplate runs. FillData treats a non-null
        /// imgOfferIsMovedUp as the sign that they are present.
        /// </summary>
        private QuantityView boxQuantity;
        private Image imgOfferIsMovedUp;
        private TextBlock lblOfferPriceValueNoWrap;
        private TextBlock lblOfferLowPart;
        private TextBlock lblOfferHighPart;
        private TextBlock lblOfferMiddlePart;
        private Grid boxOfferMiddlePart;

        private TextBlock lblBidMiddlePart;
        private Grid boxBidMiddlePart;
        private TextBlock lblBidLowPart;
        private TextBlock lblBidHighPart;
        private TextBlock lblBidPriceValueNoWrap;

        private TextBlock lblLowValue;
        private TextBlock lblHighValue;
        private Image imgBidIsMovedUp;
        private Grid boxOffer;
        private Grid boxBid;
        private TextBlock textSpreadValue;
        #endregion

        /// <summary>
        /// Parts are found by string name, so the names must match the control template. A part
        /// that is missing or of another type comes back null.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            boxQuantity = GetTemplateChild("boxQuantity") as QuantityView;
            imgOfferIsMovedUp = GetTemplateChild("imgOfferIsMovedUp") as Image;
            lblOfferPriceValueNoWrap = GetTemplateChild("lblOfferPriceValueNoWrap") as TextBlock;
            lblOfferLowPart = GetTemplateChild("lblOfferLowPart") as TextBlock;
            lblOfferHighPart = GetTemplateChild("lblOfferHighPart") as TextBlock;
            lblOfferMiddlePart = GetTemplateChild("lblOfferMiddlePart") as TextBlock;
            boxOfferMiddlePart = GetTemplateChild("boxOfferMiddlePart") as Grid;

            lblBidMiddlePart = GetTemplateChild("lblBidMiddlePart") as TextBlock;
            boxBidMiddlePart = GetTemplateChild("boxBidMiddlePart") as Grid;
            lblBidLowPart = GetTemplateChild("lblBidLowPart") as TextBlock;
            lblBidHighPart = GetTemplateChild("lblBidHighPart") as TextBlock;
            lblBidPriceValueNoWrap = GetTemplateChild("lblBidPriceValueNoWrap") as TextBlock;

            lblLowValue = GetTemplateChild("lblLowValue") as TextBlock;
            lblHighValue = GetTemplateChild("lblHighValue") as TextBlock;
            imgBidIsMovedUp = GetTemplateChild("imgBidIsMovedUp") as Image;
            boxBid = GetTemplateChild("boxBid") as Grid;
            boxOffer = GetTemplateChild("boxOffer") as Grid;
            textSpreadValue = GetTemplateChild("textSpreadValue") as TextBlock;
            // Without boxQuantity, neither the first fill nor the quantity DataContext is set.
            if (boxQuantity == null)
            {
                return;
            }

            FillData();

            // The quantity child gets its own DataContext, the model's QuantityModel, with null
            // passed to Return as the fallback value.
            boxQuantity.DataContext = _model.Return(m => m.QuantityModel, null);
        }

        /// <summary>
        /// Moves the DataChanged subscription from the old model to the new one. WPF raises this
        /// even while the tile is unloaded, and the later OnLoaded then finds _model set and skips
        /// subscribing.
        /// </summary>
        private void InstrumentTileView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // kill old event subscription
            var mold = e.OldValue as InstrumentViewModel;
            if (mold != null)
            {
                mold.DataChanged -= DataChanged;
            }

            // A DataContext that is not an InstrumentViewModel leaves _model null. FillData then
            // does nothing and the parts keep their last values.
            _model = e.NewValue as InstrumentViewModel;
            if (_model != null)
            {
                _model.DataChanged += DataChanged;
            }

            // Before the template is applied the parts do not exist, so OnApplyTemplate does the
            // first fill instead.
            if (boxQuantity == null)
            {
                return;
            }

            FillData();

            boxQuantity.DataContext = _model.Return(m => m.QuantityModel, null);
        }

        private void DataChanged(object sender, EventArgs e)
        {
            FillData();
        }

        /// <summary>
        /// Calls that arrive before the template exists, or while there is no model or MarketPrice,
        /// return without touching any part.
        /// </summary>
        private void FillData()
        {
            if (_model == null || _model.MarketPrice == null || imgOfferIsMovedUp == null)
            {
                return;
            }

            var md = _model.MarketPrice;

            FillOffer(md.OfferModel);

            FillBid(md.BidModel);

            // Low and high get fixed prefixes. For example, a LowValue of 1.0850 shows as "L:
            // 1.0850".
            lblLowValue.Text = $"L: {md.LowValue}";
            lblHighValue.Text = $"H: {md.HighValue}";
            textSpreadValue.Text = md.SpreadValue;
        }

        /// <summary>
        /// Writes the bid in two layouts at once and chooses one by FxFormattingEnabled. When it is
        /// true, the middle box and high part show and the unsplit PriceValueNoWrap label is
        /// collapsed; when false, the reverse. The low part label is visible in both cases.
        /// </summary>
        private void FillBid(PriceViewModel price)
        {
            imgBidIsMovedUp.Source = MarketStatusImageConverter.GetImageSource(_model.MarketStatus, price.IsMovedUp);

            string lastPart;
            string firstPart;
            string secondPart;
            // GetPriceParts fills its outputs in the order second, first, last. firstPart goes to
            // the middle label, secondPart to the low label and lastPart to the high label.
            price.GetPriceParts(out secondPart, out firstPart, out lastPart);

            lblBidMiddlePart.Text = firstPart;
            // The size comes from FontFamilyHelper.GetCompatibleSize, using the font family, the
            // character count and the box Width. Null or empty text skips this step and keeps the
            // previous size.
            if (!string.IsNullOrEmpty(firstPart))
            {
                lblBidMiddlePart.FontSize = FontFamilyHelper.GetCompatibleSize(
                    lblBidMiddlePart.FontFamily,
                    firstPart.Length,
                    boxBidMiddlePart.Width);
            }

            boxBidMiddlePart.Visibility = price.FxFormattingEnabled ? Visibility.Visible : Visibility.Collapsed;

            lblBidLowPart.Text = secondPart;
            lblBidHighPart.Text = lastPart;
            lblBidHighPart.Visibility = price.FxFormattingEnabled
                ? Visibility.Visible
                : Visibility.Collapsed;

            lblBidPriceValueNoWrap.Text = price.PriceValueNoWrap;
            lblBidPriceValueNoWrap.Visibility = price.FxFormattingEnabled
                ? Visibility.Collapsed
                : Visibility.Visible;

            // The unsplit price is sized against the whole boxBid width rather than the middle
            // box, because it takes the full side.
            if (!string.IsNullOrEmpty(price.PriceValueNoWrap))
            {
                lblBidPriceValueNoWrap.FontSize = FontFamilyHelper.GetCompatibleSize(
                    lblBidPriceValueNoWrap.FontFamily,
                    price.PriceValueNoWrap.Length,
                    boxBid.Width);
            }
        }

        /// <summary>
        /// Mirrors FillBid for the offer side, with the same part mapping and visibility rules. The
        /// statements run in a different order, which does not change the result because each step
        /// writes its own parts.
        /// </summary>
        private void FillOffer(PriceViewModel price)
        {
            // The arrow depends on both the instrument's MarketStatus and this side's IsMovedUp,
            // so a status change alone alters it on the next fill.
            imgOfferIsMovedUp.Source = MarketStatusImageConverter.GetImageSource(_model.MarketStatus, price.IsMovedUp);

            lblOfferPriceValueNoWrap.Text = price.PriceValueNoWrap;
            lblOfferPriceValueNoWrap.Visibility = price.FxFormattingEnabled
                ? Visibility.Collapsed
                : Visibility.Visible;
            if (!string.IsNullOrEmpty(price.PriceValueNoWrap))
            {
                lblOfferPriceValueNoWrap.FontSize = FontFamilyHelper.GetCompatibleSize(
                    lblOfferPriceValueNoWrap.FontFamily,
                    price.PriceValueNoWrap.Length,
                    boxOffer.Width);
            }

            string lastPart;
            string firstPart;
            string secondPart;
            price.GetPriceParts(out secondPart, out firstPart, out lastPart);
            lblOfferLowPart.Text = secondPart;
            lblOfferHighPart.Text = lastPart;
            lblOfferHighPart.Visibility = price.FxFormattingEnabled
                ? Visibility.Visible
                : Visibility.Collapsed;

            lblOfferMiddlePart.Text = firstPart;
            if (!string.IsNullOrEmpty(firstPart))
            {
                lblOfferMiddlePart.FontSize = FontFamilyHelper.GetCompatibleSize(
                    lblOfferMiddlePart.FontFamily,
                    firstPart.Length,
                    boxOfferMiddlePart.Width);
            }

            boxOfferMiddlePart.Visibility = price.FxFormattingEnabled
                ? Visibility.Visible
                : Visibility.Collapsed;
        }
    }
}
