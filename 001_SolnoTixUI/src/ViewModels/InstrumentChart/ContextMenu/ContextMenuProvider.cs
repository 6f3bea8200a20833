/*
 * Builds chart context-menu items. A factory picks a builder for the menu type, the builder turns
 * the clicked context and the chart model into item descriptions, and MenuItemHelper converts
 * those descriptions into Telerik RadMenuItem controls.
 */
using System.Collections.Generic;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Interfaces;
using Telerik.Windows.Controls;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu
{
    public class ContextMenuProvider : IContextMenuProvider
    {
        private readonly IContextMenuBuilderFactory _builderFactory;

        public ContextMenuProvider(IContextMenuBuilderFactory builderFactory)
        {
            _builderFactory = builderFactory;
        }

        public IEnumerable<RadMenuItem> GetItems(ContextMenuType type, IMenuContext context, 
            IInstrumentChartViewModel model)
        {
            var infoList = _builderFactory.Create(type).Build(context, model, model.ServiceLocator);
            return MenuItemHelper.BuildItems(infoList);
        }
    }
}
