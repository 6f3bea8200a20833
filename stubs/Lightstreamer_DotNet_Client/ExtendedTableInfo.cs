// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): a table subscription given by item and field lists.
namespace Lightstreamer.DotNet.Client
{
    /// <summary>
    /// A table given by its items and fields; group and schema are the lists joined with spaces.
    /// </summary>
    public class ExtendedTableInfo : SimpleTableInfo
    {
        /// <summary>
        /// Creates the table.
        /// </summary>
        public ExtendedTableInfo(string[] items, string mode, string[] fields, bool snapshot)
            : base(string.Join(" ", items), mode, string.Join(" ", fields), snapshot)
        {
            this.Items = items;
            this.Fields = fields;
        }

        /// <summary>
        /// The item names.
        /// </summary>
        public string[] Items { get; }

        /// <summary>
        /// The field names.
        /// </summary>
        public string[] Fields { get; }
    }
}
