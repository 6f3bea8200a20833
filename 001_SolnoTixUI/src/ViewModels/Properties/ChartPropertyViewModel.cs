/*
 * Chart settings holding one flag, AutoSwichSelectionTool, written to and read from a properties
 * document under an entry of that same name.
 */
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.Properties
{
    public class ChartPropertyViewModel : PropertyViewModelBase, IChartSettings
    {
        #region Implementation of IChartSettings

        public bool AutoSwichSelectionTool { get; set; }

        public override void SetDefaultState()
        {
            AutoSwichSelectionTool = true;
        }

        protected override void RestoreState(PropertiesState document)
        {
            // The true passed here matches the value SetDefaultState uses.
            document.GetBool(value => AutoSwichSelectionTool = value, "AutoSwichSelectionTool", true);
        }

        protected override void GetState(PropertiesState document)
        {
            document.AddElement("AutoSwichSelectionTool", AutoSwichSelectionTool);
        }

        #endregion
    }
}
