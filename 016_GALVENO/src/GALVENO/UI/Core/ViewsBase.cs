/*
 * Gives derived holders of view types a protected shortcut to ViewType.Create for declaring their
 * static views.
 */
using System.Diagnostics.CodeAnalysis;

namespace GALVENO.UI.Core
{
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    public class ViewsBase
    {
        protected static ViewType Create(string key)
        {
            return ViewType.Create(key);
        }
    }
}
