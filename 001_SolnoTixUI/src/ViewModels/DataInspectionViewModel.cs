/*
 * Shows the items of the latest inspection data provider in a grid and keeps an auto-size-columns
 * flag that persists through saved state. The InspectionDataChangedEvent subscription, made in the
 * constructor and dropped in OnClose, stores the provider and refills Items with the visible items
 * of all its groups. A localization change refills Items from the same provider. Column sizing
 * goes through the Grid assigned from outside: with the flag on, it runs when the flag is assigned
 * and after the first fill. The manual size command is enabled only while the flag is off.
 */
using IxneDor.Collections;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using Prism.Events;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Interfaces;
using SolnoTix.Controls;
using SolnoTix.UI.Business.Events;
using SolnoTix.UI.Business.Events.Arguments;
using System;
using System.Linq;

namespace SolnoTix.UI.ViewModels
{
    /// <summary>
    /// Saved-state object for the view model; a new instance starts with auto-size on, which is
    /// also what RestoreState falls back to.
    /// </summary>
    public class DataInspectionState
    {
        public bool AutoSizeColumnFit { get; set; }

        public DataInspectionState()
        {
            AutoSizeColumnFit = true;
        }
    }

    public class DataInspectionViewModel : GridViewModel<IDataItem>, IStatefulAware
    {
        #region Fields

        private DataInspectionState _state;
        private IInspectionDataProvider _currentProvider;
        private readonly IDataInspectionProperties _properties;
        private bool _autoSizeColumnFit;

        #endregion

        #region Properties

        public bool AutoSizeColumnFit
        {
            get { return _autoSizeColumnFit; }
            set
            {
                Set(ref _autoSizeColumnFit, value);

                // Runs even when Set finds the value unchanged, so assigning true again re-sizes
                // the columns; assigning false sizes nothing.
                TryAutoSizeColumns();
                // The manual command's enabled state depends on this flag, so it is re-queried
                // after every assignment.
                SizeAllColumnsFitCommand.RaiseCanExecuteChanged();
            }
        }

        public IDelegateCommand SizeAllColumnsFitCommand { get; }

        #endregion

        #region Implementation of IStatefulAware

        public string Key
        {
            get { return "DataInspection00000000-0000-0000-0000-000000000000"; }
        }

        public void RestoreState(object state)
        {
            // A null state or one of another type yields the defaults; going through the property
            // also sizes the grid when the flag is on.
            _state = state as DataInspectionState ?? new DataInspectionState();

            AutoSizeColumnFit = _state.AutoSizeColumnFit;
        }

        public object GetCurrentState(GetStateAction action)
        {
            // Writes into the object RestoreState kept, so the same instance is returned on each
            // call.
            _state.AutoSizeColumnFit = AutoSizeColumnFit;

            return _state;
        }

        #endregion

        #region Overrides of GridViewModel<IDataItem>

        public override string GridId => nameof(DataInspectionViewModel);

        public override ICommonGridPropertyViewModel PropertyModel => _properties;

        #endregion

        #region Implementation of IClosable

        public override void OnClose()
        {
            base.OnClose();

            EventAggregator.GetEvent<InspectionDataChangedEvent>().Unsubscribe(OnInspectionDataChanged);
        }

        #endregion

        #region Constructors
        public DataInspectionViewModel(
            IEventAggregator eventAggregator,
            ILocalizationRegistry localizationRegistry,
            ICommonPropertyRegistry propertyRegistry) : base(localizationRegistry, eventAggregator)
        {
            if (eventAggregator == null)
                throw new ArgumentNullException(nameof(eventAggregator));

            SizeAllColumnsFitCommand = new DelegateCommandEx(OnSizeAllColumnsFitCommand, CanSizeAllColumnsFitCommand);

            eventAggregator.GetEvent<InspectionDataChangedEvent>().Subscribe(OnInspectionDataChanged);
            // These properties are also passed to each provider's GetGroups and exposed as
            // PropertyModel.
            _properties = propertyRegistry.GetProperies<IDataInspectionProperties>();
        }

        #endregion

        #region EventHandlers
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            // Rebuilds Items from the stored provider; with no provider yet, this just clears the
            // grid.
            DisplayProviderData();
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Assigned from outside; while it is null, every sizing request does nothing.
        /// </summary>
        public CiGridView Grid { private get; set; }

        private bool CanSizeAllColumnsFitCommand()
        {
            return !AutoSizeColumnFit;
        }

        private void OnSizeAllColumnsFitCommand()
        {
            Grid?.SizeAllColumnsFitCommand.Execute(null);
        }

        private void OnInspectionDataChanged(InspectedDataChangedEventArgs e)
        {
            // A null provider in the event makes the next display clear the grid.
            _currentProvider = e.Provider;

            DisplayProviderData();
        }

        private void DisplayProviderData()
        {
            if (_currentProvider == null)
            {
                Items.Clear();
            }
            else
            {
                // Flattens all groups into one list and drops hidden items: groups of 3 and 2
                // items with one hidden give 4 rows.
                var data = _currentProvider.GetGroups(_properties)
                    .SelectMany(groupItem => groupItem.Items)
                    .Where(e => e.IsVisible)
                    .ToArray();

                Items.Fill(data);
                // Only the first fill from a provider triggers auto-size; later refills leave
                // column widths as they are even with the flag on, unless the flag is assigned
                // again.
                if (_firstData)
                    TryAutoSizeColumns();
                _firstData = false;
            }
        }

        private bool _firstData = true;
        private void TryAutoSizeColumns()
        {
            if (_autoSizeColumnFit)
            {
                OnSizeAllColumnsFitCommand();
            }
        }
        #endregion
    }
}
