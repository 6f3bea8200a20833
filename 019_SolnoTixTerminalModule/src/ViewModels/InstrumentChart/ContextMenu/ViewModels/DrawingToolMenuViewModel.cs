/*
 * Builds the context menu for selected drawing objects, with copy, delete and a per-type delete
 * submenu. On each context change it collects the distinct runtime types of the selected chart
 * objects and rebuilds DeleteItems from them. It then re-raises can-execute on its three commands,
 * since their answers depend on the selection. Copy and delete act on ChartModel's current
 * selection, not on the clicked object.
 */
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
    public class DrawingToolMenuViewModel : TradeObjectContextMenuViewModel
    {
        /// <summary>
        /// Serves both as the localization key of the final submenu entry and as the prefix of each
        /// per-type AutomationId.
        /// </summary>
        internal const string DeleteAllKey = "Chart_ContextMenu_DeleteAll";

        public bool IsCommentVisible
        {
            // Hidden when the clicked object is itself a Comment.
            get { return !(Context.AssociatedObject is Comment); }
        }

        public ObservableCollectionEx<MenuItemModel> DeleteItems { get; private set; }

        public IDelegateCommand CopySelectedObjectsCommand { get; private set; }

        public IDelegateCommand DeleteSelectedObjectsCommand { get; private set; }

        public IDelegateCommand DeleteSelectedDrawingTypeCommand { get; private set; }

        public DrawingToolMenuViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
            DeleteItems = new ObservableCollectionEx<MenuItemModel>();

            // Copy and delete are enabled while at least one chart object is selected.
            CopySelectedObjectsCommand = new DelegateCommandEx(OnCopySelectedObjects, IsAnyObjectSelected);
            DeleteSelectedObjectsCommand = new DelegateCommandEx(OnDeleteSelectedObjects, IsAnyObjectSelected);
            DeleteSelectedDrawingTypeCommand = new DelegateCommandEx(OnDeleteSelectedDrawingType, CanDeleteSelectedDrawingType);
        }

        private bool CanDeleteSelectedDrawingType()
        {
            return ChartModel.DeleteSelectedDrawingTypeCommand.CanExecute(null);
        }

        private void OnDeleteSelectedDrawingType()
        {
            ChartModel.DeleteSelectedDrawingTypeCommand.Execute(null);
        }

        private void OnDeleteSelectedObjects()
        {
            ChartModel.DeleteSelectedObjects();
        }

        private void OnCopySelectedObjects()
        {
            ChartModel.CopySelectedObjects();
        }

        private bool IsAnyObjectSelected()
        {
            return ChartModel.Objects.Any(p => p.IsSelected);
        }

        public override void Clear()
        {
            // Empties the submenu before the base clearing runs.
            DeleteItems.Clear();
            base.Clear();
        }

        protected override void OnContextChange()
        {
            base.OnContextChange();
            // Distinct keeps one entry per type; for example, three selected objects of one type
            // and one of another give two submenu items.
            var selectedTypes = ChartModel.Objects.Where(p => p.IsSelected).Select(e => e.GetType()).Distinct().ToArray();

            DeleteItems.Fill(BuildDeleteAllSubMenuItems(selectedTypes));
            OnPropertyChanged(() => IsCommentVisible, () => DeleteItems);

            DeleteSelectedDrawingTypeCommand.RaiseCanExecuteChanged();
            CopySelectedObjectsCommand.RaiseCanExecuteChanged();
            DeleteSelectedObjectsCommand.RaiseCanExecuteChanged();
        }

        private IEnumerable<MenuItemModel> BuildDeleteAllSubMenuItems(IEnumerable<System.Type> selectedTypes)
        {
            // Each type's display name comes from ChartObjectKeys, so a type missing from that
            // dictionary throws KeyNotFoundException; each item passes its Type to
            // DeleteSelectedDrawingTypeCommand.
            var result = selectedTypes.Select(type => new MenuItemModel
            {
                Name = GetString(ChartPropertiesConstants.ChartObjects.ChartObjectKeys[type]),
                Command = ChartModel.DeleteSelectedDrawingTypeCommand,
                CommandParameter = type,
                AutomationId = string.Format("{0}{1}", DeleteAllKey, type)
            }).ToList();

            // The list ends with a separator and a delete-all entry whose parameter is null,
            // giving the number of types plus two items.
            result.Add(new MenuItemModel { IsSeparator = true });

            result.Add(new MenuItemModel(GetString(DeleteAllKey), ChartModel.DeleteSelectedDrawingTypeCommand, null));

            return result;
        }
    }
}
