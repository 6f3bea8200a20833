/*
 * Alert settings carried by chart lines; the constructor starts with alerts off, an empty sound
 * name and a one-time recurrence.
 */
using SolnoTix.Charts.Alerts;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class AlertHolderTemplate : IAlertHolderTemplate
    {
        public bool IsEnabled { get; set; }
        public string SoundName { get; set; }
        public AlertRecurrency Recurrency { get; set; }

        public AlertHolderTemplate()
        {
            IsEnabled = false;
            SoundName = string.Empty;
            Recurrency = AlertRecurrency.Once;
        }
    }
}
