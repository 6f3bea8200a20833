/*
 * Extension methods that read drag-and-drop payload entries by three fixed string keys: drop
 * indication details, the dragged item and an action to run on drop. The drag source must store
 * its data under these same keys for the lookups to find it.
 */
using SolnoTix.Controls.GridView;
using Telerik.Windows;
using Telerik.Windows.DragDrop;

namespace SolnoTix.Controls.Helpers
{
    public static class DraggingHelper
    {
        public static readonly string DropDetails = "DropDetails";
        public static readonly string DraggedItem = "DraggedItem";
        public static readonly string OnDropAction = "OnDropAction";

        public static DropIndicationDetails GetDetails(this DragEventArgs args)
        {
            // The "as" cast yields null when the entry is not a DropIndicationDetails.
            return DragDropPayloadManager.GetDataFromObject(args.Data, DropDetails) as DropIndicationDetails;
        }

        public static T GetDraggedItem<T>(this DragEventArgs args) where T : class
        {
            return args.GetDraggedItem() as T;
        }

        public static object GetDraggedItem(this DragEventArgs args)
        {
            return DragDropPayloadManager.GetDataFromObject(args.Data, DraggedItem);
        }

        public static System.Action GetOnDropAction(this DragDropCompletedEventArgs args)
        {
            return DragDropPayloadManager.GetDataFromObject(args.Data, OnDropAction) as System.Action;
        }
    }
}
