// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the progress bar.
namespace Telerik.Windows.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// A progress bar.
    /// </summary>
    public class RadProgressBar : ProgressBar
    {
    }
}
