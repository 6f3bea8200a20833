/*
 * Holds two boolean settings and moves them to and from a PropertiesState document under fixed
 * string keys. GetState writes each value under its key, RestoreState reads them back through
 * setter callbacks, and SetDefaultState resets both to false.
 */
using SolnoTix.UI.ViewModels.Properties;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public class MiscelanousPropertyViewModel : PropertyViewModelBase
    {
        #region Private Members

        /// <summary>
        /// RestoreState and GetState both use these keys, so renaming one changes where stored
        /// values are read and written.
        /// </summary>
        private const string ExpandCfoKey = "ExpandCfo";
        private const string DontShowGettingStartedForexKey = "DontShowGettingStartedForex";

        #endregion

        #region Public Properties

        public bool ExpandCfo { get; set; }
        public bool DontShowGettingStartedForex { get; set; }

        #endregion

        #region Protected Methods

        protected override void RestoreState(PropertiesState document)
        {
            // The false argument here matches the value SetDefaultState assigns.
            document.GetBool(value => ExpandCfo = value, ExpandCfoKey, false);
            document.GetBool(value => DontShowGettingStartedForex = value, DontShowGettingStartedForexKey, false);
        }

        protected override void GetState(PropertiesState document)
        {
            document.AddElement(ExpandCfoKey, ExpandCfo);
            document.AddElement(DontShowGettingStartedForexKey, DontShowGettingStartedForex);
        }

        public override void SetDefaultState()
        {
            ExpandCfo = false;
            DontShowGettingStartedForex = false;
        }

        #endregion
    }
}
