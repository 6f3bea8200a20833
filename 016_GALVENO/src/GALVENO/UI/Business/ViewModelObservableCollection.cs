/*
 * Holds view models in an observable list and ties their lifecycle to membership. Items
 * implementing IViewModelBase get OnClose when they leave through Fill, ClearItems or RemoveItem,
 * and load, close and view-info calls on the list are passed on to each such item. Items of any
 * other type are skipped, since every pass filters with OfType or an as-cast.
 */
using System;
using System.Linq;
using System.Windows;
using IxneDor.Collections;
using GALVENO.UI.Interfaces;

namespace GALVENO.UI.Business
{
	[Serializable]
	public class ViewModelObservableCollection<T> : ObservableCollectionEx<T>, IViewModelBase
	{
		public override void Fill(System.Collections.Generic.IEnumerable<T> data)
		{
			// Closing runs before base.Fill so the old items are still in Items and can be
			// reached.
			Items.OfType<IViewModelBase>().ForEach(e => e.OnClose());
			base.Fill(data);
		}

		protected override void ClearItems()
		{
			Items.OfType<IViewModelBase>().ForEach(e => e.OnClose());
			base.ClearItems();
		}

		protected override void RemoveItem(int index)
		{
			(Items[index] as IViewModelBase)?.OnClose();
			base.RemoveItem(index);
		}

		public void OnLoaded(object sender, RoutedEventArgs e)
		{
			Items.OfType<IViewModelBase>().ForEach(a => a.OnLoad());
		}

		public void OnLoad()
		{
			Items.OfType<IViewModelBase>().ForEach(e => e.OnLoad());
		}

		public void OnClose()
		{
			Items.OfType<IViewModelBase>().ForEach(e => e.OnClose());
		}

		public System.Collections.Generic.IEnumerable<IViewModelBase> ChildModels
		{
			get { return Items.OfType<IViewModelBase>(); }
		}

		public void SetViewInfo(Core.ViewType viewType, Guid id)
		{
			ChildModels.Foreach(model => model.SetViewInfo(viewType, id));
		}
	}
}
