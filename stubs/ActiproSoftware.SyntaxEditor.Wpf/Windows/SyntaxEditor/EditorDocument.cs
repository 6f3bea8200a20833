// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): the document an editor shows.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor
{
    using System;
    using System.IO;
    using System.Text;
    using ActiproSoftware.Text;
    using ActiproSoftware.Text.Implementation;

    /// <summary>
    /// The editor's text with its language, read-only flag and modified flag. The text itself is
    /// the editor's; every edit marks the document modified, loading a file clears the mark.
    /// </summary>
    public class EditorDocument
    {
        private readonly SyntaxEditor editor;

        private bool isModified;

        private bool loading;

        internal EditorDocument(SyntaxEditor editor)
        {
            this.editor = editor;
            this.editor.TextChanged += (s, e) =>
            {
                if (!this.loading)
                {
                    this.IsModified = true;
                }
            };
        }

        /// <summary>
        /// Raised when IsModified changes.
        /// </summary>
        public event EventHandler IsModifiedChanged;

        /// <summary>
        /// The document's language.
        /// </summary>
        public ISyntaxLanguage Language { get; set; } = SyntaxLanguage.PlainText;

        /// <summary>
        /// Whether the text can't be edited.
        /// </summary>
        public bool IsReadOnly
        {
            get => this.editor.IsReadOnly;
            set => this.editor.IsReadOnly = value;
        }

        /// <summary>
        /// Whether the text changed since it was loaded or last marked unmodified.
        /// </summary>
        public bool IsModified
        {
            get => this.isModified;
            set
            {
                if (this.isModified != value)
                {
                    this.isModified = value;
                    this.IsModifiedChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Replaces the whole text (an edit).
        /// </summary>
        public void SetText(string text)
        {
            this.editor.Text = text;
        }

        /// <summary>
        /// Loads the text of a file.
        /// </summary>
        public void LoadFile(string path)
        {
            this.Load(File.ReadAllText(path));
        }

        /// <summary>
        /// Loads the text of a stream in the given encoding.
        /// </summary>
        public void LoadFile(Stream stream, Encoding encoding)
        {
            using (var reader = new StreamReader(stream, encoding, true, 4096, true))
            {
                this.Load(reader.ReadToEnd());
            }
        }

        private void Load(string text)
        {
            this.loading = true;
            try
            {
                this.editor.Text = text;
            }
            finally
            {
                this.loading = false;
            }

            this.IsModified = false;
        }
    }
}
