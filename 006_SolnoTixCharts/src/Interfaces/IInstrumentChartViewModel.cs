using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Interfaces;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Panels;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Viewmodel interface for chart screen
    /// </summary>
    /// <seealso cref="CI.UI.ViewModels.Panels.IDockableViewModel" />
    public interface IInstrumentChartViewModel : IDockableViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a value indicating whether [show no data].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show no data]; otherwise, <c>false</c>.
        /// </value>
        bool ShowNoData { get; }
        
        /// <summary>
        /// Gets the name of the template.
        /// </summary>
        /// <value>
        /// The name of the template.
        /// </value>
        string TemplateName { get; }

        /// <summary>
        /// Gets the service locator.
        /// </summary>
        /// <value>
        /// The service locator.
        /// </value>
        IServiceLocator ServiceLocator { get; }

        /// <summary>
        /// Gets the layers.
        /// </summary>
        /// <value>
        /// The layers.
        /// </value>
        ILayersCollection Layers { get; }

        /// <summary>
        /// Sets the view.
        /// </summary>
        /// <value>
        /// The view.
        /// </value>
        IChartView View { set; }

        /// <summary>
        /// Gets the indicator runner.
        /// </summary>
        /// <value>
        /// The indicator runner.
        /// </value>
        IIndicatorRunner IndicatorRunner { get; }

        /// <summary>
        /// Gets the trading system runner.
        /// </summary>
        /// <value>
        /// The trading system runner.
        /// </value>
        ITradingSystemRunner TradingSystemRunner { get; }

        /// <summary>
        /// Gets the draw requestor.
        /// </summary>
        /// <value>
        /// The draw requestor.
        /// </value>
        IDrawRequestor DrawRequestor { get; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        string Title { get; }

        /// <summary>
        /// Gets the period.
        /// </summary>
        /// <value>
        /// The period.
        /// </value>
        PeriodType Period { get; }

        /// <summary>
        /// Gets or sets the selected bar.
        /// </summary>
        /// <value>
        /// The selected bar.
        /// </value>
        IDataBar SelectedBar { get; set; }

        /// <summary>
        /// Period used for the high and low zone, kept apart from Period.
        /// </summary>
        PeriodType HighLowPeriod { get; }

        /// <summary>
        /// Gets the market.
        /// </summary>
        /// <value>
        /// The market.
        /// </value>
        IMarket Market { get; }

        /// <summary>
        /// Gets or sets the market identifier.
        /// </summary>
        /// <value>
        /// The market identifier.
        /// </value>
        int MarketId { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is grid lines visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is grid lines visible; otherwise, <c>false</c>.
        /// </value>
        bool IsGridLinesVisible { get; }

        /// <summary>
        /// Mirrors the horizontal price level setting of the layer visibility service.
        /// </summary>
        bool IsHorizontalLinePriceLevelVisible { get; }

        /// <summary>
        /// Whether algorithm output is drawn on the chart; the name is used as it stands.
        /// </summary>
        bool IsAlorithmVisible { get; }

        /// <summary>
        /// Gets or sets the type of the event handler.
        /// </summary>
        /// <value>
        /// The type of the event handler.
        /// </value>
        EventHandlerType EventHandler { get; set; }

        /// <summary>
        /// Gets or sets the index of the bar.
        /// </summary>
        /// <value>
        /// The index of the bar.
        /// </value>
        int BarIndex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is automatic size y axis.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is automatic size y axis; otherwise, <c>false</c>.
        /// </value>
        bool IsAutoSizeYAxis { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is scale one to one.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is scale one to one; otherwise, <c>false</c>.
        /// </value>
        bool IsScaleOneToOne { get; }

        /// <summary>
        /// Gets or sets the frozen minimum maximum value.
        /// </summary>
        /// <value>
        /// The frozen minimum maximum value.
        /// </value>
        MinMax FrozenMinMaxValue { get; set; }

        /// <summary>
        /// Gets the chart type service.
        /// </summary>
        /// <value>
        /// The chart type service.
        /// </value>
        IChartTypeService ChartTypeService { get; }

        /// <summary>
        /// Gets the data formatter.
        /// </summary>
        /// <value>
        /// The data formatter.
        /// </value>
        IDataFormatter DataFormatter { get; }

        /// <summary>
        /// Gets the tick.
        /// </summary>
        /// <value>
        /// The tick.
        /// </value>
        ITick Tick { get; }

        /// <summary>
        /// Gets the bars.
        /// </summary>
        /// <value>
        /// The bars.
        /// </value>
        IList<IDataBar> Bars { get; }

        /// <summary>
        /// Gets the frames.
        /// </summary>
        /// <value>
        /// The frames.
        /// </value>
        IFrameCollection Frames { get; }

        /// <summary>
        /// Gets the chart objects.
        /// </summary>
        /// <value>
        /// The chart objects.
        /// </value>
        IChartObjectCollection Objects { get; }

        /// <summary>
        /// Gets the color template.
        /// </summary>
        /// <value>
        /// The color template.
        /// </value>
        IChartTemplate Template { get; }

        /// <summary>
        /// Gets the type of the price.
        /// </summary>
        /// <value>
        /// The type of the price.
        /// </value>
        PriceType SelectedPriceType { get; }

        /// <summary>
        /// Gets the type of the bar.
        /// </summary>
        /// <value>
        /// The type of the bar.
        /// </value>
        BarType BarType { get; }

        /// <summary>
        /// Gets the selected interval.
        /// </summary>
        /// <value>
        /// The selected interval.
        /// </value>
        IntervalInfo SelectedInterval { get; }
        /// <summary>
        /// Sub view models that hold the trading system, indicator and template commands for this
        /// chart.
        /// </summary>
        ITradingSystemsViewModel TradingSystemsModel { get; }
        IIndicatorsViewModel IndicatorsModel { get; }
        ITemplatesViewModel TemplatesModel { get; }

        /// <summary>
        /// Identifies this chart view model instance.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Copies the selected objects.
        /// </summary>
        void CopySelectedObjects();

        /// <summary>
        /// Attaches the objects and adapters.
        /// </summary>
        void AttachObjectsAndAdapters();

        /// <summary>
        /// To the image.
        /// </summary>
        /// <returns></returns>
        Image ToImage();

        /// <summary>
        /// Initializes the specified bootstrapper.
        /// </summary>
        /// <param name="bootstrapper">The bootstrapper.</param>
        /// <param name="serviceLocator">The service locator.</param>
        void Initialize(IChartBootstrapper bootstrapper, IServiceLocator serviceLocator);
        
        /// <summary>
        /// Shows the properties.
        /// </summary>
        /// <param name="chartObject">The chart object.</param>
        /// <returns></returns>
        bool? ShowProperties(IChartObject chartObject);

        /// <summary>
        /// Deletes the selected objects.
        /// </summary>
        void DeleteSelectedObjects();

        /// <summary>
        /// Updates the alert price.
        /// </summary>
        /// <param name="alertId">The alert identifier.</param>
        /// <param name="value">The value.</param>
        void UpdateAlertPrice(int alertId, decimal value);
        /// <summary>
        /// Updates the trigger price.
        /// </summary>
        /// <param name="orderId">The order identifier.</param>
        /// <param name="newTriggerPrice">The new trigger price.</param>
        void UpdateTriggerPrice(int orderId, decimal newTriggerPrice);
        /// <summary>
        /// Updates the attached order trigger price.
        /// </summary>
        /// <param name="attachedOrderId">The attached order identifier.</param>
        /// <param name="newPrice">The new price.</param>
        void UpdateAttachedOrderTriggerPrice(int attachedOrderId, decimal newPrice);
        /// <summary>
        /// Moves an indicator order, found by its Guid rather than by an int identifier as the
        /// other orders and alerts are, to a new trigger value.
        /// </summary>
        void UpdateIndicatorOrderPrice(Guid orderId, decimal newValue);

        /// <summary>
        /// Copies the prices.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        void CopyPrices(Rectangle rectangle);
        /// <summary>
        /// Whether the chart may switch to another template now; callers should check it before
        /// changing template.
        /// </summary>
        bool CanChangeTemplate();
        /// <summary>
        /// Puts the balloons back at their default positions.
        /// </summary>
        void MoveBalloonsToDefaultPosition();
        /// <summary>
        /// Opens the chart properties dialog.
        /// </summary>
        GALVENO.UI.Interfaces.IDelegateCommand ChartPropertiesCommand { get; }
        /// <summary>
        /// Whether the chart itself is shown.
        /// </summary>
        bool IsChartVisible { get; }
        /// <summary>
        /// Whether the high and low zone is drawn; it follows the layer visibility service.
        /// </summary>
        bool IsHighLowZoneVisible { get; }
        /// <summary>
        /// Occurs when [menu requested].
        /// </summary>
        event EventHandler<MenuRequestedEventArgs> MenuRequested;
        
        /// <summary>
        /// Moves the given frame up one place among the chart frames; the down command below moves
        /// it the other way.
        /// </summary>
        IDelegateCommand<IFrame> MoveFrameUpCommand { get; }
        /// <summary>
        /// Gets the move frame down command.
        /// </summary>
        /// <value>
        /// The move frame down command.
        /// </value>
        IDelegateCommand<IFrame> MoveFrameDownCommand { get; }
        /// <summary>
        /// Gets the show scale settings dialog command.
        /// </summary>
        /// <value>
        /// The show scale settings dialog command.
        /// </value>
        IDelegateCommand<Guid> ShowScaleSettingsDialogCommand { get; }
        /// <summary>
        /// Gets the restore default command.
        /// </summary>
        /// <value>
        /// The restore default command.
        /// </value>
        IDelegateCommand<IChartObject> RestoreDefaultCommand { get; }
        /// <summary>
        /// Gets the reset zoom y for current frame command.
        /// </summary>
        /// <value>
        /// The reset zoom y for current frame command.
        /// </value>
        IDelegateCommand<Guid> ResetZoomYForCurrentFrameCommand { get; }
        /// <summary>
        /// Gets the properties command.
        /// </summary>
        /// <value>
        /// The properties command.
        /// </value>
        IDelegateCommand<IChartObject> PropertiesCommand { get; }
        /// <summary>
        /// Gets the delete selected drawing type command.
        /// </summary>
        /// <value>
        /// The delete selected drawing type command.
        /// </value>
        IDelegateCommand<Type> DeleteSelectedDrawingTypeCommand { get; }
    }
}
