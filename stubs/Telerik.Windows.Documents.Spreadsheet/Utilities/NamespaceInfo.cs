// Stand-in for Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet): the namespace of
// the spreadsheet utilities. The parts import it but use none of its types; this internal marker
// only keeps the namespace in the assembly.
namespace Telerik.Windows.Documents.Spreadsheet.Utilities
{
    /// <summary>
    /// Marks the namespace.
    /// </summary>
    internal static class NamespaceInfo
    {
    }
}
