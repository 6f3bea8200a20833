
/*
 * Prism interaction notification that carries a chart snapshot image, with an optional target size
 * set only by the constructor taking a size.
 */
namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart
{
    using System.Drawing;

    using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

    public class ChartSnapshotNotification : Notification
    {
        public Image Image { get; set; }

        public Size? DesiredSize { get; private set; }

        public ChartSnapshotNotification()
        {
        }

        public ChartSnapshotNotification(Size size)
        {
            this.DesiredSize = size;
        }
    }
}
