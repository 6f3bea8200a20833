using System.Collections.ObjectModel;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;

namespace GALVENO.UI.ViewModels.Properties.PropertyItems
{
	/// <summary>
	/// Base group class desribing group describing group
	/// </summary>
	/// <typeparam name="T">See <see cref="ItemBase"/></typeparam>
	public class GroupBase<T> : ItemBase
		where T : ItemBase
	{
		public ObservableCollection<T> Children { get; }

		public override void Update()
		{
			// Updates and loads pass down the tree, so calling them on the top group covers every
			// item.
			Children.ForEach(p => p.Update());
		}

		public override void Set()
		{
			Children.ForEach(p => p.Set());
		}

		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="localizationRegistry">Localization service</param>
		/// <param name="nameKey">Name resource name</param>
		public GroupBase(ILocalizationRegistry localizationRegistry, string nameKey)
			: base(localizationRegistry, nameKey)
		{
			Children = new ObservableCollection<T>();
		}
	}
}
