/*
 * Docking items factory that applies DockingHelper.SetDefaultState to every newly generated pane
 * group and split container before returning it to the docking control.
 */
using SolnoTix.UI.Business.Docking;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;

namespace GALVENO.UI.Docking
{
    class DockingFactory : DefaultGeneratedItemsFactory
    {
        public override RadPaneGroup CreatePaneGroup()
        {
            RadPaneGroup item = base.CreatePaneGroup();
            DockingHelper.SetDefaultState(item);
            return item;
        }

        public override RadSplitContainer CreateSplitContainer()
        {
            RadSplitContainer item = base.CreateSplitContainer();
            DockingHelper.SetDefaultState(item);
            return item;
        }
    }
}
