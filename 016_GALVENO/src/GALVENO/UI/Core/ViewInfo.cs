/*
 * Holds a view's title and id, taken either directly or from a docking pane's title and
 * serialization tag.
 */
using Telerik.Windows.Controls;

using GALVENO.UI.Interfaces;

namespace GALVENO.UI.Core
{
	public class ViewInfo : IViewInfo
	{
		internal ViewInfo(RadPane item)
		{
			// The pane's Title must be a string or null, otherwise this cast throws.
			this.Title = (string)item.Title;
			this.Id = RadDocking.GetSerializationTag(item);
		}

		public ViewInfo(string title, string id)
		{
			this.Title = title;
			this.Id = id;
		}

		public string Title { get; private set; }

		public string Id { get; private set; }
	}
}
