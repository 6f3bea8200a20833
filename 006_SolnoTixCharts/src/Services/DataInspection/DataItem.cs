/*
 * A bindable row of inspection data: an identity, name, value text, details and an optional color,
 * each kept in a backing field and written through the inherited Set helper with its property
 * name, plus a visibility flag.
 */
using GALVENO.UI.ViewModels;
using SolnoTix.Charts.Interfaces;
using System.Windows.Media;

namespace SolnoTix.Charts.Services.DataInspection
{
    public class DataItem : ViewModelBase, IDataItem
    {
        /// <summary>
        /// Each item starts with its own fresh object as Id, so two new items never share an
        /// identity until one is assigned.
        /// </summary>
        private object _id = new object();
        private string _name;
        private string _value;
        private string _details;
        private Color? _color;

        public DataItem()
        {
            IsVisible = true;
        }

        public object Id
        {
            get { return _id; }
            set { Set(ref _id, value, "Id"); }
        }

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value, "Name"); }
        }

        public string Value
        {
            get { return _value; }
            set { Set(ref _value, value, "Value"); }
        }

        public string Details
        {
            get { return _details; }
            set { Set(ref _details, value, "Details"); }
        }

        public Color? Color
        {
            get { return _color; }
            set { Set(ref _color, value, "Color"); }
        }

        public bool IsVisible { get; set; }
    }
}
