/*
 * Draws an instrument tile by passing each quote side to a PriceVisual child and writing the low,
 * high and spread labels. Three sources trigger FillData: the view model's DataChanged, and two
 * Prism events. Those Prism events are subscribed on Loaded and removed on Unloaded, with
 * ThreadOption.UIThread so their handlers run on the UI thread. A global setting switches both
 * price children between one-line and two-line layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IxneDor.Business.Events;
using IxneDor.Monads;
using GALVENO.Services.Localization;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Controls.InstrumentTiles;
using SolnoTix.TerminalModule.ViewModels;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

namespace SolnoTix.TerminalModule.Controls
{
    /// <summary>
    /// Variant tile that hands price rendering to PriceVisual children and also reacts
    /// to global settings and language changes.
    /// </summary>
    public class InstrumentTileViewDrawingVisual : Control
    {
        /// <summary>
        /// Holds the last Low and High written to the labels. Both reset to 0 on template apply and
        /// on DataContext change, so the next fill writes the labels again. A Low or High of
        /// exactly 0 equals the reset value and leaves its label as it was.
        /// </summary>
        private decimal _low;
        private decimal _high;
        private InstrumentViewModel _model;

        #region Visual Children Elements

        private QuantityView _boxQuantity;
        private PriceVisual _cntBidPrice;
        private PriceVisual _cntOfferPrice;
        private TextBlock _lblLowValue;
        private TextBlock _lblHighValue;
        private TextBlock _textSpreadValue;

        #endregion

        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// InstrumentTileViewDrawingVisualFactory and InstrumentTileViewDrawingVisualWrapper set
        /// this. The tile itself never reads it.
        /// </summary>
        public bool IsFree { get; set; }

        public InstrumentTileViewDrawingVisual()
        {
            // Both services are resolved once from the global ServiceLocator, so building a tile
            // requires both to be registered.
            _propertyRegistry = ServiceLocator.Current.GetInstance<IPropertyRegistry>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            DataContextChanged += InstrumentTileView_OnDataContextChanged;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// InstrumentTileViewDrawingVisualFactory calls this before a reused tile receives a new
        /// DataContext.
        /// </summary>
        public void ResetPriceButtons()
        {
            _cntOfferPrice.Do(e => e.Reset());
            _cntBidPrice.Do(e => e.Reset());
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _boxQuantity = GetTemplateChild("boxQuantity") as QuantityView;
            _cntBidPrice = GetTemplateChild("cntBidPrice") as PriceVisual;
            _cntOfferPrice = GetTemplateChild("cntOfferPrice") as PriceVisual;

            _lblLowValue = GetTemplateChild("lblLowValue") as TextBlock;
            _lblHighValue = GetTemplateChild("lblHighValue") as TextBlock;
            _textSpreadValue = GetTemplateChild("textSpreadValue") as TextBlock;

            // Without boxQuantity the template counts as absent and nothing is filled.
            if (_boxQuantity == null)
            {
                return;
            }

            // Clearing the cache makes the next fill write the low and high labels into the
            // freshly applied template.
            _low = 0;
            _high = 0;

            // The mode is set before the first fill, so the first values land in children that
            // already use the current layout.
            UpdateDisplayMode();
            FillData();

            _boxQuantity.DataContext = _model.Return(m => m.QuantityModel, null);
        }

        private void OnGlobalSettingsChanged(EventArgs obj)
        {
            UpdateDisplayMode();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // These subscriptions are made on every Loaded and balanced by Unsubscribe on
            // Unloaded.
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(OnLocalizationChanged, ThreadOption.UIThread);

            _model = DataContext as InstrumentViewModel;
            if (_model != null)
            {
                // Removing before adding keeps a single handler when the DataContext handler has
                // already subscribed the same model.
                _model.DataChanged -= DataChanged;
                _model.DataChanged += DataChanged;
            }

            FillData();
        }

        /// <summary>
        /// Because _low and _high are unchanged, a language change refreshes the price children and
        /// the spread text but not the low and high labels.
        /// </summary>
        private void OnLocalizationChanged(EventArgs obj)
        {
            FillData();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChanged);
            _eventAggregator.GetEvent<LocalizationChangedEvent>().Unsubscribe(OnLocalizationChanged);

            if (_model != null)
            {
                _model.DataChanged -= DataChanged;
            }

            _model = null;
        }

        /// <summary>
        /// Hands the DataChanged subscription from the old model to the new one, as
        /// InstrumentTileView does. It also clears the low and high cache and reapplies the display
        /// mode.
        /// </summary>
        private void InstrumentTileView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // kill old event subscription
            var mold = e.OldValue as InstrumentViewModel;
            if (mold != null)
            {
                mold.DataChanged -= DataChanged;
            }

            _model = e.NewValue as InstrumentViewModel;
            if (_model != null)
            {
                _model.DataChanged += DataChanged;
            }

            _low = 0;
            _high = 0;

            if (_boxQuantity == null)
            {
                return;
            }

            UpdateDisplayMode();
            FillData();

            _boxQuantity.DataContext = _model.Return(m => m.QuantityModel, null);
        }

        private void DataChanged(object sender, EventArgs e)
        {
            FillData();
        }

        private void FillData()
        {
            if (_model == null || _model.MarketPrice == null || _cntOfferPrice == null || _cntBidPrice == null)
            {
                return;
            }

            FillBid(_model.MarketPrice);
            FillOffer(_model.MarketPrice);

            _textSpreadValue.Text = _model.MarketPrice.SpreadValue;
        }

        /// <summary>
        /// The PriceVisual updates on every call. Only the low label is skipped when the decimal
        /// Low is unchanged, so two ticks with the same Low write the LowValue text once.
        /// </summary>
        private void FillBid(MarketPrice price)
        {
            _cntBidPrice.Update(price.BidModel, _model.MarketStatus);

            if (_low == price.Low)
            {
                return;
            }

            _low = price.Low;

            _lblLowValue.Text = $"L: {price.LowValue}";
        }

        private void FillOffer(MarketPrice price)
        {
            _cntOfferPrice.Update(price.OfferModel, _model.MarketStatus);

            if (_high == price.High)
            {
                return;
            }

            _high = price.High;

            _lblHighValue.Text = $"H: {price.HighValue}";
        }

        /// <summary>
        /// OneLineFxPricing is nullable, and an unset value counts as false, which gives TwoLine.
        /// </summary>
        private void UpdateDisplayMode()
        {
            var priceMode =
                _propertyRegistry.Properties.GlobalSettings.OneLineFxPricing.GetValueOrDefault()
                    ? DisplayPriceMode.OneLine
                    : DisplayPriceMode.TwoLine;

            _cntBidPrice.Do(e => e.UpdatePriceMode(priceMode));
            _cntOfferPrice.Do(e => e.UpdatePriceMode(priceMode));
        }
    }
}
