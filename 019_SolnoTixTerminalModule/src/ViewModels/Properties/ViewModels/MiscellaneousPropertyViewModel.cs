using GALVENO.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    /// <summary>
    /// Miscellaneous Page properties view model.
    /// </summary>
    public class MiscellaneousPropertyViewModel : PropertyViewModelBase
    {
        #region Constants

        private const string ExpandCfoKey = "ExpandCfo";
        private const string DontShowGettingStartedForexKey = "DontShowGettingStartedForex";

        #endregion

        #region	Properties

        public bool ExpandCfo { get; set; }

        public bool DontShowGettingStartedForex { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Reads settings state from xml document.
        /// </summary>
        /// <param name="document">The xml document to restore the state from.</param>
        protected override void RestoreState(PropertiesState document)
        {
            // A missing key restores as false, which matches the defaults in SetDefaultState.
            document.GetBool(value => { ExpandCfo = value; }, ExpandCfoKey, false);
            document.GetBool(value => { DontShowGettingStartedForex = value; }, DontShowGettingStartedForexKey, false);
        }

        /// <summary>
        /// Saves settings state to xml document.
        /// </summary>
        /// <param name="document">The xml document to store the state to.</param>
        protected override void GetState(PropertiesState document)
        {
            document.AddElement(ExpandCfoKey, ExpandCfo);
            document.AddElement(DontShowGettingStartedForexKey, DontShowGettingStartedForex);
        }

        /// <summary>
        /// Sets default state of settings for the instance.
        /// </summary>
        public override void SetDefaultState()
        {
            // These are plain auto-properties, so resetting them raises no change notification.
            ExpandCfo = false;
            DontShowGettingStartedForex = false;
        }

        #endregion
    }
}
