/*
 * Wraps an alert source as an editable view model: the constructor copies the property name, text,
 * sound and enabled flag from the given alert, after which text, sound and enabled can be changed
 * freely.
 */
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.UI.ViewModels.Indicators
{
    public class AlertViewModel : IAlert
    {
        public ITriggerDataSeries Series { get; private set; }
        public string PropertyName { get; private set; }
        
        public string Text { get; set; }
        public string Sound { get; set; }
        public bool Enabled { get; set; }

        public AlertViewModel(IAlert source)
        {
            PropertyName = source.PropertyName;
            Text = source.Text;
            Sound = source.Sound;
            Enabled = source.Enabled;
        }
    }
}
