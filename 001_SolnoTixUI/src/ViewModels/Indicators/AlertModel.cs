/*
 * Plain settable holder for an alert's name, text, sound and enabled flag.
 */
namespace SolnoTix.UI.ViewModels.Indicators
{
    public class AlertModel
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public string Sound { get; set; }

        public bool Enabled { get; set; }
    }
}
