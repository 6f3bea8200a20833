// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): a table subscription given by group and schema names.
namespace Lightstreamer.DotNet.Client
{
    /// <summary>
    /// A table named by its group and schema, as the server's data adapter knows them.
    /// </summary>
    public class SimpleTableInfo
    {
        /// <summary>
        /// Creates the table.
        /// </summary>
        public SimpleTableInfo(string group, string mode, string schema, bool snapshot)
        {
            this.Group = group;
            this.Mode = mode;
            this.Schema = schema;
            this.Snapshot = snapshot;
        }

        /// <summary>
        /// Name of the item group.
        /// </summary>
        public string Group { get; }

        /// <summary>
        /// Subscription mode (RAW, MERGE, ...).
        /// </summary>
        public string Mode { get; }

        /// <summary>
        /// Name of the field schema.
        /// </summary>
        public string Schema { get; }

        /// <summary>
        /// Whether the current values are sent first.
        /// </summary>
        public bool Snapshot { get; }

        /// <summary>
        /// Name of the data adapter that serves the table.
        /// </summary>
        public string DataAdapter { get; set; }
    }
}
