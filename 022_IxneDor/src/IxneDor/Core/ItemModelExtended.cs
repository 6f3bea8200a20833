using System.Windows.Input;

namespace IxneDor.Core
{
    /// <summary>
    /// An item of a list that carries the command run when the item is chosen.
    /// </summary>
    public class ItemModelExtended<T> : ItemModel<T>
    {
        /// <summary>
        /// Initializes the item with its name, value and command.
        /// </summary>
        public ItemModelExtended(string name, T value, ICommand command)
            : base(name, value)
        {
            this.Command = command;
        }

        /// <summary>
        /// Gets the command run when the item is chosen, with the value as its parameter.
        /// </summary>
        public ICommand Command { get; }
    }
}
