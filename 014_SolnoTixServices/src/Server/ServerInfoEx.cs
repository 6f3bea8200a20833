/*
 * Compares two servers field by field, ignoring case under the current culture, and is true only
 * when the name and all four URLs match. ServerRegistry uses it to skip replacing the current
 * server when nothing changed.
 */
namespace SolnoTix.Services.Server
{
    using System;

    public static class ServerInfoEx
    {
        public static bool SameAs(this ServerInfo a, ServerInfo b)
        {
            return a.Name.Equals(b.Name, StringComparison.CurrentCultureIgnoreCase)
                && a.StreamingUrl.Equals(b.StreamingUrl, StringComparison.CurrentCultureIgnoreCase)
                && a.DmaApiUrl.Equals(b.DmaApiUrl, StringComparison.CurrentCultureIgnoreCase)
                && a.RestApiUrl.Equals(b.RestApiUrl, StringComparison.CurrentCultureIgnoreCase)
                && a.ResetPasswordUrl.Equals(b.ResetPasswordUrl, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
