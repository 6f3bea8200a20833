/*
 * Alert defaults mixed into chart-object templates: an enabled flag, a sound name and a recurrency
 * setting.
 */
using SolnoTix.Charts.Alerts;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IAlertHolderTemplate
    {
        bool IsEnabled
        {
            get;
        }

        string SoundName
        {
            get;
        }

        AlertRecurrency Recurrency
        {
            get;
        }
    }
}
