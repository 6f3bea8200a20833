/*
 * Adds three data-inspection options to the grid appearance settings: whether output variables use
 * colors, whether the cursor is tracked, and how many decimals data values show. Each option has a
 * built-in default and a document key. Every override calls the base first, so the grid fonts and
 * colors are reset, saved, loaded and checked together with these options.
 */
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Properties;
using Prism.Events;
using GALVENO.UI.Services;
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.Charts.Services.Interfaces;

namespace SolnoTix.UI.ViewModels.Properties
{
    public class DataInspectionPropertyViewModel : CommonGridPropertyViewModel<DataInspectionPropertyAdapterViewModel>,
        IDataInspectionProperties
    {
        #region Private Constants

        /// <summary>
        /// These defaults serve three roles: values after a reset, fallbacks when a key is absent
        /// from the document, and the baseline for CanRestoreDefaultsCommand. Changing one affects
        /// all three.
        /// </summary>
        private const bool DefaultUseColorsForOutputVariables = true;
        private const bool DefaultTrackCursorMovements = true;
        private const int DefaultDataValueDecimalPrecision = 4;

        private const string UseColorsForOutputVariablesKey = "UseColorsForOutputVariables";
        private const string TrackCursorMovementsKey = "TrackCursorMovements";
        private const string DataValueDecimalPrecisionKey = "DataValueDecimalPrecision";

        #endregion

        #region IDataInspectionProperties Members

        /// <summary>
        /// Plain auto-properties, so assigning them raises no change notification.
        /// </summary>
        public bool UseColorsForOutputVariables { get; set; }
        public bool TrackCursorMovements { get; set; }
        public int DataValueDecimalPrecision { get; set; }

        #endregion
        
        #region Constructors

        public DataInspectionPropertyViewModel(IInteractionService interactionService, IGridSettingService gridSettingService, IEventAggregator eventAggregator)
            : base(interactionService, gridSettingService, eventAggregator)
        {
        }

        #endregion

        #region Overriden Methods

        public override void SetDefaultState()
        {
            // The base reset runs first, so fonts and colors are cleared along with these options.
            base.SetDefaultState();

            UseColorsForOutputVariables = DefaultUseColorsForOutputVariables;
            TrackCursorMovements = DefaultTrackCursorMovements;
            DataValueDecimalPrecision = DefaultDataValueDecimalPrecision;
        }

        protected override void RestoreState(PropertiesState document)
        {
            base.RestoreState(document);

            // GetBool takes a setter callback, the key and a default, and the value arrives
            // through the lambda rather than as a return value.
            document.GetBool(x =>
            {
                UseColorsForOutputVariables = x;
            }, UseColorsForOutputVariablesKey, DefaultUseColorsForOutputVariables);

            document.GetBool(x =>
            {
                TrackCursorMovements = x;
            }, TrackCursorMovementsKey, DefaultTrackCursorMovements);

            document.GetInt(x =>
            {
                DataValueDecimalPrecision = x;
            }, DataValueDecimalPrecisionKey, DefaultDataValueDecimalPrecision);
        }

        protected override void GetState(PropertiesState document)
        {
            base.GetState(document);

            document.AddElement(UseColorsForOutputVariablesKey, UseColorsForOutputVariables);
            document.AddElement(TrackCursorMovementsKey, TrackCursorMovements);
            document.AddElement(DataValueDecimalPrecisionKey, DataValueDecimalPrecision);
        }

        protected override bool CanRestoreDefaultsCommand()
        {
            // For example, a precision of 2 with everything else at its default enables the
            // command even though the base returns false.
            return base.CanRestoreDefaultsCommand() ||
                   DataValueDecimalPrecision != DefaultDataValueDecimalPrecision ||
                   UseColorsForOutputVariables != DefaultUseColorsForOutputVariables ||
                   TrackCursorMovements != DefaultTrackCursorMovements;
        }

        #endregion
    }
}
