/*
 * Editable snapshot of an IAlert's text, sound and enabled flag. PropertyName stays fixed, and as
 * an ITriggerBase it always returns null for its series.
 */
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.UI.ViewModels.Indicators.Properties
{
    public class AlertViewModel : IAlert, ITriggerBase
    {
        public ITriggerDataSeries Series => null;
        public string PropertyName { get; }
        public string Text { get; set; }
        public string Sound { get; set; }
        public bool Enabled { get; set; }

        public AlertViewModel(IAlert alert)
        {
            PropertyName = alert.PropertyName;
            Text = alert.Text;
            Sound = alert.Sound;
            Enabled = alert.Enabled;
        }
    }
}
