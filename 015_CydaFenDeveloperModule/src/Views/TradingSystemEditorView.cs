using CydaFen.DeveloperModule.ViewModels;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// The code editor of a trading system.
    /// </summary>
    public class TradingSystemEditorView : AlgorithmEditorView
    {
        public TradingSystemEditorView(TradingSystemEditorViewModel model)
            : base(model)
        {
        }
    }
}
