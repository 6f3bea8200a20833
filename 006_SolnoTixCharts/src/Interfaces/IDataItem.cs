/*
 * Describes one displayed data entry as a view model: an id, name, value and details text, an
 * optional color and a read-only visibility flag.
 */
using System.ComponentModel;
using System.Windows.Media;

using GALVENO.UI.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    public interface IDataItem: IViewModelBase, INotifyPropertyChanged

    {
        object Id { get; set; }
        string Name { get; set; }
        string Value { get; set; }
        string Details { get; set; }
        /// <summary>
        /// The color is nullable, so an entry can carry no color at all.
        /// </summary>
        Color? Color { get; set; }
        bool IsVisible { get; }
    }
}
