using System;
using IxneDor.Interfaces.Localization;

namespace GALVENO.UI.ViewModels.Properties.PropertyItems
{
	/// <summary>
	/// Class represeting property item object
	/// </summary>
	/// <typeparam name="T">Type of value</typeparam>
	public class PropertyItem<T> : ItemBase
	{
		private T _value;

		private string _tooltip;

		private readonly Action<T> _setter;

		private readonly Func<T> _getter;

		/// <summary>
		/// Value
		/// </summary>
		public virtual T Value
		{
			get { return _value; }
			set
			{
				Set(ref _value, value);
			}
		}

		/// <summary>
		/// Value used in place of a null value
		/// </summary>
		public virtual T NullValue
		{
			get; set;
		}

		/// <summary>
		/// Tooltip message for item
		/// </summary>
		public string Tooltip
		{
			// The tooltip is hidden while the item is disabled but is kept for when it is enabled
			// again.
			get { return IsEnabled ? _tooltip : null; }
			set
			{
				_tooltip = value;
			}
		}

		/// <summary>
		/// Time of tooltip displaying in milliseconds
		/// </summary>
		public int TooltipDuration
		{
			get; set;
		}

		/// <summary>
		/// Is item enabled
		/// </summary>
		public bool IsEnabled
		{
			get; set;
		}

		/// <summary>
		/// CTOR
		/// </summary>
		public PropertyItem(ILocalizationRegistry localizationRegistry,
			Func<T> getter,
			Action<T> setter,
			string name,
			T nullValue = default(T))
			: base(localizationRegistry, name)
		{
			_getter = getter;
			_setter = setter;
			// Default tooltip display time is 5000 ms, that is 5 seconds.
			TooltipDuration = 5000;
			IsEnabled = true;
			NullValue = nullValue;
		}

		/// <summary>
		/// Special CTOR for FakePropertyItem only
		/// </summary>
		protected PropertyItem(Func<T> getter,
			Action<T> setter,
			string name,
			T nullValue = default(T))
			: base(name)
		{
			_getter = getter;
			_setter = setter;
			TooltipDuration = 5000;
			IsEnabled = true;
			NullValue = nullValue;
		}

		/// <summary>
		/// Update value
		/// </summary>
		public override void Update()
		{
			// The edited value is pushed back only here, so changes made before Submit stay local.
			_setter(Value);
		}

		/// <summary>
		/// Set value from COR
		/// </summary>
		public override void Set()
		{
			// Reloads from the source and overwrites any unsaved edit.
			Value = _getter();
		}
	}
}
