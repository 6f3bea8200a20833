using System.Windows.Controls;
using CydaFen.DeveloperModule.ViewModels;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// The studio's manager of the instruments and price series stored for back tests. Everything shown comes from the view model set as its data context.
    /// </summary>
    public class DataManagerView : UserControl
    {
        public DataManagerView(DataManagerViewModel model)
        {
            DataContext = model;
        }
    }
}
