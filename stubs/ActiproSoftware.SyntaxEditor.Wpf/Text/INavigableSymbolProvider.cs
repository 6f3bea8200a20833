// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the service listing the types and members of a document.
namespace ActiproSoftware.Text
{
    /// <summary>
    /// Lists the symbols of a document that the symbol selector offers.
    /// </summary>
    public interface INavigableSymbolProvider
    {
    }
}
