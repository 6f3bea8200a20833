using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Controls
{
    /// <summary>
    /// The trade quantity box of an instrument tile; the tile sets the quantity model as its data
    /// context.
    /// </summary>
    public partial class QuantityView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuantityView"/> class.
        /// </summary>
        public QuantityView()
        {
            InitializeComponent();
        }
    }
}
