/*
 * Supplies the Telerik menu items for a chart context menu, chosen by menu type, click context and
 * chart view model.
 */
using System.Collections.Generic;

using SolnoTix.Charts.Interfaces;

using Telerik.Windows.Controls;

namespace SolnoTix.Charts.ContextMenus
{
    public interface IContextMenuProvider
    {
        IEnumerable<RadMenuItem> GetItems(ContextMenuType type, IMenuContext context, IInstrumentChartViewModel model);
    }
}
