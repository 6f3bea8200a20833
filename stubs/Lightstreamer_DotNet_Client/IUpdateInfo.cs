// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): one update of an item.
namespace Lightstreamer.DotNet.Client
{
    /// <summary>
    /// The values of an item's fields before and after an update (positions are 1-based).
    /// </summary>
    public interface IUpdateInfo
    {
        /// <summary>
        /// The value after the update.
        /// </summary>
        string GetNewValue(int fieldPos);

        /// <summary>
        /// The value before the update.
        /// </summary>
        string GetOldValue(int fieldPos);

        /// <summary>
        /// Whether the update changed the field.
        /// </summary>
        bool IsValueChanged(int fieldPos);
    }
}
