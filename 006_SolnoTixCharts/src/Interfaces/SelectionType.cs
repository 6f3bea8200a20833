/*
 * Kinds of selection passed to ISelectionService.SetStart, with explicit numeric values.
 */
namespace SolnoTix.Charts.Interfaces
{
    public enum SelectionType
    {
        Range = 0,

        Rectangle = 1,

        YRange = 2
    }
}
