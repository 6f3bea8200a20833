using GALVENO.UI.ViewModels;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// Елемент комбо бокса з булевим значенням
    /// </summary>
    public class BooleanItemModel : ViewModelBase
    {
        /// <summary>
        /// Display name paired with a boolean value for a combo box item; both raise change
        /// notifications.
        /// </summary>
        private string _name;
        private bool _value;

        /// <summary>
        /// Назва
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        /// <summary>
        /// Значення
        /// </summary>
        public bool Value
        {
            get { return _value; }
            set { Set(ref _value, value); }
        }
    }
}
