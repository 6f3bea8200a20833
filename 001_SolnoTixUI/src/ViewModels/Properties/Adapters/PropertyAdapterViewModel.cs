/*
 * Base dialog view model for property editors that arranges editor items into parent groups and
 * subgroups keyed by localization keys. Subclasses add items through the AddItems overloads and
 * then call Initialize, which prepares every group, selects the first group and decides whether
 * the group selector is shown. Choosing a group also selects that group's first subgroup, and on
 * submit every group is updated before the base submit runs. Every added item's property changes
 * refresh the submit command's ability to execute.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using IxneDor;
using IxneDor.Business.Logging;
using IxneDor.Collections;
using IxneDor.Helpers;
using GALVENO.Services.Localization;
using GALVENO.UI.Interfaces;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.UI.ViewModels.Properties.Adapters
{
    public abstract class PropertyAdapterViewModel : DialogViewModel, IPropertyAdapterViewModel
    {
        #region Nested types

        protected const string KeyName = "PropertyAdapterViewModelBase_Name";

        #endregion

        #region Fields

        /// <summary>
        /// Single collection owned by this view model; groups are only ever added to it, never
        /// replaced.
        /// </summary>
        private readonly ObservableCollection<ParentGroup> _items = new ObservableCollection<ParentGroup>();

        private ParentGroup _selectedGroup;
        private ItemGroup _selectedSubGroup;

        /// <summary>
        /// Names taken from the property expressions, so they follow any rename of the properties.
        /// </summary>
        private static readonly string SelectedGroupPropertyName = PropertyName.For<PropertyAdapterViewModel>(p => p.SelectedGroup);
        private static readonly string SelectedSubGroupPropertyName = PropertyName.For<PropertyAdapterViewModel>(p => p.SelectedSubGroup);

        #endregion

        #region Properties

        public ParentGroup SelectedGroup
        {
            get { return _selectedGroup; }
            set
            {
                // When a non-null group is chosen, the callback selects its first subgroup, or
                // null if it has none; a null group leaves the subgroup as it was.
                Set(ref _selectedGroup, value, () =>
                    {
                        var newValue = value;
                        if (newValue != null)
                            SelectedSubGroup = newValue.Children.FirstOrDefault();

                    }, SelectedGroupPropertyName);
            }
        }

        public ItemGroup SelectedSubGroup
        {
            get { return _selectedSubGroup; }
            set { Set(ref _selectedSubGroup, value, SelectedSubGroupPropertyName); }
        }

        public ObservableCollection<ParentGroup> Items { get { return _items; } }

        /// <summary>
        /// True only when Initialize finds more than one group; items all added with empty keys
        /// give one group and a hidden selector.
        /// </summary>
        public bool IsGroupVisible { get; private set; }
        public bool IsSubGroupVisible { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Subgroups start visible, and the dialog gets default sizes that subclasses can override.
        /// </summary>
        protected PropertyAdapterViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator = null)
            : base(localizationRegistry, eventAggregator)
        {
            IsSubGroupVisible = true;
            DialogHeight = 600;
            DialogWidth = 640;
            DialogMinWidth = 300;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Groups are updated before base.OnSubmit runs, so changes reach their targets before the
        /// dialog finishes submitting.
        /// </summary>
        protected override void OnSubmit()
        {
            Items.ForEach(p => p.Update());
            base.OnSubmit();
        }

        /// <summary>
        /// Must be called after all items are added: groups added later are not prepared and are
        /// not counted for IsGroupVisible.
        /// </summary>
        public virtual void Initialize()
        {
            Items.ForEach(p => p.Set());
            SelectedGroup = Items.FirstOrDefault();
            IsGroupVisible = Items.Count > 1;
        }

        protected void AddItems(PropertyGroup[] groups)
        {
            // Each PropertyGroup is added in array order under its own group and subgroup keys.
            Array.ForEach(groups, g => AddItems(g.GroupKey, g.SubGroupKey, g.Properties));
        }

        /// <summary>
        /// Items without keys go to the group and subgroup with empty keys, which are created on
        /// first use.
        /// </summary>
        protected void AddItems(params ItemBase[] items)
        {
            AddItems(string.Empty, string.Empty, items);
        }

        /// <summary>
        /// Looks up the group and subgroup by key, creating either one on first use, so repeated
        /// calls with the same keys fill the same subgroup.
        /// </summary>
        protected void AddItems(string groupKey, string subGroupKey, IEnumerable<ItemBase> items)
        {
            var group = Items.FirstOrDefault(i => i.Key == groupKey);
            if (group == null)
            {
                // Automation ids build on each other: group key Main gives pi_Main, subgroup Line
                // gives pi_Main_Line, and an item keyed K gives pi_Main_Line_K.
                group = new ParentGroup(LocalizationRegistry, groupKey)
                    {
                        AutomationId = "pi_" + groupKey
                    };
                Items.Add(group);
            }

            var subGroup = group.Children.FirstOrDefault(i => i.Key == subGroupKey);
            if (subGroup == null)
            {
                subGroup = new ItemGroup(LocalizationRegistry, subGroupKey)
                    {
                        AutomationId = group.AutomationId + "_" + subGroupKey
                    };

                group.Children.Add(subGroup);
            }       

            items.ForEach(i =>
                {
                    i.AutomationId = subGroup.AutomationId + "_" + i.Key;
                    // Each item is inserted at the front, so a batch of a then b ends up as b, a,
                    // ahead of items added earlier.
                    subGroup.Children.Insert(0, i);
                    // Adding the same item twice subscribes this handler twice.
                    i.PropertyChanged += OnItemPropertyChanged;
                });
        }

        protected void AddItems(string groupKey, string subGroupKey, params ItemBase[] items)
        {
            AddItems(groupKey, subGroupKey, (IEnumerable<ItemBase>)items);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Any property change on any item makes the submit command check again whether it can run.
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SubmitCommand.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
