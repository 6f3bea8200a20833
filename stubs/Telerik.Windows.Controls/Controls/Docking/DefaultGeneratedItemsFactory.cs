// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the factory of generated docking items.
namespace Telerik.Windows.Controls.Docking
{
    /// <summary>
    /// Makes the groups and containers the docking creates itself.
    /// </summary>
    public class DefaultGeneratedItemsFactory
    {
        /// <summary>
        /// A new pane group.
        /// </summary>
        public virtual RadPaneGroup CreatePaneGroup() => new RadPaneGroup();

        /// <summary>
        /// A new split container.
        /// </summary>
        public virtual RadSplitContainer CreateSplitContainer() => new RadSplitContainer();
    }
}
