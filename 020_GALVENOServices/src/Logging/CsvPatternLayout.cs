/*
 * Formats log4net events as comma-separated rows: in the pattern, %newfield writes a comma and
 * %endrow writes a line break, through two private converters.
 */
namespace GALVENO.Services.Logging
{
    using System.IO;

    using log4net.Layout;
    using log4net.Util;

    /// <summary>
    /// A pattern layout for comma-separated log files: %newfield ends a field and %endrow ends
    /// the row.
    /// </summary>
    public class CsvPatternLayout : PatternLayout
    {
        public CsvPatternLayout(string pattern)
        {
            // Both names are registered before ConversionPattern is set, and ActivateOptions runs
            // last to parse the pattern; without that call the layout would never parse it.
            this.AddConverter("newfield", typeof(NewFieldConverter));
            this.AddConverter("endrow", typeof(EndRowConverter));
            this.ConversionPattern = pattern;
            this.ActivateOptions();
        }

        private sealed class NewFieldConverter : PatternConverter
        {
            protected override void Convert(TextWriter writer, object state)
            {
                writer.Write(',');
            }
        }

        private sealed class EndRowConverter : PatternConverter
        {
            protected override void Convert(TextWriter writer, object state)
            {
                writer.WriteLine();
            }
        }
    }
}
