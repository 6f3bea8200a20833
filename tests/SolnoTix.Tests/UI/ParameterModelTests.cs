using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.UI.ViewModels.Indicators;
using Xunit;

namespace SolnoTix.Tests.UI
{
    /// <summary>
    /// The parameters of the indicator and trading-system properties dialogs, whose text boxes hand the model text.
    /// </summary>
    public class ParameterModelTests
    {
        [Fact]
        public void APeriodTypedIntoTheDialogIsKeptAsTheIntegerTheIndicatorTakes()
        {
            var model = new IntegerParameterModel(new ParameterAdapter(typeof(RateOfChangeIndicator).GetProperty("TPr")));

            model.Value = "20";

            Assert.Equal(20, model.Value);
        }
    }
}
