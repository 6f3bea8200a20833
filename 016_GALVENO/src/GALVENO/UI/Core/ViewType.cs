/*
 * Enumeration of view kinds. Creation and lookup by key both go through one static
 * EnumerationSource, which builds ViewType instances from an id and a name.
 */
using IxneDor.Enums;

namespace GALVENO.UI.Core
{
    public class ViewType : Enumeration
    {
        protected static readonly EnumerationSource<ViewType> Source = new EnumerationSource<ViewType>((id, name) => new ViewType(id, name));

        public ViewType(int id, string name) : base(id, name)
        {
        }

        public new static ViewType Get(string key)
        {
            return Source.Get(key);
        }


        public static ViewType Create(string key)
        {
            return Source.Create(key);

        }
    }
}
