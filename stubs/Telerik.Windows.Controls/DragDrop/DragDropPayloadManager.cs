// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the drag payload manager.
namespace Telerik.Windows.DragDrop
{
    using System.Windows;

    /// <summary>
    /// Makes and reads the data carried by a drag.
    /// </summary>
    public static class DragDropPayloadManager
    {
        /// <summary>
        /// A new payload; data is added with SetData.
        /// </summary>
        public static DataObject GeneratePayload(object converter) => new DataObject();

        /// <summary>
        /// The data of a format in a payload, or null.
        /// </summary>
        public static object GetDataFromObject(object data, string format) => (data as IDataObject)?.GetDataPresent(format) == true ? ((IDataObject)data).GetData(format) : null;
    }
}
