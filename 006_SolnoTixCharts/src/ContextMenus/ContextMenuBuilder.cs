/*
 * Base for builders that turn a menu context and a chart view model into a list of menu items.
 * Subclasses implement Build and create items with the protected CreateItem overloads. Each
 * overload looks up the display name by localization key and copies the children array into a
 * list. The shorter overloads forward to the image-url overload with an empty image url and no
 * argument. CreateSeparator yields an item whose only set field is the separator flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Interfaces;
using GALVENO.Services.Localization;
using SolnoTix.Charts.ViewModels;

namespace SolnoTix.Charts.ContextMenus
{
	public abstract class ContextMenuBuilder : LocalizableObject, IContextMenuBuilder
	{
	    /// <summary>
	    /// A localization key that derived builders and code in the same assembly can use for a
	    /// properties entry.
	    /// </summary>
	    protected internal static readonly string PropertiesKey = "Chart_ContextMenu_Properties";

		protected ContextMenuBuilder(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
		{
		}

		public abstract IList<MenuItemInfo> Build(IMenuContext context, IInstrumentChartViewModel model, IServiceLocator serviceLocator);

        protected MenuItemInfo CreateItem(string key, params MenuItemInfo[] children)
        {
            // The command is null, so this item only groups its children.
            return CreateItem(key, string.Empty, null, null, children);
        }

        protected MenuItemInfo CreateItem(string key, ICommand command)
        {
            return CreateItem(key, string.Empty, command, null);
        }

        /// <summary>
        /// Unlike the other overloads, this one leaves ImageUrl at its default instead of setting
        /// an empty string.
        /// </summary>
        protected MenuItemInfo CreateItem(string key, ICommand command, object commandParameter, params MenuItemInfo[] children)
        {
            return new MenuItemInfo
            {
                Name = GetString(key),
                Command = command,
                CommandArgument = commandParameter,
                Children = children.ToList(),
            };
        }

	    /// <summary>
	    /// argument is optional, but a caller must still pass it before passing children through
	    /// params.
	    /// </summary>
	    protected MenuItemInfo CreateItem(string key, string imageUrl, ICommand command, object argument = null, params MenuItemInfo[] children)
	    {
            return new MenuItemInfo
            {
                Name = GetString(key),
                ImageUrl = imageUrl,
                Command = command,
                CommandArgument = argument,
                Children = children.ToList(),
            };
        }

	    protected static MenuItemInfo CreateSeparator()
	    {
            return new MenuItemInfo
            {
                IsSeparator = true
            };
        }
	}
}
