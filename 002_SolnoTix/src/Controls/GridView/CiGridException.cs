/*
 * An exception type for grid failures. The grid-aware constructor adds to the caller's message a
 * dump of the grid's runtime type and of every column's Tag and DisplayIndex, and keeps the
 * original exception as the inner one.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolnoTix.Controls.GridView
{
    [Serializable]
    public class CiGridException : Exception
    {
        public CiGridException()
        {
        }

        public CiGridException(string message) : base(message)
        {
        }

        public CiGridException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// The grid must not be null, because MakeMessage reads its type and its Columns before the
        /// base constructor runs.
        /// </summary>
        public CiGridException(string message, GridViewDataControl ciGridViewDataControl, Exception ex)
            : this(MakeMessage(message, ciGridViewDataControl), ex)
        {
        }

        protected CiGridException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// For message "Load failed" and two columns the result has four or more lines: the
        /// message, "Type: ...", "Columns:", then one "Tag: x, DisplayIndex : n" line per column,
        /// in collection order.
        /// </summary>
        private static string MakeMessage(string message, GridViewDataControl ciGridViewDataControl)
        {
            var sb = new StringBuilder();

            sb.AppendLine(message);

            sb.AppendLine(string.Format("Type: {0}", ciGridViewDataControl.GetType()));

            sb.AppendLine("Columns:");
            foreach (GridViewColumn column in (ciGridViewDataControl.Columns))
            {
                sb.AppendLine(string.Format("Tag: {0}, DisplayIndex : {1}", column.Tag, column.DisplayIndex));
            }

            return sb.ToString();
        }
    }
}
