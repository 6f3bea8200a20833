/*
 * Describes where a context menu was opened: the clicked object, its frame, a decimal value and a
 * settable WPF point.
 */
using System.Windows;

using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ContextMenus
{
    public interface IMenuContext
    {
        object AssociatedObject { get; }
        decimal Value { get; }
        IFrame Frame { get; }
        Point Point { get; set; }
    }
}
