// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the drop-downs listing an editor's types and members.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Primitives
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Lists the symbols of the bound editor's document; empty here, as no language provides
    /// symbols.
    /// </summary>
    public class NavigableSymbolSelector : Control
    {
        /// <summary>
        /// The editor whose symbols are listed.
        /// </summary>
        public static readonly DependencyProperty SyntaxEditorProperty = DependencyProperty.Register(
            nameof(SyntaxEditor), typeof(SyntaxEditor), typeof(NavigableSymbolSelector));

        /// <summary>
        /// The editor whose symbols are listed.
        /// </summary>
        public SyntaxEditor SyntaxEditor
        {
            get => (SyntaxEditor)this.GetValue(SyntaxEditorProperty);
            set => this.SetValue(SyntaxEditorProperty, value);
        }
    }
}
