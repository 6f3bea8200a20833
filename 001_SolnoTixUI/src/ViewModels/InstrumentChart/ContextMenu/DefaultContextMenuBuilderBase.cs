/*
 * Builds the default chart context menu: add-indicator and attached-indicators items, a separator,
 * and trading-system add and list items when the model has a trading-systems model. Derived
 * builders extend the menu by overriding CreateItems. CreateTemplates turns the model's chart
 * templates into items that share one change-template command.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu
{
    public class DefaultContextMenuBuilderBase : ContextMenuBuilder
    {
        protected internal const string AddIndicatorKey = "Chart_Indicators_AddIndicator";
        protected internal const string AttachedIndicatorsKey = "Chart_Indicators_AttachedIndicators";
        protected internal const string AttachedTradingSystemsKey = "ToolBar_AttachedTradingSystems_Header";
        protected internal const string AddTradingSystemKey = "ToolBar_AddTradingSystem_Header";

        protected internal const string AddIndicatorImage = "IconAddIndicator";
        protected internal const string AttachedIndicatorsImage = "IconAttachedIndicators";
        protected internal const string AddTradingSystemImage = "IconAddTradingSystem";
        protected internal const string AttachedTradingSystemsImage = "IconAttachedTradingSystem";
        

        /// <summary>
        /// Style name applied only to the template items built by CreateTemplates.
        /// </summary>
        private const string DefaultContextMenuStyle = "contextMenuChartTemplateStyle";

        public DefaultContextMenuBuilderBase(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        /// <summary>
        /// CreateItems is an iterator, so its body runs only here, while the list is filled; the
        /// returned list can be appended to by callers.
        /// </summary>
        public override IList<MenuItemInfo> Build(IMenuContext context, IInstrumentChartViewModel model, IServiceLocator serviceLocator)
        {
            return new List<MenuItemInfo>(CreateItems(context, model));
        }

        protected virtual IEnumerable<MenuItemInfo> CreateItems(IMenuContext context, IInstrumentChartViewModel model)
        {
            yield return CreateItem(AddIndicatorKey, AddIndicatorImage, model.IndicatorsModel.AddIndicatorCommand);
            yield return CreateItem(AttachedIndicatorsKey, AttachedIndicatorsImage, model.IndicatorsModel.AttachedIndicatorsCommand);

            // The separator is yielded whether or not trading-system items follow it.
            yield return CreateSeparator();
            if (model.TradingSystemsModel != null)
            {
                yield return CreateItem(AddTradingSystemKey, AddTradingSystemImage, model.TradingSystemsModel.AddTradingSystemCommand);
                yield return CreateItem(AttachedTradingSystemsKey, AttachedTradingSystemsImage, model.TradingSystemsModel.AttachedTradingSystemsCommand);
            }
        }

        protected MenuItemInfo[] CreateTemplates(IInstrumentChartViewModel model)
        {
            // Builds one item per chart template. Each is named through the current localization
            // provider and passes the template itself as the argument of ChangeTemplateCommand,
            // and all use DefaultContextMenuStyle.
            return model.TemplatesModel.ChartTemplates.Select(e => new MenuItemInfo
            {
                Name = e.GetName(LocalizationRegistry.CurrentProvider),
                Command = model.TemplatesModel.ChangeTemplateCommand,
                CommandArgument = e,
                Style = DefaultContextMenuStyle
            })
            .ToArray();
        }
    }
}
