using IxneDor;
using IxneDor.Helpers;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;

namespace GALVENO.UI.ViewModels
{
    /// <summary>
    /// Row wrapper that raises change notification when its Data value is replaced.
    /// </summary>
    public class DataRow<T> : LocalizableObject
    {
        private static readonly string DataPropertyName = PropertyName.For<DataRow<T>>(p => p.Data);
        private T _data;

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public T Data
        {
            get { return _data;}
            set { Set(ref _data, value, DataPropertyName); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataRow&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public DataRow(T data, ILocalizationRegistry localizationRegistry=null):base(localizationRegistry)
        {
            // The constructor writes the field directly, so the first value raises no change
            // notification.
            _data = data;
        }
    }
}
