/*
 * A filter menu item where checking one item unchecks every other item in its tree, and which can
 * be found by tag id plus option filter.
 */
using System.Linq;

namespace SolnoTix.TerminalModule.ViewModels
{
	public class TagFilterMenuItemViewModel : FilterMenuItemViewModel
	{
		public OptionFilter? OptionFilter { get; set; }

		public override bool IsChecked
		{
			get { return base.IsChecked; }
			set
			{
				// Other items are cleared before this one is set, starting from the topmost
				// ancestor, or from this item when it has no parent.
				if (value)
					UncheckOther(FindTopMostParent() ?? this);

				base.IsChecked = value;
			}
		}

		public int TagId { get; set; }

		public TagFilterMenuItemViewModel()
		{
		}

		public TagFilterMenuItemViewModel(string name, int id, FilterMenuItemViewModel parentTag)
		{
			Name = name;
			TagId = id;
			Parent = parentTag;
		}

		public TagFilterMenuItemViewModel FindTagById(int id, OptionFilter? filter)
		{
			// Depth-first search that returns the first match in pre-order, or null if nothing
			// matches.
			return TagId == id && OptionFilter == filter
				? this
				: Children.OfType<TagFilterMenuItemViewModel>().Select(i => i.FindTagById(id, filter)).FirstOrDefault(result => result != null);
		}

		protected override void OnToggleCommand()
		{
			// A toggle only ever checks, so clicking a checked item leaves it checked.
			IsChecked = true;
		}

		private void UncheckOther(FilterMenuItemViewModel item)
		{
			if (item != this)
				item.IsChecked = false;

			foreach (var child in item.Children)
			{
				UncheckOther(child);
			}
		}

		private FilterMenuItemViewModel FindTopMostParent()
		{
			var root = Parent;
			while (root?.Parent != null)
			{
				root = root.Parent;
			}

			return root;
		}
	}
}
