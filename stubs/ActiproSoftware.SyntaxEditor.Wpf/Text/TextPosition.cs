// Stand-in for Actipro SyntaxEditor for WPF (ActiproSoftware.SyntaxEditor.Wpf): a line and character position in a document.
namespace ActiproSoftware.Text
{
    /// <summary>
    /// A 0-based line and character; the display values are 1-based.
    /// </summary>
    public struct TextPosition
    {
        /// <summary>
        /// Creates the position.
        /// </summary>
        public TextPosition(int line, int character)
        {
            this.Line = line;
            this.Character = character;
        }

        /// <summary>
        /// 0-based line.
        /// </summary>
        public int Line { get; }

        /// <summary>
        /// 0-based character in the line.
        /// </summary>
        public int Character { get; }

        /// <summary>
        /// 1-based line.
        /// </summary>
        public int DisplayLine => this.Line + 1;

        /// <summary>
        /// 1-based character.
        /// </summary>
        public int DisplayCharacter => this.Character + 1;
    }
}
