// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the base of the range controls.
namespace Telerik.Windows.Controls
{
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// A control with a value between a minimum and a maximum (ValueProperty).
    /// </summary>
    public abstract class RadRangeBase : RangeBase
    {
    }
}
