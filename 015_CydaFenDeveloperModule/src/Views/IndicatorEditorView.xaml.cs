/*
 * Reuses the algorithm editor for indicators and exposes its inner SyntaxEditor publicly as
 * Editor.
 */
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using CydaFen.DeveloperModule.ViewModels;

namespace CydaFen.DeveloperModule.Views
{
    public class IndicatorEditorView : AlgorithmEditorView
    {
        public IndicatorEditorView(IndicatorEditorViewModel model): base(model)
        {
        }

        public SyntaxEditor Editor => editor;
    }
}
