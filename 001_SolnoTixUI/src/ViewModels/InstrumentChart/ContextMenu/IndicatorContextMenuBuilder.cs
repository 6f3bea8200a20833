/*
 * Builds the context menu for an indicator, whether the click hit the indicator itself or its
 * balloon: restore default, edit properties and delete.
 */
using System.Collections.Generic;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu
{
    public class IndicatorContextMenuBuilder : ChartObjectContextMenuBuilder
    {
        internal const string EditIndicatorPropertiesKey = "Chart_ContextMenu_EditIndicatorProperties";
        internal const string DeleteIndicatorKey = "Chart_ContextMenu_DeleteIndicator";

        public IndicatorContextMenuBuilder(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        public override IList<MenuItemInfo> Build(IMenuContext context, IInstrumentChartViewModel model, IServiceLocator serviceLocator)
        {
            // The clicked object may be a balloon rather than the indicator, so it is resolved
            // first.
            var indicatorObject = GetIndicatorObject(context.AssociatedObject, model);

            var items = new List<MenuItemInfo>();
            items.Add(CreateRestoreDefaultMenuItem(context, serviceLocator, model));
            items.Add(CreateItem(EditIndicatorPropertiesKey, string.Empty, model.IndicatorsModel.EditIndicatorPropertiesCommand, indicatorObject));
            // Edit receives the indicator object while delete receives its adapter; when no
            // indicator was resolved, both arguments are null.
            items.Add(CreateItem(DeleteIndicatorKey, string.Empty, model.IndicatorsModel.DeleteIndicatorCommand, indicatorObject?.Adapter));
            return items;
        }

        /// <summary>
        /// An IndicatorObject is returned as is. A balloon is mapped to the IndicatorObject in
        /// model.Objects with the same Adapter. Anything else, or a balloon with no match, yields
        /// null.
        /// </summary>
        private static IndicatorObject GetIndicatorObject(object clickedObject, IInstrumentChartViewModel model)
        {
            var indicatorObject = clickedObject as IndicatorObject;
            if (indicatorObject != null)
            {
                return indicatorObject;
            }

            var indicatorBalloon = clickedObject as IndicatorBalloonObject;
            if (indicatorBalloon == null)
            {
                return null;
            }

            return model.Objects.Find<IndicatorObject>(p => p.Adapter == indicatorBalloon.Adapter);
        }
    }
}
