using SolnoTix.Controls;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// Dialog that picks the price series a trading system or indicator runs on. The model goes to the <see cref="CiWindow"/> base, which shows it.
    /// </summary>
    public class SelectDataSeriesView : CiWindow
    {
        public SelectDataSeriesView(object model)
            : base(model)
        {
        }
    }
}
