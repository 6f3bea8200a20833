using IxneDor.Core;

namespace SolnoTix.UI.Business.PropertyRegistry
{
    /// <summary>
    /// Base class for settings
    /// </summary>
    public class SettingsBase : ObjectBase
    {
        /// <summary>
        /// Sets default state for setting (and all child settings)
        /// </summary>
        public virtual void SetDefaultState()
        {
            // Recurses through child settings, so each nested SettingsBase resets its own children
            // in turn.
            ForEachChild<SettingsBase>(e => e.SetDefaultState());
        }
    }
}
