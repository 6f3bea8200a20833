/*
 * A mutable bag of context for a menu: a decimal value, an associated object, a frame and a point.
 */
using System.Windows;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ContextMenus
{
    public class MenuContext : IMenuContext
    {
        public decimal Value { get; set; }

        public object AssociatedObject { get; set; }

        public IFrame Frame { get; set; }

        public Point Point { get; set; }
    }
}
