// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): a view of the editor.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor
{
    /// <summary>
    /// The editor's one view; its selection events can be held back.
    /// </summary>
    public class EditorView
    {
        private readonly SyntaxEditor editor;

        private int suspended;

        private bool changedWhileSuspended;

        internal EditorView(SyntaxEditor editor)
        {
            this.editor = editor;
        }

        /// <summary>
        /// Whether this is the active view (the editor has one view).
        /// </summary>
        public bool IsActive => true;

        /// <summary>
        /// Holds back selection events until ResumeSelectionEvents.
        /// </summary>
        public void SuspendSelectionEvents()
        {
            this.suspended++;
        }

        /// <summary>
        /// Lets selection events go again; one is raised if the selection moved meanwhile, or
        /// always when raiseEvent is true.
        /// </summary>
        public void ResumeSelectionEvents(bool raiseEvent)
        {
            if (this.suspended > 0 && --this.suspended == 0 && (raiseEvent || this.changedWhileSuspended))
            {
                this.changedWhileSuspended = false;
                this.editor.RaiseViewSelectionChanged();
            }
        }

        internal bool TakeSelectionChange()
        {
            if (this.suspended > 0)
            {
                this.changedWhileSuspended = true;
                return false;
            }

            return true;
        }
    }
}
