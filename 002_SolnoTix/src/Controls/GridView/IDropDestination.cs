/*
 * Drop target that reports a panel title, checks whether a described drop is allowed, including
 * dropping inside, and returns an Action for the drop.
 */
namespace SolnoTix.Controls.GridView
{
    public interface IDropDestination
    {
        string PanelTitle { get; }
        bool CanDrop(DropIndicationDetails details);
        bool CanDropInside(DropIndicationDetails details);
        System.Action Drop(DropIndicationDetails details);
    }
}
