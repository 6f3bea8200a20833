// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the document element collections.
namespace Telerik.Windows.Documents.Model
{
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Ordered children of a document element.
    /// </summary>
    public class DocumentElementCollection<T> : Collection<T>
    {
        /// <summary>
        /// The first child, or the default when empty.
        /// </summary>
        public T First => this.FirstOrDefault();

        /// <summary>
        /// Inserts an element before another (at the start when that one is absent).
        /// </summary>
        public void AddBefore(T existing, T element)
        {
            this.Insert(System.Math.Max(this.IndexOf(existing), 0), element);
        }
    }
}
