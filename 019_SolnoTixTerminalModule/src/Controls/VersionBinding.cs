using System.Windows.Data;

namespace SolnoTix.TerminalModule.Controls
{
    /// <summary>
    /// Binding of a value of a model that raises only its Version when it updates, as
    /// MarketPrice does on each tick: the value is read again whenever the Version of the object
    /// it is read from changes. Written as {tc:VersionBinding Data.MarketPrice.SpreadValue}.
    /// </summary>
    public class VersionBinding : MultiBinding
    {
        /// <summary>
        /// Binds the value at the path and, beside it, the Version of the object that holds it.
        /// </summary>
        /// <param name="path">Path of the value; the Version is read from its last step's owner.</param>
        public VersionBinding(string path)
        {
            this.Bindings.Add(new Binding(path));
            this.Bindings.Add(new Binding(path.Substring(0, path.LastIndexOf('.') + 1) + "Version"));

            // Shows the value as a plain binding of text does; the Version is only read.
            this.StringFormat = "{0}";
        }
    }
}
