/*
 * Plain description of a menu entry, including nested children, that BuildItems turns into menu
 * controls.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace SolnoTix.Charts.ContextMenus
{
    public class MenuItemInfo
    {
        public string Style { get; set; }

        public bool IsSeparator { get; set; }

        public string Name { get; set; }

        public string ImageUrl { get; set; }

        public ICommand Command { get; set; }

        public object CommandArgument { get; set; }

        public List<MenuItemInfo> Children { get; set; }

        public bool IsSeparatorVisible { get; set; }

        public string AutomationId { get; set; }

        public MenuItemInfo()
        {
            Children = new List<MenuItemInfo>();
        }

        /// <summary>
        /// Copies the given children into a new list, so later changes to the source sequence do
        /// not reach this item; a null sequence throws ArgumentNullException.
        /// </summary>
        public MenuItemInfo(string name, IEnumerable<MenuItemInfo> children)
        {
            Name = name;
            Children = new List<MenuItemInfo>(children);
        }

        /// <summary>
        /// Chains to the parameterless constructor so Children is an empty list rather than null,
        /// which BuildItems needs when it recurses.
        /// </summary>
        public MenuItemInfo(string name, ICommand command, object commandArgument, string automationId = null)
            : this()
        {
            Name = name;
            Command = command;
            CommandArgument = commandArgument;
            AutomationId = automationId;
        }
    }
}
