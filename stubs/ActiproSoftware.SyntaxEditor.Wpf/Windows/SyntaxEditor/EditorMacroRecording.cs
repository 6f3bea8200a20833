// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the editor's macro recorder.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor
{
    /// <summary>
    /// The macro recorder of an editor. Nothing records macros here, so it stays stopped.
    /// </summary>
    public class EditorMacroRecording
    {
        /// <summary>
        /// The recording state.
        /// </summary>
        public MacroRecordingState State { get; } = MacroRecordingState.Stopped;
    }
}
