using GALVENO.UI.Core;
using SolnoTix.UI.Business.Services;

namespace SolnoTix.UI.Core
{
    /// <summary>
    /// App info of a branded application: the branch comes from the brand configuration the
    /// running <see cref="BrandedApplication"/> loaded; subclasses name the application key.
    /// </summary>
    public abstract class BrandedAppInfoProvider : AppInfoProvider
    {
        /// <summary>
        /// Copies the branch once, when the provider is built.
        /// </summary>
        protected BrandedAppInfoProvider()
        {
            this.Branch = CiApplication.CiCurrent.Branch;
        }

        /// <inheritdoc />
        public override string Branch { get; }
    }
}
