using System;
using System.Windows.Media;
using IxneDor.Helpers;
using GALVENO.Services;
using GALVENO.UI.Core;

namespace GALVENO.UI.ViewModels
{
    public class AboutViewModel : SolnoTix.UI.ViewModels.DialogViewModel
    {
        private readonly IAppInfoProvider _appInfoProvider;

        /// <summary>
        /// Gets the application version string.
        /// </summary>
        /// <value>
        /// The application version string.
        /// </value>
        public string AppVersion
        {
            get { return _appInfoProvider.FullVersionText; }
        }

        public Color VersionColor
        {
            get { return _appInfoProvider.VersionLabelColor; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutViewModel"/> class.
        /// </summary>
        /// <param name="infoProvider">The info provider.</param>
        /// <exception cref="System.ArgumentNullException">Any is null.</exception>
        public AboutViewModel(IAppInfoProvider infoProvider)
        {
            // Every property reads the provider, so it must not be null.
            if (infoProvider == null)
                throw new ArgumentNullException("infoProvider");

            _appInfoProvider = infoProvider;
        }

        /// <summary>
        /// Gets a view type.
        /// </summary>
        public override ViewType ViewType
        {
            get
            {
                return DialogViews.About;
            }
        }

        /// <summary>
        /// Read from the provider each time it is asked for.
        /// </summary>
        public string Branch { get { return _appInfoProvider.Branch; } }
    }
}
