using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Core;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// Represents items (nodes) in tag filter tree structure.
    /// </summary>
    public class FilterMenuItemViewModel : ObjectBase
    {
        /// <summary>
        /// Base key for filter menu items.
        /// </summary>
        internal const string FilterItemKey = "SearchForMarket_FilterItem";

        /// <summary>
        /// Parent filter menu item.
        /// </summary>
        private FilterMenuItemViewModel _parent;

        /// <summary>
        /// The name of tag filter.
        /// </summary>
        private string _name;

        /// <summary>
        /// If true, the tag's filter is used to filter markets.
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// True if this instance is separator.
        /// </summary>
        private bool _isSeparator;

        /// <summary>
        /// The identifier to be assigned to the Automation for the menu item.
        /// </summary>
        private string _menuItemAutomationId;

        /// <summary>
        /// The list of child filters within this menu item.
        /// </summary>
        private IList<FilterMenuItemViewModel> _children = new List<FilterMenuItemViewModel>();

        /// <summary>
        /// Gets or sets the parent filter menu item.
        /// </summary>
        public FilterMenuItemViewModel Parent
        {
            get { return _parent; }
            set { Set(ref _parent, value); }
        }

        /// <summary>
        /// Gets or sets the tag name (filter) to display in view.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tag's filter is used to filter markets.
        /// </summary>
        public virtual bool IsChecked
        {
            get { return _isChecked; }
            set { Set(ref _isChecked, value, OnCheckItemChanged); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is separator.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is separator; otherwise, <c>false</c>.
        /// </value>
        public bool IsSeparator
        {
            get { return _isSeparator; }
            set { Set(ref _isSeparator, value); }
        }

        /// <summary>
        /// Gets or sets the identifier to be assigned to the Automation for the menu item.
        /// </summary>
        public string MenuItemAutomationId
        {
            get
            {
                if (!string.IsNullOrEmpty(_menuItemAutomationId))
                {
                    // An explicit automation id takes precedence; otherwise the display name is
                    // used, giving "SearchForMarket_FilterItem_" plus the name, or a bare trailing
                    // underscore when both are null.
                    return FilterItemKey + "_" + _menuItemAutomationId;
                }

                return FilterItemKey + "_" + _name;
            }

            // Setting the id raises no property change, so bindings read the new value only on
            // their next refresh.
            set { _menuItemAutomationId = value; }
        }

        /// <summary>
        /// Gets or sets list of child filters within this menu item.
        /// </summary>
        public virtual IList<FilterMenuItemViewModel> Children
        {
            get { return _children; }
            set { Set(ref _children, value); }
        }

        /// <summary>
        /// Gets the toggle command.
        /// </summary>
        /// <value>
        /// The toggle command.
        /// </value>
        public IDelegateCommand ToggleCommand { get; private set; }

        /// <summary>
        /// Occurs when checked item is changed.
        /// </summary>
        public event EventHandler CheckedItemChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterMenuItemViewModel"/> class.
        /// </summary>
        public FilterMenuItemViewModel()
        {
            ToggleCommand = new DelegateCommandEx(OnToggleCommand);
        }

        /// <summary>
        /// Finds selected tag.
        /// </summary>
        /// <returns>
        /// Selected tag or null.
        /// </returns>
        public FilterMenuItemViewModel FindSelectedTag()
        {
            // Depth-first search in child order; the first checked node wins, and a checked parent
            // hides any checked descendants.
            if (IsChecked)
            {
                return this;
            }

            // Select is lazy, so subtrees after the first match are never visited; an empty child
            // list yields null.
            return Children
                    .Select(result => result.FindSelectedTag())
                    .FirstOrDefault(find => find != null);
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Called when toggle command is invoked.
        /// </summary>
        protected virtual void OnToggleCommand()
        {
            // Goes through the property setter so CheckedItemChanged fires only when the value
            // actually changes.
            IsChecked = !IsChecked;
        }

        /// <summary>
        /// Called when checked item is changed.
        /// </summary>
        protected virtual void OnCheckItemChanged()
        {
            CheckedItemChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
