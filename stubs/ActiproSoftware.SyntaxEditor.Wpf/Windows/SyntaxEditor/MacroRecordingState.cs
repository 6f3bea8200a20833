// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the state of macro recording.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor
{
    /// <summary>
    /// Whether a macro is being recorded.
    /// </summary>
    public enum MacroRecordingState
    {
        /// <summary>No recording.</summary>
        Stopped,
        /// <summary>Recording.</summary>
        Recording,
        /// <summary>Recording, paused.</summary>
        Paused,
    }
}
