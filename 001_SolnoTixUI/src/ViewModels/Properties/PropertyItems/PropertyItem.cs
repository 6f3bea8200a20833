namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using System;
    using System.Linq.Expressions;
    using System.Windows;

    using IxneDor.Helpers;
    using GALVENO.Services.Localization;

    /// <summary>
    /// Represents view model class for simple chart object properies.
    /// </summary>
    /// <typeparam name="T">Type of chart object</typeparam>
    public class PropertyItem<T> : ItemBase
    {
        #region Fields

        /// <summary>
        /// The property name is computed once per closed generic type and is used to raise change
        /// notifications for Value.
        /// </summary>
        protected static readonly string ValuePropertyName = PropertyName.For<PropertyItem<T>>(p => p.Value);
        private readonly Action<T> _setter;
        private readonly Func<T> _getter;
        /// <summary>
        /// This is the editor's working copy. The getter and setter fill it from the target object
        /// and write it back.
        /// </summary>
        private T _value;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value of chart object.
        /// </summary>
        public virtual T Value
        {
            get { return this._value; }
            // Set raises the change notification under ValuePropertyName. Whether equal values are
            // skipped depends on the base class.
            set { this.Set(ref this._value, value, ValuePropertyName); }
        }

        /// <summary>
        /// Gets or sets the null value of chart object.
        /// </summary>
        public virtual T NullValue { get; set; }

        /// <summary>
        /// Gets or sets tooltip text of editor. Suppressed message about request Tooltip type to be Object or String.
        /// </summary>
        public string Tooltip { get; set; }

        /// <summary>
        /// Gets or sets tooltip duration visualized in editor.
        /// </summary>
        public int TooltipDuration { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the editor should be enabled
        /// </summary>
        public bool IsEnabled { get; set; }

        #endregion

        #region Constructor
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyItem"/> class.
        /// </summary>
        /// <param name="localizationRegistry"> </param>
        /// <param name="getter">Function which gets value of property in this case of <see cref="PropertyItem"/></param>
        /// <param name="setter">Fucntion which sets value to <see cref="PropertyItem"/></param>
        /// <param name="name">Name of the property that corresponds to localization key name.</param>
        /// <param name="nullValue">Value, of <see cref="PropertyItem"/> which means null value of T</param>
        public PropertyItem(ILocalizationRegistry localizationRegistry, Func<T> getter, 
            Action<T> setter, string name, T nullValue = default(T))
            : base(localizationRegistry, name)
        {
            this._getter = getter;
            this._setter = setter;
            // The tooltip shows for 5000 ms by default. Both constructors set the same defaults
            // and must be kept in step.
            this.TooltipDuration = 5000;
            this.IsEnabled = true;
            this.NullValue = nullValue;
        }

        /// <summary>
        /// This constructor passes no localization registry to the base class. LineModel uses it
        /// with a null registry and an empty name.
        /// </summary>
        protected PropertyItem(Func<T> getter, Action<T> setter, string name, T nullValue = default(T))
            : base(name)
        {
            this._getter = getter;
            this._setter = setter;
            this.TooltipDuration = 5000;
            this.IsEnabled = true;
            this.NullValue = nullValue;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Updates value of object property and style of the whole chart due to changes.
        /// </summary>
        public override void Update()
        {
            // Pushes the edited Value to the target through the setter. Nothing is written back
            // until this is called.
            this._setter.Invoke(this.Value);
        }

        /// <summary>
        /// Sets value of this object.
        /// </summary>
        public override void Set()
        {
            // Reloads Value from the target, discarding any edits not yet written back.
            this.Value = this._getter.Invoke();
        }

        #endregion
    }
}
