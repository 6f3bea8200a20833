using GALVENO.Services;
using SolnoTix.UI.Business;
using Microsoft.Practices.ServiceLocation;
using Telerik.Windows.Controls;

namespace SolnoTix.UI.Business
{
    /// <summary>
    /// Manages custom translations of processes that use Telerik controls.
    /// </summary>
    /// <seealso cref="CI.Services.IBehavior" />
    public class CustomLocalizationBehavior : IBehavior
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomLocalizationBehavior"/> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public CustomLocalizationBehavior(CustomLocalizationManager manager)
        {
            // Replaces Telerik's global localization manager for the whole process while this
            // behavior is created. Later assignments override it.
            LocalizationManager.Manager = manager;
        }
    }
}
