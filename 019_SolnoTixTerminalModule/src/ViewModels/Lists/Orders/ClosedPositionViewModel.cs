/*
 * Row model for a closed position. It extends the opening-order row with a list of child
 * opening-order rows and expand/collapse state. The row can expand only when a settable flag is on
 * and the child list is not empty. Turning the flag off also collapses the row. Refreshing the row
 * refreshes its own fields, then each child.
 */
using System.Collections.ObjectModel;
using IxneDor.Collections;
using IxneDor.Interfaces;
using GALVENO.Services.Localization;
using SolnoTix.Interfaces;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.DataObjects;
using JetBrains.Annotations;
using IxneDor.Helpers;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
    public class ClosedPositionViewModel : OpeningOrderViewModel
    {
        private static readonly string IsOpeningOrdersExpandedPropertyName = PropertyName.For<ClosedPositionViewModel>(p => p.IsOpeningOrdersExpanded);

        private static readonly string IsExpandablePropertyName = PropertyName.For<ClosedPositionViewModel>(p => p.IsExpandable);

        public bool IsExpandable
        {
            // Example: flag true with zero children gives false, and flag true with two children
            // gives true.
            get { return _isExpandable && OpeningOrders.Count > 0; }
            set
            {
                // The row is collapsed first so it cannot stay expanded once it is no longer
                // expandable.
                if (value == false && _isOpeningOrdersExpanded)
                {
                    IsOpeningOrdersExpanded = false;
                }
                Set(ref _isExpandable, value, IsExpandablePropertyName);
            }
        }

        private bool _isExpandable = true;

        private bool _isOpeningOrdersExpanded;

        public bool IsOpeningOrdersExpanded
        {
            get { return _isOpeningOrdersExpanded; }
            set { Set(ref _isOpeningOrdersExpanded, value, IsOpeningOrdersExpandedPropertyName); }
        }

        public ObservableCollection<OpeningOrderViewModel> OpeningOrders { get; private set; }

        public ClosedPositionViewModel([NotNull] IDataFormatter dataFormatter, [NotNull] ILocalizationRegistry localizationRegistry, [NotNull] ApiMarketInformationDTO market) : base(dataFormatter, localizationRegistry, market)
        {
            OpeningOrders = new ObservableCollection<OpeningOrderViewModel>();
        }

        public override void RefreshFields()
        {
            base.RefreshFields();

            // Each child is refreshed in collection order after the row's own fields.
            OpeningOrders.Foreach(o => o.RefreshFields());
        }
    }
}
