/*
 * Hosts an economic calendar list view model in a non-modal dialog. The dialog takes its grid
 * settings from the property registry's economic calendar entry and its title from a localization
 * key. While the dialog is loaded it listens for EconomiCalendarItemChanged. Each row published on
 * that event becomes the list's selected item, so other parts of the program can drive the
 * selection here.
 */
using GALVENO.UI;
using GALVENO.UI.Core;
using GALVENO.Services.Localization;
using GALVENO.UI.ViewModels;
using IxneDor.Interfaces.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.UI.ViewModels;
using SolnoTix.UI.ViewModels.Properties;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Research
{
    public class EconomicCalendarFullViewModel : GridAwareDialogViewModel
    {
        private readonly IPropertyRegistry _propertyRegistry;

        public EconomicCalendarListViewModel ListViewModel { get; private set; }

        #region 

        public override ViewType ViewType { get { return TerminalDialogViews.EconomicCalendarFull; } }

        public override ICommonGridPropertyViewModel PropertyModel { get { return _propertyRegistry.Properties.EconomicCalendarFullProperties; } }

        #endregion 

        #region 

        public override string GridId { get { return "EconomicCalendarFullListViewModel"; } }

        protected override string KeyTitle { get { return "MainMenu_ResearchAndIdeas_EconomicCalendar"; } }

        #endregion 

        #region 

        public EconomicCalendarFullViewModel(EconomicCalendarListViewModel listViewModel,
            ILocalizationRegistry localizationRegistry, Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator, IPropertyRegistry propertyRegistry)
            : base(localizationRegistry, eventAggregator)
        {
            _propertyRegistry = propertyRegistry;

            ListViewModel = listViewModel;

            // The list is registered as a child model so the base dialog includes it in its own
            // handling of child models.
            AddModel(ListViewModel);

            IsModal = false;
        }

        #endregion 

        #region 

        public override void OnLoad()
        {
            base.OnLoad();

            // Subscribing on load and unsubscribing on close keep the pairing balanced, so a
            // closed dialog no longer moves the list selection.
            EventAggregator.GetEvent<EconomiCalendarItemChanged>().Subscribe(OnEconomiCalendarItemChanged);
        }

        public override void OnClose()
        {
            base.OnClose();
            EventAggregator.GetEvent<EconomiCalendarItemChanged>().Unsubscribe(OnEconomiCalendarItemChanged);
        }

        void OnEconomiCalendarItemChanged(EconomicCalendarListDataRow row)
        {
            // Whatever row is published becomes the selection, with no check that the list
            // contains it.
            ListViewModel.SelectedItem = row;
        }

        #endregion 
    }
}
