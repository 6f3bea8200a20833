/*
 * Marks docking panes whose view is a SearchForMarketView as needing the base flyout class's
 * custom click handling, and every other pane as not needing it.
 */
namespace SolnoTix.TerminalModule.Behaviors
{
	using SolnoTix.Controls.Behaviors;
	using GALVENO.UI.Docking;
	using Views.Lists.Instruments;
	using Telerik.Windows.Controls;

	public class TerminalFlyoutBehavior : CustomClickFlyoutBehavior
	{
		protected override bool HasCustomBehavior(RadPane pane)
		{
			return pane.GetView() is SearchForMarketView;
		}
	}
}
