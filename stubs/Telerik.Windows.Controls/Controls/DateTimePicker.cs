// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the plain date picker.
namespace Telerik.Windows.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// Picks a date (SelectedDate).
    /// </summary>
    public class DateTimePicker : DatePicker
    {
    }
}
