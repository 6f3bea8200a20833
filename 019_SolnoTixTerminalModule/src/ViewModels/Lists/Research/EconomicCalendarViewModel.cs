/*
 * Hosts the economic calendar list inside a grid panel of fixed default size. The constructor
 * starts the first data load, adds the list as a child model, and subscribes to its property
 * changes so that each SelectedItem change is published through the EconomiCalendarItemChanged
 * event. Both commands go through one dialog helper, which reuses a full calendar dialog that is
 * already open or opens a new one.
 */
namespace SolnoTix.TerminalModule.ViewModels.Lists.Research
{
    #region Using

    using System.ComponentModel;
    using System.Linq;
    using GALVENO.UI.ViewModels;
    using IxneDor.Helpers;
    using GALVENO.UI.Docking;
    using GALVENO.UI.Interfaces;
    using GALVENO.UI.Commands;
    using SolnoTix.Controls.Commands;
    using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
    using SolnoTix.TerminalModule.Views.Lists;
    using SolnoTix.UI.ViewModels.Properties;
    using SolnoTix.UI.ViewModels;
    using GALVENO.Services.Localization;
    using IxneDor.Interfaces.Localization;
    using Microsoft.Practices.Prism.Events;

    #endregion Using

    public class EconomicCalendarViewModel : StatefulGridViewModel<EmptyState>
    {
        #region Constants

        private const double DefaultWidth = 700;
        private const double DefaultHeight = 500;

        #endregion Constants

        #region Private Members

        private readonly IInteractionService _interactionService;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly EconomiCalendarItemChanged _economiCalendarItemChanged;

        #endregion Private Members

        #region Properties

        public override string GridId
        {
            get { return "EconomicCalendarViewModel"; }
        }

        public override ICommonGridPropertyViewModel PropertyModel
        {
            // The grid properties come from the shared property registry and are not created here.
            get { return _propertyRegistry.Properties.EconomicCalendarProperties; }
        }

        protected override string TitleResourceKey
        {
            get { return "Resources.MainMenu_ResearchAndIdeas_EconomicCalendar"; }
        }

        public EconomicCalendarListViewModel ListViewModel { get; private set; }

        public IDelegateCommand FullCalendarCommand { get; private set; }

        public DelegateCommandEx SelectItemCommand { get; private set; }

        /// <summary>
        /// Width and Height always return the constants, 700 by 500.
        /// </summary>
        public override double Width
        {
            get { return DefaultWidth; }
        }

        public override double Height
        {
            get { return DefaultHeight; }
        }

        #endregion Properties

        public EconomicCalendarViewModel(IInteractionService interactionService, IPropertyRegistry propertyRegistry, 
            ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator,
            EconomicCalendarListViewModel economicCalendarListViewModel) : base(localizationRegistry, eventAggregator)
        {
            _interactionService = interactionService;
            _propertyRegistry = propertyRegistry;

            ListViewModel = economicCalendarListViewModel;
            // Starts the first load without the busy flag that the list's own view command would
            // set.
            ListViewModel.UpdateRows();
            ListViewModel.PropertyChanged += OnListViewModelPropertyChanged;

            AddModel(ListViewModel);

            FullCalendarCommand = new DelegateCommandEx(OnFullCalendarCommand);
            SelectItemCommand = new DelegateCommandEx(OnSelectItemCommand);

            // Fetched once and reused by both publishing paths.
            _economiCalendarItemChanged = EventAggregator.GetEvent<EconomiCalendarItemChanged>();
        }

        private void OnListViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only selection changes are passed on; other list notifications, such as IsBusy or
            // the dates, are ignored.
            if (e.PropertyName == EconomicCalendarListViewModel.SelectedItemPropertyName)
                _economiCalendarItemChanged.Publish(ListViewModel.SelectedItem);
        }

        private void OnSelectItemCommand()
        {
            ShowDialog();
            // Publishes after the dialog is shown or activated. It publishes even when the
            // selection has not changed, unlike the property-change path.
            _economiCalendarItemChanged.Publish(ListViewModel.SelectedItem);
        }

        private void OnFullCalendarCommand()
        {
            ShowDialog();
        }

        private void ShowDialog()
        {
            // Searches the open dialogs for a full calendar view model. If one exists it is
            // activated, otherwise a new EconomicCalendarFullListView dialog is opened, so
            // repeated commands do not stack copies.
            var viewModel = _interactionService.OpenedDialogViewModels.OfType<EconomicCalendarFullViewModel>().FirstOrDefault();
            if (viewModel == null)
                _interactionService.ShowDialog<EconomicCalendarFullListView, EconomicCalendarFullViewModel>();
            else
                viewModel.ActivateView();
        }
    }
}
