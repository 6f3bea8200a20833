/*
 * Reads drag-and-drop payload entries from Telerik DragEventArgs under the two format keys
 * declared here: drop indication details and the dragged item.
 */
using SolnoTix.Controls.GridView;
using Telerik.Windows.DragDrop;

namespace SolnoTix.UI.Helpers
{
    public static class DraggingHelper
    {
        public static readonly string DropDetails = "DropDetails";
        public static readonly string DraggedItem = "DraggedItem";
        public static DropIndicationDetails GetDetails(this DragEventArgs args)
        {
            return DragDropPayloadManager.GetDataFromObject(args.Data, DropDetails) as DropIndicationDetails;
        }

        /// <summary>
        /// Returns null when the payload has no dragged item or the item is not a T, because the as
        /// cast turns a type mismatch into null.
        /// </summary>
        public static T GetDraggedItem<T>(this DragEventArgs args) where T : class
        {
            return GetDraggedItem(args) as T;
        }

        public static object GetDraggedItem(this DragEventArgs args)
        {
            return DragDropPayloadManager.GetDataFromObject(args.Data, DraggedItem);
        }
    }
}
