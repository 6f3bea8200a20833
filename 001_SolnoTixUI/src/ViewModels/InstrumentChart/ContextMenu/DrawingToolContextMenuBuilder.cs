/*
 * Builds the context menu for drawing tools: copy and delete of the selection, Delete All, restore
 * default, properties, and an add or delete comment item unless the clicked object is itself a
 * comment. Delete All becomes a submenu grouped by the types of the selected objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Interfaces;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu
{
    public class DrawingToolContextMenuBuilder : ChartObjectContextMenuBuilder
    {
        internal const string CopyKey = "Command_Copy";
        internal const string DeleteKey = "Chart_ContextMenu_Delete";
        internal const string DeleteAllKey = "Chart_ContextMenu_DeleteAll";


        public DrawingToolContextMenuBuilder(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        public override IList<MenuItemInfo> Build(IMenuContext context, IInstrumentChartViewModel model, IServiceLocator serviceLocator)
        {
            // Both commands can execute only while some object in model.Objects is selected; the
            // predicate is checked when the command is queried, not when the menu is built.
            var copyCommand = new DelegateCommandEx(model.CopySelectedObjects, () => model.Objects.Any(p => p.IsSelected));
            var deleteCommand = new DelegateCommandEx(model.DeleteSelectedObjects, () => model.Objects.Any(p => p.IsSelected));

            // Holds each runtime type of the selected objects once; for example, two selected
            // trend lines and one comment give two types.
            var selectedTypes = model.Objects.Where(p => p.IsSelected).Select(e => e.GetType()).Distinct().ToArray();
            MenuItemInfo deleteAll = selectedTypes.IsNotEmpty()
                ? CreateItem(DeleteAllKey, BuildDeleteAllSubMenuItems(model, selectedTypes))
                : CreateItem(DeleteAllKey, model.DeleteSelectedDrawingTypeCommand);
            var drawingToolItems = new List<MenuItemInfo>
            {
                CreateItem(CopyKey, copyCommand),
                CreateItem(DeleteKey, deleteCommand),
                deleteAll,
                CreateSeparator(),
                CreateRestoreDefaultMenuItem(context, serviceLocator, model),
                CreateItem(PropertiesKey, string.Empty, model.PropertiesCommand, context.AssociatedObject)
            };

            // A comment gets no comment item of its own, so comments are not attached to comments.
            if (context.AssociatedObject is Comment)
            {
                return drawingToolItems;
            }

            drawingToolItems.Add(CreateSeparator());
            drawingToolItems.Add(CreateCommentMenuItem(model, context, serviceLocator));

            return drawingToolItems;
        }

        /// <summary>
        /// Adds one entry per type, labeled through
        /// ChartPropertiesConstants.ChartObjects.ChartObjectKeys and passing the type to
        /// DeleteSelectedDrawingTypeCommand, then a separator and a final Delete All with no
        /// argument.
        /// </summary>
        private MenuItemInfo[] BuildDeleteAllSubMenuItems(IInstrumentChartViewModel model, IEnumerable<Type> selectedTypes)
        {
            var itemInfos = selectedTypes
                .Select(type => new MenuItemInfo(GetString(ChartPropertiesConstants.ChartObjects.ChartObjectKeys[type], false), 
                    model.DeleteSelectedDrawingTypeCommand, type, $"{DeleteAllKey}{type}"))
                .ToList();
            itemInfos.Add(CreateSeparator());
            itemInfos.Add(CreateItem(DeleteAllKey, model.DeleteSelectedDrawingTypeCommand));
            return itemInfos.ToArray();
        }
    }
}
