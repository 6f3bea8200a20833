/*
 * Parameter for enumerated choices; it adds nothing to ParameterModel's copied values.
 */
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.UI.ViewModels.Indicators.Parameters
{
    public class EnumerationParameterModel : ParameterModel
    {
        public EnumerationParameterModel(IParameter parameter)
            : base(parameter)
        {
        }
    }
}
