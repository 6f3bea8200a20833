/*
 * Integer parameter whose lower bound is raised to zero, so a null or negative minimum becomes 0.
 */
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.UI.ViewModels.Indicators.Parameters
{
    public class BarsForwardParameterModel : IntegerParameterModel
    {
        public BarsForwardParameterModel(IParameter parameter)
            : base(parameter)
        {
            if (MinValue == null || (int)MinValue < 0)
                MinValue = 0;
        }
    }
}
