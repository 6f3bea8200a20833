/*
 * Hands the docking control new pane groups and split containers that are first set up by
 * DockingHelper.SetDefaultState and then marked AllowDrop = false, so these generated containers
 * take no drops.
 */
using GALVENO.UI.Docking;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;

namespace SolnoTix.Controls.Docking
{
    class DockingFactory : DefaultGeneratedItemsFactory
    {
        public override RadPaneGroup CreatePaneGroup()
        {
            var pane = base.CreatePaneGroup();
            DockingHelper.SetDefaultState(pane);
            pane.AllowDrop = false;
            return pane;
        }

        public override RadSplitContainer CreateSplitContainer()
        {
            var pane = base.CreateSplitContainer();
            DockingHelper.SetDefaultState(pane);
            pane.AllowDrop = false;
            return pane;
        }
    }
}
