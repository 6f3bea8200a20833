/*
 * Non-modal OK/Cancel question shown before a chart panel is closed; on OK it closes the chart
 * through the docking service. Initialize binds the dialog to one chart, moves the PropertyChanged
 * handler off any previous chart, and fills the title and text. Title changes on the chart refresh
 * the text while the dialog is open. The text names the running trading strategy when the chart
 * has one, and OnClose detaches the handler and clears Model.
 */
using System;
using System.ComponentModel;
using System.Windows;
using IxneDor.Attributes;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart;

using Telerik.Windows.Controls;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// View model for closing chart confiirmation dialog
    /// </summary>
    public class CloseChartConfirmationViewModel : MessageBoxViewModel, ICloseChartConfirmationViewModel
    {
        internal const string CloseChartQuestionKey = "CloseChart_Question";
        internal const string CloseChartWithTradingSystemKey = "DockingService_CloseChartWithTradingSystem";
        private readonly IDockingService _dockingService;
        public ITerminalChartViewModel Model { get; set; }

        public CloseChartConfirmationViewModel(IDockingService dockingService, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
            _dockingService = dockingService;
            Buttons = MessageBoxButton.OKCancel;
            DialogImage = MessageBoxImage.Question;
            SizeToContent = true;
            IsModal = false;
        }        

        public void Initialize(ITerminalChartViewModel model)
        {
            // Checked before the handler moves, so a null argument leaves the current binding
            // intact.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            
            // Detaching from the previous chart keeps a reused dialog from reacting to two charts.
            if (Model != null)
            {
                Model.PropertyChanged -= OnChartPropertyChanged;
            }

            Model = model;
            Model.PropertyChanged += OnChartPropertyChanged;
            SetTextFields();
            ActivateView();
        }

        private void OnChartPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a title change refreshes the text. A strategy starting or stopping is not
            // reflected until Initialize runs again.
            if (e.PropertyName == "Title")
            {            
                SetTextFields();
            }
        }

        public override void OnClose()
        {            
            if (Model != null)
            {
                Model.PropertyChanged -= OnChartPropertyChanged;
            }

            Model = null;
            base.OnClose();
        }

        protected override void OnButtonCommand(MessageBoxResult status)
        {
            if (status == MessageBoxResult.OK)
            {
                // Closes the chart bound at Initialize. Any other result leaves the chart open.
                _dockingService.CloseView(Model);
            }

            base.OnButtonCommand(status);
        }

        private void SetTextFields()
        {           
            var tradingSystem = Model.GetRunningStrategy();
            Title = Model.Title;
            // With no running strategy the plain question is shown. Otherwise the formatted text
            // takes the chart title and the strategy name.
            Text = tradingSystem == null ? GetString(CloseChartQuestionKey, false) : GetString(CloseChartWithTradingSystemKey, Model.Title, tradingSystem.Name);
            // Triggers a new measure, because the dialog sizes itself to the changed text.
            OnInvalidateMeasure();
        }
    }
}
