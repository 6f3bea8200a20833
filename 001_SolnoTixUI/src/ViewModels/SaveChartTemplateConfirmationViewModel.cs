/*
 * Confirmation dialog about overriding saved chart settings. The base dialog takes its title from
 * a fixed localization key, and Text is fetched by another key in the constructor, with false
 * passed to GetString. Text can be replaced later through its public setter.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Dialogs;
using Prism.Events;

namespace SolnoTix.UI.ViewModels
{
    public class SaveChartTemplateConfirmationViewModel : DialogViewModel
    {
        #region Private Fields
        private string _text;
        #endregion

        #region Properties

        protected override string KeyTitle => "InstrumentChart_ChartSettings_OverrideConfirmationHeader";
        public string Text
        {
            get { return _text; }
            set { Set(ref _text, value); }
        }
        #endregion


        #region Constructors
        public SaveChartTemplateConfirmationViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator) : base(localizationRegistry, eventAggregator)
        {
            Text = GetString("InstrumentChart_ChartSettings_OverrideConfirmation", false);
        }
        #endregion
    }
}
