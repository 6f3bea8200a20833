namespace SolnoTix.UI.ViewModels.Indicators
{
    using SolnoTix.Algo.Core.Interfaces;
    using SolnoTix.Charts.Services.Indicators.Interfaces;

    /// <summary>
    /// Enumeration list item for property grid
    /// </summary>
    public class EnumerationParameterModel : ParameterModel
    {
        /// <summary>
        /// Enum parameters need nothing beyond the base model.
        /// </summary>
        public EnumerationParameterModel(IParameter parameter)
            : base(parameter)
        {
        }
    }
}
