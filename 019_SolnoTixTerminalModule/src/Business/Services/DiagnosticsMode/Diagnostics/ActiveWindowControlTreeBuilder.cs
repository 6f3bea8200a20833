using System;
using System.Text;
using System.Windows;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
    /// <summary>
    /// Collects the lines of one level of the active window's control tree; each line starts with
    /// the prefix of that level.
    /// </summary>
    public class ActiveWindowControlTreeBuilder
    {
        private readonly StringBuilder _text = new StringBuilder();
        private readonly string _prefix;

        /// <summary>
        /// Creates a builder whose lines start with the given prefix.
        /// </summary>
        public ActiveWindowControlTreeBuilder(string prefix)
        {
            _prefix = prefix;
        }

        /// <summary>
        /// Adds a line naming the control, its name, the shown property and its value; a control
        /// the condition rejects is left out.
        /// </summary>
        public void AddElement<T>(T element, Func<T, string> value, DependencyProperty property, Func<T, bool> condition = null)
            where T : FrameworkElement
        {
            if (condition != null && !condition(element))
            {
                return;
            }

            AddLine($"{element.GetType().Name} '{element.Name}' {property.Name}: {value(element)}");
        }

        /// <summary>
        /// Adds a line of text after the prefix.
        /// </summary>
        public void AddLine(string line)
        {
            _text.Append(_prefix).AppendLine(line);
        }

        /// <summary>
        /// Adds text as it is, as the lines of a nested level are.
        /// </summary>
        public void AddText(string text)
        {
            _text.Append(text);
        }

        /// <summary>
        /// The collected lines.
        /// </summary>
        public override string ToString()
        {
            return _text.ToString();
        }
    }
}
