/*
 * Builds the context menu for a trading system on the chart. It resolves the clicked object to its
 * TradingSystemObject whether the user clicked the system itself or its balloon. It returns four
 * items (edit properties, delete, view events and the summary of attached systems), each bound to
 * a command on the chart's trading-systems model.
 */
using System.Collections.Generic;
using IxneDor.Interfaces.Localization;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu
{
    public class TradingSystemContextMenuBuilder : ContextMenuBuilder
    {
        protected internal const string DeleteKey = "TradingSystem_ContextMenu_DeleteTradingSystem";
        protected internal const string EditPropertiesKey = "TradingSystem_ContextMenu_EditTradingSystemProperties";
        protected internal const string SummaryKey = "TradingSystem_ContextMenu_ShowActiveTradingSystemsSummary";
        protected internal const string ViewEventsKey = "TradingSystem_ContextMenu_ViewTradingSystemEvents";

        public TradingSystemContextMenuBuilder(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        public override IList<MenuItemInfo> Build(IMenuContext context, IInstrumentChartViewModel model,
            IServiceLocator serviceLocator)
        {
            // If the click was on neither kind of object, both the object and the adapter are
            // null, and those nulls are passed on as command parameters.
            var tradingSystemObject = GetTradingSystemObject(context.AssociatedObject, model);
            var tradingSystemModel = model.TradingSystemsModel;
            var tradingSystemAdapter = tradingSystemObject?.Adapter;



            // The edit item receives the chart object, while the delete and view-events items
            // receive the adapter. The summary item takes no parameter.
            return new List<MenuItemInfo>
            {
                CreateItem(EditPropertiesKey, string.Empty,
                    tradingSystemModel.EditTradingSystemPropertiesCommand, tradingSystemObject),
                CreateItem(DeleteKey, string.Empty, tradingSystemModel.DeleteTradingSystemCommand, tradingSystemAdapter),
                CreateItem(ViewEventsKey, tradingSystemModel.ShowTradingSystemEventsCommand, tradingSystemAdapter),
                CreateItem(SummaryKey, tradingSystemModel.AttachedTradingSystemsCommand)
            };

        }

        /// <summary>
        /// A balloon is mapped back to the trading system that holds the same adapter. Null is
        /// returned for any other object, or when no trading system matches.
        /// </summary>
        private static TradingSystemObject GetTradingSystemObject(object clickedObject, IInstrumentChartViewModel model)
        {
            var tradingSystemObject = clickedObject as TradingSystemObject;
            if (tradingSystemObject != null)
            {
                return tradingSystemObject;
            }
            var balloon = clickedObject as TradingSystemBalloonObject;
            if (balloon == null)
            {
                return null;
            }
            return model.Objects.Find<TradingSystemObject>(p => p.Adapter == balloon.Adapter);
        }

    }
}
