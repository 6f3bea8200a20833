/*
 * Count plus Drop, which inserts a dropped item at a given index; the attribute silences the rule
 * about the type's name suffix.
 */
using System.Diagnostics.CodeAnalysis;

namespace SolnoTix.Controls.GridView
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public interface IDraggableCollection
    {
        int Count { get; }
        void Drop(object item, int index);
    }
}
