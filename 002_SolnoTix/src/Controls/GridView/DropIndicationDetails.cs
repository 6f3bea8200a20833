using GALVENO.UI.ViewModels;
using Telerik.Windows.Controls;

namespace SolnoTix.Controls.GridView
{
	/// <summary>
	/// What a row drag carries: the grid it started in, the dragged item, what it is over now and
	/// where it would drop. The drag visual shows it, so changes are announced.
	/// </summary>
	public class DropIndicationDetails : ViewModelBase
	{
		private object _currentDraggedItem;
		private object _currentDraggedOverItem;
		private DropPosition _currentDropPosition;
		private int _dropIndex;

		/// <summary>
		/// Gets or sets the grid the drag started in.
		/// </summary>
		public object Parent { get; set; }

		/// <summary>
		/// Gets or sets the dragged item.
		/// </summary>
		public object CurrentDraggedItem
		{
			get { return this._currentDraggedItem; }
			set { this.Set(ref this._currentDraggedItem, value); }
		}

		/// <summary>
		/// Gets or sets the item (or panel title) the drag is over.
		/// </summary>
		public object CurrentDraggedOverItem
		{
			get { return this._currentDraggedOverItem; }
			set { this.Set(ref this._currentDraggedOverItem, value); }
		}

		/// <summary>
		/// Gets or sets where the item would drop relative to <see cref="CurrentDraggedOverItem"/>.
		/// </summary>
		public DropPosition CurrentDropPosition
		{
			get { return this._currentDropPosition; }
			set { this.Set(ref this._currentDropPosition, value); }
		}

		/// <summary>
		/// Gets or sets the index in the target list the item would drop at.
		/// </summary>
		public int DropIndex
		{
			get { return this._dropIndex; }
			set { this.Set(ref this._dropIndex, value); }
		}
	}
}
