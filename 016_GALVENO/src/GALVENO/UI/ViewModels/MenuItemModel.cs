/*
 * Menu entry view model: a localized or plain name inherited from TextItemModel, plus a command,
 * its parameter, an automation id and nested child items. Every constructor sets IsSelectable to
 * true, and CreateSeparator returns an entry with only IsSeparator set.
 */
using IxneDor.Helpers;
using System.Windows.Input;
using IxneDor.Interfaces.Localization;

namespace GALVENO.UI.ViewModels
{
    public class MenuItemModel : TextItemModel
    {
        /// <summary>
        /// Computed once from the lambda and reused by every call to the Items setter.
        /// </summary>
        private static readonly string ItemsPropertyName = PropertyName.For<MenuItemModel>(p => p.Items);
        
        private ViewModelBase[] _items;

        public object CommandParameter { get; set; }

        public bool IsSeparator { get; set; }

        public ICommand Command { get; set; }

        public bool IsSelectable { get; set; }

        public string AutomationId { get; set; }

        public ViewModelBase[] Items
        {
            get { return _items; }
            // Uses SetChild rather than Set, passing the cached property name for the change
            // notification.
            set { SetChild(ref _items, value, ItemsPropertyName); }
        }
        public MenuItemModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
            IsSelectable = true;
        }
        public MenuItemModel(string name, ICommand command, object commandArgument, string automationId = null)
        {
            Name = name;
            Command = command;
            CommandParameter = commandArgument;
            AutomationId = automationId;
            IsSelectable = true;
        }

        public MenuItemModel()
        {
            IsSelectable = true;
        }

        public static MenuItemModel CreateSeparator()
        {
            return new MenuItemModel {IsSeparator = true};
        }
    }
}
