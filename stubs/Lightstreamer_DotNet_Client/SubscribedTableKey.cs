// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): the key the client hands back for a subscribed table.
namespace Lightstreamer.DotNet.Client
{
    /// <summary>
    /// Identifies a subscribed table; the number is kept in the private field "val".
    /// </summary>
    public class SubscribedTableKey
    {
        private readonly int val;

        internal SubscribedTableKey(int val)
        {
            this.val = val;
        }

        internal int Value => this.val;
    }
}
