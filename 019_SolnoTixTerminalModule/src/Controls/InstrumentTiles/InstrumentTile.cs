/*
 * A tile that shows an instrument's bid and offer prices, its low and high labels and its spread,
 * taken from an InstrumentViewModel data context. A new data context detaches the old model,
 * subscribes the tile to the new one and refills it. The model's DataChanged event and
 * localization changes refill the values. Global settings changes only switch the price display
 * mode. Loaded and Unloaded attach and detach the event aggregator handlers and the model handler,
 * and visibility switches the price subscription on and off. Work that needs template parts waits
 * until the template is applied.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IxneDor.Business.Events;
using GALVENO.Services.Localization;
using SolnoTix.Services.Markets.PriceSubscription;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using Microsoft.Practices.ServiceLocation;
using Prism.Events;

namespace SolnoTix.TerminalModule.Controls.InstrumentTiles
{
    public class InstrumentTile : Control
    {
        /// <summary>
        /// TileFactory reads this flag to choose a reusable tile. Nothing in this class sets it to
        /// true.
        /// </summary>
        public bool IsFree { get; set; } = false;
        /// <summary>
        /// These hold the last low and high values written to the labels, so a label is rewritten
        /// only when the value changes. Both are reset to 0 on a new template or data context. A
        /// real low of 0 right after a reset is therefore not written.
        /// </summary>
        private decimal _low;
        private decimal _high;

        private InstrumentViewModel _model;
        private QuantityView _boxQuantity;
        private PriceVisual _cntBidPrice;
        private PriceVisual _cntOfferPrice;
        private TextBlock _lblLowValue;
        private TextBlock _lblHighValue;
        private TextBlock _textSpreadValue;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IEventAggregator _eventAggregator;

        public InstrumentTile()
        {
            // Services come from the global service locator, so it must be configured before any
            // tile is constructed.
            _propertyRegistry = ServiceLocator.Current.GetInstance<IPropertyRegistry>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            DataContextChanged += InstrumentTileView_OnDataContextChanged;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            IsVisibleChanged += OnIsVisibleChanged;
        }

        public void ResetPriceButtons()
        {
            _cntOfferPrice?.Reset();
            _cntBidPrice?.Reset();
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

            // The quantity box serves as the check that the template is applied. The other parts
            // used by FillData (labels and spread text) are not null-checked.
            if (_boxQuantity == null)
            {
                return;
            }

            _low = 0;
            _high = 0;

            UpdateDisplayMode();
            FillData();

            _boxQuantity.DataContext = _model?.QuantityModel;
        }

        private void OnGlobalSettingsChanged(EventArgs obj)
        {
            UpdateDisplayMode();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Subscribing on every Loaded and unsubscribing on Unloaded keeps the aggregator from
            // calling unloaded tiles. UIThread delivers the handlers on the UI thread.
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(OnLocalizationChanged, ThreadOption.UIThread);
            // After Unloaded has cleared _model, this reattaches to the unchanged data context.
            // The price subscription was kept, so it is not requested again.
            if (_model == null && DataContext is InstrumentViewModel)
            {
                _model = (InstrumentViewModel)DataContext;
                _model.DataChanged += DataChanged;
                UpdateDisplayMode();
                FillData();
            }
        }


        private void OnLocalizationChanged(EventArgs obj)
        {
            FillData();
        }

        private Subscription _subscription;

        /// <summary>
        /// A hidden tile deactivates its price subscription and a visible one reactivates it.
        /// IsVisible change values are always bool.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_subscription != null)
            {
                _subscription.IsActive = (bool)e.NewValue;
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChanged);
            _eventAggregator.GetEvent<LocalizationChangedEvent>().Unsubscribe(OnLocalizationChanged);
            if (_model != null)
            {
                _model.DataChanged -= DataChanged;
            }
            // Clearing the model stops FillData until the tile is loaded again or a new data
            // context arrives; the price subscription itself is released only when the data
            // context changes.
            _model = null;
        }

        /// <summary>
        /// Setting DataContext to the object it already holds raises no change. That is why
        /// TileFactory and TileChartHolder set it to null first, to force this handler to run.
        /// </summary>
        private void InstrumentTileView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldModel = e.OldValue as InstrumentViewModel;
            if (oldModel != null)
            {
                oldModel.DataChanged -= DataChanged;
                // The old subscription is released and forgotten here, so later visibility changes
                // cannot touch it.
                oldModel.Unsubscribe(this);
                _subscription = null;
            }
            _model = e.NewValue as InstrumentViewModel;
            if (_model != null)
            {
                _model.DataChanged += DataChanged;
                _subscription = _model.Subscribe(this);
            }
            _low = 0;
            _high = 0;
            // Before the template is applied, only the model and its subscription are stored, and
            // OnApplyTemplate fills the tile later.
            if (_boxQuantity == null)
            {
                return;
            }
            UpdateDisplayMode();
            FillData();
            _boxQuantity.DataContext = _model?.QuantityModel;
        }

        private void DataChanged(object sender, EventArgs e)
        {
            FillData();
        }

        private void FillData()
        {
            // Nothing is shown until the model has a market price and both price visuals exist.
            if (_model?.MarketPrice == null || _cntOfferPrice == null || _cntBidPrice == null)
            {
                return;
            }

            FillBid(_model.MarketPrice);
            FillOffer(_model.MarketPrice);

            // update spread
            _textSpreadValue.Text = _model.MarketPrice.SpreadValue;
        }


        private void FillBid(ViewModels.MarketPrice price)
        {
            // The bid visual is updated on every call, but the label changes only when Low
            // changes. Example: Low 1.0850 followed by 1.0850 skips the label write. The
            // comparison uses the decimal Low, while the text uses the formatted LowValue.
            _cntBidPrice.Update(price.BidModel, _model.MarketStatus);

            if (_low == price.Low)
            {
                return;
            }
            _low = price.Low;
            _lblLowValue.Text = "L: " + price.LowValue;
        }

        private void FillOffer(ViewModels.MarketPrice price)
        {
            _cntOfferPrice.Update(price.OfferModel, _model.MarketStatus);
            if (_high == price.High)
            {
                return;
            }
            _high = price.High;
            _lblHighValue.Text = "H: " + price.HighValue;
        }

        private void UpdateDisplayMode()
        {
            // A null setting counts as false and selects the two-line mode.
            var mode = _propertyRegistry.Properties.GlobalSettings.OneLineFxPricing == true ? DisplayPriceMode.OneLine : DisplayPriceMode.TwoLine;
            // Null-conditional calls let this run before the template is applied.
            _cntBidPrice?.UpdatePriceMode(mode);
            _cntOfferPrice?.UpdatePriceMode(mode);
        }
    }
}
