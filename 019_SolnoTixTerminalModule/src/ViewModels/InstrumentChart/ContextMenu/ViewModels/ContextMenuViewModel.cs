/*
 * Base for the chart context menu view models. Init stores the menu context and chart model, then
 * calls the OnContextChange hook that subclasses extend to reload their own state. The shared
 * restore-default command forwards both its check and its execution to the chart model's own
 * command, passing the context's associated object.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Interfaces;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels
{
    public class ContextMenuViewModel : ViewModelBase, IContextMenuViewModel
    {
        #region Protected Properties

        protected IMenuContext Context { get; private set; }

        #endregion

        #region Public Interface

        public ITerminalChartViewModel ChartModel { get; private set; }
        public IDelegateCommand RestoreDefaultCommand { get; } 
        /// <summary>
        /// False when the chart model has no market.
        /// </summary>
        public bool IsKnockoutMarket => ChartModel.Market?.IsKnockout ?? false;

        #endregion

        #region Constructor, distructor       

        protected ContextMenuViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator = null) : base(localizationRegistry, eventAggregator)
        {
            RestoreDefaultCommand = new DelegateCommandEx(OnRestoreDefault, CanRestoreDefault);
        }

        protected ContextMenuViewModel()
        {
            RestoreDefaultCommand = new DelegateCommandEx(OnRestoreDefault, CanRestoreDefault);
        }

        public void Init(IMenuContext context, ITerminalChartViewModel model)
        {
            Context = context;
            ChartModel = model;
            OnContextChange();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// After Clear, members that read ChartModel or Context, such as the restore-default check,
        /// need a new Init before use.
        /// </summary>
        public virtual void Clear()
        {
            ChartModel = null;
            Context = null;
        }

        protected virtual void OnContextChange()
        {
            // Re-queried because the restore-default check depends on the associated object that
            // has just changed.
            RestoreDefaultCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Private Helpers

        private bool CanRestoreDefault() => ChartModel.RestoreDefaultCommand.CanExecute(Context.AssociatedObject);

        private void OnRestoreDefault() => ChartModel.RestoreDefaultCommand.Execute(Context.AssociatedObject);

        #endregion
    }
}
