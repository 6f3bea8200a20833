using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Controls
{
    /// <summary>
    /// The trade quantity box of an instrument tile; the tile sets the quantity model as its data
    /// context.
    /// </summary>
    public class QuantityView : UserControl
    {
    }
}
