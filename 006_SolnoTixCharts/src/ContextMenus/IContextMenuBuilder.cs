/*
 * Builds the menu item list from a menu context, chart model and service locator.
 */
using System.Collections.Generic;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ContextMenus
{
    public interface IContextMenuBuilder
    {
        IList<MenuItemInfo> Build(IMenuContext context, IInstrumentChartViewModel model, IServiceLocator serviceLocator);
    }
}
