using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;

namespace GALVENO.UI.ViewModels.Properties.PropertyItems
{
	/// <summary>
	/// Auxiliary class for representing hierarchical structures.
	/// </summary>
	public abstract class ItemBase : LocalizableObject
	{
		private readonly string _name;

		public string Key { get; }

		/// <summary>
		/// A fixed name wins. Otherwise the key is looked up on each read, so the text follows the
		/// current language.
		/// </summary>
		public string Name { get { return _name ?? base.GetString(Key); } }

		public string AutomationId { get; set; }

		protected ItemBase(ILocalizationRegistry localizationRegistry, string nameKey)
			: base(localizationRegistry)
		{
			Key = nameKey;
		}

		/// <summary>CTOR
		/// </summary>
		protected ItemBase(string name)
			: base(null)
		{
			// The given name is used both as the key and as the display text.
			_name = Key = name;
		}

		/// <summary>
		/// Update value
		/// </summary>
		public virtual void Update()
		{
		}

		/// <summary>
		/// Set value from COR
		/// </summary>
		public virtual void Set()
		{
		}
	}
}
