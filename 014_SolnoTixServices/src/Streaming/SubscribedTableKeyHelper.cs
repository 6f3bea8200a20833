/*
 * Reads the integer in a Lightstreamer SubscribedTableKey's private "val" field through
 * reflection, resolving the field once and caching it.
 */
using System.Reflection;

using Lightstreamer.DotNet.Client;

namespace SolnoTix.Services.Streaming
{
    static class SubscribedTableKeyHelper
    {
        private static readonly FieldInfo ValField = typeof(SubscribedTableKey).GetField("val", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// A method to get a 'key'
        /// </summary>
        public static int GetKey(this SubscribedTableKey key)
        {
            return (int)ValField.GetValue(key);
        }
    }
}
