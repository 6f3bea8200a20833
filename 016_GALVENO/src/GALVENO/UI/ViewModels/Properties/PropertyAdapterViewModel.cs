/*
 * Builds a two-level tree of property items: parent groups hold item groups, and item groups hold
 * items. Subclasses fill the tree through AddItems before Initialize. Initialize pulls current
 * values into every item through Set, and submit writes them back through Update before the base
 * submit runs. Any change to an item's properties re-evaluates whether the submit command can
 * execute.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using IxneDor.Collections;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using Prism.Events;
using SolnoTix.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace GALVENO.UI.ViewModels.Properties
{
	public abstract class PropertyAdapterViewModel : DialogViewModel, IPropertyAdapterViewModel
	{
		public ObservableCollection<ParentGroup> Items { get; } = new ObservableCollection<ParentGroup>();

		private ParentGroup _selectedGroup;

		private ItemGroup _selectedSubGroup;

		public ParentGroup SelectedGroup
		{
			get { return _selectedGroup; }

			set
			{
				// Choosing a group also selects its first subgroup; a null group leaves the
				// subgroup unchanged.
				Set(ref _selectedGroup, value, () =>
				{
					if (value != null)
					{
						SelectedSubGroup = value.Children.FirstOrDefault();
					}
				});
			}
		}

		public ItemGroup SelectedSubGroup
		{
			get { return _selectedSubGroup; }

			set { Set(ref _selectedSubGroup, value); }
		}
		/// <summary>
		/// The setter raises no notification, so Initialize raises it manually after computing it.
		/// </summary>
		public bool IsGroupVisible { get; private set; }

		public bool IsSubGroupVisible { get; set; }

		/// <summary>
		/// The constant containing information about the control with the name element.
		/// </summary>
		public const string KeyName = "PropertyAdapterViewModelBase_Name";

		protected PropertyAdapterViewModel(ILocalizationRegistry localizationRegistry,
			IEventAggregator eventAggregator = null)
			: base(localizationRegistry, eventAggregator)
		{
			IsSubGroupVisible = true;
			DialogHeight = 600;
			DialogWidth = 640;
			DialogMinWidth = 300;
		}

		protected override void OnSubmit()
		{
			Items.ForEach(p => p.Update());
			base.OnSubmit();
		}

		public override void Initialize()
		{
			Items.ForEach(p => p.Set());
			SelectedGroup = Items.FirstOrDefault();
			// A single group, e.g. from AddItems with empty keys, hides the group selector.
			IsGroupVisible = Items.Count > 1;
			OnPropertyChanged("IsGroupVisible");
			base.Initialize();
		}

		protected void AddItems(PropertyGroup[] groups)
		{
			Array.ForEach(groups, g => AddItems(g.GroupKey, g.SubGroupKey, g.Properties));
		}

		protected void AddItems(params ItemBase[] items)
		{
			AddItems(string.Empty, string.Empty, items);
		}

		/// <summary>
		/// Groups and subgroups are matched by key and created on first use. AutomationIds chain,
		/// so group A, subgroup B and item C give pi_A_B_C.
		/// </summary>
		protected void AddItems(string groupKey, string subgroupKey, System.Collections.Generic.IEnumerable<ItemBase> items)
		{
			var group = Items.FirstOrDefault(i => i.Key == groupKey);
			if (group == null)
			{
				group = new ParentGroup(LocalizationRegistry, groupKey) { AutomationId = "pi_" + groupKey };
				Items.Add(group);
			}

			var subGroup = group.Children.FirstOrDefault(i => i.Key == subgroupKey);
			if (subGroup == null)
			{
				subGroup = new ItemGroup(LocalizationRegistry, subgroupKey) { AutomationId = group.AutomationId + "_" + subgroupKey }; ;
				group.Children.Add(subGroup);
			}
			items.ForEach(i =>
			{
				i.AutomationId = subGroup.AutomationId + "_" + i.Key;
				// Inserting at index 0 reverses the order of addition: adding x then y shows y
				// before x.
				subGroup.Children.Insert(0, i);
				i.PropertyChanged += OnItemPropertyChanged;
			});
		}

		protected void AddItems(string groupKey, string subgroupKey, params ItemBase[] items)
		{
			AddItems(groupKey, subgroupKey, (System.Collections.Generic.IEnumerable<ItemBase>)items);
		}

		private void OnItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			SubmitCommand.RaiseCanExecuteChanged();
		}
	}
}
