/*
 * Builds the chart context menu for a click that is not on a specific object. It holds indicator
 * order entries priced at the clicked value, a quick list of indicators, pane move and delete
 * items, and the chart template list. Most commands pass through to commands on ChartModel or its
 * indicators, templates and order managers, handing over the clicked pane or value from Context.
 * The constructor fills the quick list and the template list once, and two aggregator events
 * rebuild them later. OnContextChange re-raises notifications for the context-dependent getters,
 * because each getter reads Context or ChartModel again on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using IxneDor;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.UI.Business.ChartTemplates;
using SolnoTix.UI.Business.Events;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
    public class DefaultNonFrameContextMenuViewModel : ContextMenuViewModel
    {
        private readonly IDataFormatter _dataFormatter;
        private readonly IIndicatorCategorizer _indicatorCategorizer;
        internal const string IndicatorBuyOrderKey = "InstrumentChart_PopupMenu_IndicatorBuyOrder";
        internal const string IndicatorSellOrderKey = "InstrumentChart_PopupMenu_IndicatorSellOrder";
        /// <summary>
        /// Prefix joined with a predefined template's Key to form its localization key; for
        /// example, Key "Default" gives "ChartTemplate_Default".
        /// </summary>
        internal const string ChartTemplateKey = "ChartTemplate_";

        /// <summary>
        /// One command serves every template item; the chosen ITemplateInfo arrives as the command
        /// parameter.
        /// </summary>
        private readonly IDelegateCommand<ITemplateInfo> _changeTemplateCommand;

        public bool IsAlgorithmsAvailable
        {
            get { return ChartModel.ChartTypeService.HasAlgorithms; }
        }

        public IDelegateCommand<bool> AddIndicatorOrderCommand { get; private set; }

        /// <summary>
        /// Gets a value indicating whether is sell command enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if is sell command enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsSellCommandEnabled
        {
            get { return !ChartModel.Market.IsKnockout; }
        }

        /// <summary>
        /// True only when the chart type has algorithms and at least one indicator object's FrameId
        /// matches the clicked pane's id.
        /// </summary>
        public bool IsIndicatorOrderItemsVisible
        {
            get { return IsAlgorithmsAvailable && ChartModel.Objects.FindAll<IndicatorObject>(e => e.FrameId == Context.Frame.Id).IsNotEmpty(); }
        }

        /// <summary>
        /// Recomputed from Context.Value on each read, so the header shows a new clicked price only
        /// after OnContextChange raises its notification.
        /// </summary>
        public string IndicatorOrderBuyHeader
        {
            get { return GetHeaderWithPrice(IndicatorBuyOrderKey, Context.Value); }
        }

        public string IndicatorOrderSellHeader
        {
            get { return GetHeaderWithPrice(IndicatorSellOrderKey, Context.Value); }
        }

        public ObservableCollectionEx<MenuItemModel> IndicatorQuickList { get; private set; }

        public ICommand QuickListConfigureCommand { get; private set; }

        public ICommand AddSelectedIndicatorCommand { get; private set; }

        public ICommand AddIndicatorCommand
        {
            get { return ChartModel.IndicatorsModel.AddIndicatorCommand; }
        }

        public ICommand AttachedIndicatorsCommand
        {
            get { return ChartModel.IndicatorsModel.AttachedIndicatorsCommand; }
        }

        public bool IsFrameItemsVisible
        {
            // Pane items are hidden for indicator panes and for any bar type other than PriceBar.
            get { return (Context.Frame.Type != FrameType.Indicator) && (ChartModel.BarType == Charts.Services.Enums.BarType.PriceBar); }
        }

        public bool IsDeleteFrameVisible
        {
            get { return IsFrameItemsVisible && Context.Frame.Type == FrameType.Indicator && SelectedIndicatorObject != null; }
        }

        /// <summary>
        /// Looks up an indicator in the clicked pane by FrameId; it is evaluated on every access,
        /// so it follows the current Context.
        /// </summary>
        private IndicatorObject SelectedIndicatorObject
        {
            get { return ChartModel.Objects.Find<IndicatorObject>(e => e.FrameId == Context.Frame.Id); }
        }

        public IDelegateCommand MoveFrameUpCommand { get; private set; }

        public IDelegateCommand MoveFrameDownCommand { get; private set; }

        public IDelegateCommand DeleteIndicatorFrameCommand { get; private set; }

        public ICommand SeparateLabelsCommand
        {
            get { return ChartModel.SeparateLabelsCommand; }
        }

        public ICommand ChartPropertiesCommand
        {
            get { return ChartModel.ChartPropertiesCommand; }
        }

        public ICommand SaveTemplateCommand
        {
            get { return ChartModel.TemplatesModel.SaveTemplateCommand; }
        }

        public ICommand SaveTemplateAsCommand
        {
            get { return ChartModel.TemplatesModel.SaveTemplateAsCommand; }
        }

        public ObservableCollectionEx<MenuItemModel> ChartTemplates { get; private set; }

        public string SelectedTemplate
        {
            get { return ChartModel.TemplatesModel.TemplateKey; }
        }

        public bool IsDebugMode { get; private set; }

        public IDelegateCommand ShowObjectCommand { get; private set; }

        public DefaultNonFrameContextMenuViewModel(
            ILocalizationRegistry localizationRegistry,
            IDataFormatter dataFormatter,
            IIndicatorCategorizer indicatorCategorizer,
            Prism.Events.IEventAggregator eventAggregator,
            IChartTemplateService chartTemplateService) : base(localizationRegistry, eventAggregator)
        {
            // Each of these four dependencies is rejected with ArgumentNullException before any
            // field or command is set.
            if (dataFormatter == null) throw new ArgumentNullException("dataFormatter");
            if (indicatorCategorizer == null) throw new ArgumentNullException("indicatorCategorizer");
            if (eventAggregator == null) throw new ArgumentNullException("eventAggregator");
            if (chartTemplateService == null) throw new ArgumentNullException("chartTemplateService");

            _dataFormatter = dataFormatter;
            _indicatorCategorizer = indicatorCategorizer;

            // The buy and sell items share this command; the bool parameter picks the side, and
            // CanIndicatorOrder turns it off on knockout markets.
            AddIndicatorOrderCommand = new DelegateCommandEx<bool>(OnAddIndicatorOrderCommand, CanIndicatorOrder);
            AddSelectedIndicatorCommand = new DelegateCommandEx<IIndicatorAdapter>(OnAddSelectedIndicatorCommand);
            QuickListConfigureCommand = new DelegateCommandEx(OnQuickListConfigureCommand);
            DeleteIndicatorFrameCommand = new DelegateCommandEx(OnDeleteIndicatorFrameCommand);
            // These can-execute delegates ask ChartModel's move commands about Context.Frame, so
            // their state must be re-raised whenever the context changes.
            MoveFrameDownCommand = new DelegateCommandEx(OnMoveFrameDownCommand, CanMoveFrameDown);
            MoveFrameUpCommand = new DelegateCommandEx(OnMoveFrameUpCommand, CaMoveFrameUp);
            _changeTemplateCommand = new DelegateCommandEx<ITemplateInfo>(OnChangeTemplateCommand);
            ShowObjectCommand = new DelegateCommandEx(OnShowObjectCommand);

            // These subscriptions keep both lists current after construction; each event rebuilds
            // its list in full.
            eventAggregator.GetEvent<ChartTemplateListChangedEvent>().Subscribe(OnChartTemplateListChanged);
            eventAggregator.GetEvent<IndicatorQuickListChangedEvent>().Subscribe(OnIndicatorQuickListChanged);

            // The collections must exist before the Fill calls below, which replace their
            // contents.
            IndicatorQuickList = new ObservableCollectionEx<MenuItemModel>();
            ChartTemplates = new ObservableCollectionEx<MenuItemModel>();

            AddChild(IndicatorQuickList);
            AddChild(ChartTemplates);

            FillIndicatorQuickList();
            // The first fill uses the service's full list; later refreshes use the array carried
            // by ChartTemplateListChangedEvent.
            FillTemplates(chartTemplateService.ListAll());
        }

        private bool CanIndicatorOrder(bool arg)
        {
            return !IsKnockoutMarket;
        }

        protected override void OnContextChange()
        {
            // Runs the base handling first, then re-raises can-execute for both move commands and
            // change notifications for each listed getter, since none of them caches its value.
            base.OnContextChange();
            MoveFrameDownCommand.RaiseCanExecuteChanged();
            MoveFrameUpCommand.RaiseCanExecuteChanged();

            OnPropertyChanged(() => IndicatorOrderBuyHeader,
                () => IndicatorOrderSellHeader,
                () => IsIndicatorOrderItemsVisible,
                () => IsAlgorithmsAvailable,
                () => IsFrameItemsVisible,
                () => IsDeleteFrameVisible,
                () => SelectedTemplate,
                () => AddIndicatorCommand,
                () => AttachedIndicatorsCommand,
                () => SeparateLabelsCommand,
                () => ChartPropertiesCommand,
                () => SaveTemplateAsCommand,
                () => SaveTemplateCommand,
                () => ShowObjectCommand,
                () => IsSellCommandEnabled);
        }

        private void OnIndicatorQuickListChanged(EventArgs obj)
        {
            FillIndicatorQuickList();
        }

        private void OnShowObjectCommand()
        {
            // Passes the chart's market, not the clicked pane, as the parameter.
            ChartModel.ShowObjectCommand.Execute(ChartModel.Market);
        }

        private void OnChangeTemplateCommand(ITemplateInfo template)
        {
            ChartModel.TemplatesModel.ChangeTemplateCommand.Execute(template);
        }

        private void OnChartTemplateListChanged(ITemplateInfo[] templates)
        {
            FillTemplates(templates);
        }

        private bool CaMoveFrameUp()
        {
            return ChartModel.MoveFrameUpCommand.CanExecute(Context.Frame);
        }

        private void OnMoveFrameUpCommand()
        {
            ChartModel.MoveFrameUpCommand.Execute(Context.Frame);
        }

        private bool CanMoveFrameDown()
        {
            return ChartModel.MoveFrameDownCommand.CanExecute(Context.Frame);
        }

        private void OnMoveFrameDownCommand()
        {
            ChartModel.MoveFrameDownCommand.Execute(Context.Frame);
        }

        private void OnDeleteIndicatorFrameCommand()
        {
            // Resolves the pane's indicator when the command runs and passes its Adapter to the
            // delete-frame command.
            ChartModel.IndicatorsModel.DeleteIndicatorFrameCommand.Execute(SelectedIndicatorObject.Adapter);
        }

        private void OnQuickListConfigureCommand()
        {
            ((TerminalIndicatorsViewModel)ChartModel.IndicatorsModel).QuickListConfigureCommand.Execute();
        }

        private void OnAddSelectedIndicatorCommand(IIndicatorAdapter adapter)
        {
            ChartModel.IndicatorsModel.AddSelectedIndicatorCommand.Execute(adapter);
        }

        private void OnAddIndicatorOrderCommand(bool isBuy)
        {
            // Places the order at the clicked price Context.Value in the clicked pane; isBuy comes
            // from the menu item's command parameter.
            ChartModel.IndicatorOrderManager.AddOrder(isBuy, Context.Value, Context.Frame.Id);
        }

        private void FillIndicatorQuickList()
        {
            // Replaces the list with the configure item, a separator and one entry per quick-list
            // indicator; IndicatorQuickListChangedEvent also runs this.
            IndicatorQuickList.Fill(GetAlgorithmItems(QuickListConfigureCommand, _indicatorCategorizer, AddSelectedIndicatorCommand));
        }

        private void FillTemplates(ITemplateInfo[] templates)
        {
            // Predefined templates get a NameKey built from ChartTemplateKey and a null Name,
            // while user templates show their raw Key as Name with a null NameKey.
            ChartTemplates.Fill(templates.Select(e => new MenuItemModel(LocalizationRegistry)
            {
                NameKey = e.IsPredefined ? ChartTemplateKey + e.Key : null,
                Name = e.IsPredefined ? null : e.Key,
                Command = _changeTemplateCommand,
                CommandParameter = e
            }));
        }

        /// <summary>
        /// Returns the configure item and a separator, followed by one entry for each algorithm in
        /// the quick list. The first two items are always present, even when the category is
        /// empty.
        /// </summary>
        protected IEnumerable<MenuItemModel> GetAlgorithmItems<T>(ICommand configureCommand, IAlgorithmCategorizer<T> algorithmCategorizer, ICommand addSelectedAlgorithmCommand)
            where T : IAlgorithmAdapter
        {
            // GetObjects is called right away, but the AlgorithmMenuItemModel instances are
            // created only when the result is enumerated, because Concat and Select are deferred.
            return new[]
            {
                new MenuItemModel(LocalizationRegistry)
                {
                    NameKey = "Menu_ConfigureQuickList",
                    Command = configureCommand
                },

                MenuItemModel.CreateSeparator()
            }.Concat(algorithmCategorizer.GetObjects(ItemCategory.QuickList).Select(adapter => new AlgorithmMenuItemModel(LocalizationRegistry, adapter, addSelectedAlgorithmCommand)));
        }

        /// <summary>
        /// For example, with the sell key and a clicked price, the text is the localized sell
        /// label, then ": ", then the price as formatted for ChartModel.Market and wrapped.
        /// </summary>
        protected string GetHeaderWithPrice(string key, decimal price)
        {
            // Builds the header from the localized key and the clicked price, formatted to the
            // market and wrapped in brackets.
            return GetString(key) + ": " + StringUtility.WrapWithBrackets(_dataFormatter.FormatPrice(price, ChartModel.Market));
        }

        /// <summary>
        /// Menu item for one algorithm adapter; the adapter supplies the display name and is also
        /// the command parameter, and its TypeName becomes the AutomationId.
        /// </summary>
        protected internal class AlgorithmMenuItemModel : MenuItemModel
        {
            private readonly IAlgorithmAdapter _adapter;

            public AlgorithmMenuItemModel(ILocalizationRegistry localizationRegistry,
                IAlgorithmAdapter adapter,
                ICommand command)
                : base(localizationRegistry)
            {
                _adapter = adapter;
                Name = adapter.Name;
                Command = command;
                CommandParameter = adapter;
                AutomationId = adapter.TypeName;
            }

            /// <summary>
            /// Name is a plain string rather than a localization key, so it is read again from the
            /// adapter whenever the language changes, after the base handling.
            /// </summary>
            protected override void OnLocalizationChangedEvent(EventArgs obj)
            {
                base.OnLocalizationChangedEvent(obj);
                Name = _adapter.Name;
            }
        }
    }
}
