namespace ForexTrader.Services.Requests
{
    /// <summary>
    /// The header and token that every research service call carries. Both stay empty until the
    /// login that opens the research session sets them.
    /// </summary>
    internal static class Authenticator
    {
        /// <summary>
        /// The SOAP header of the calls.
        /// </summary>
        internal static ResearchServiceReference.Authenticator Instance { get; private set; } = new ResearchServiceReference.Authenticator();

        /// <summary>
        /// The session token the authentication service gave.
        /// </summary>
        internal static string Token { get; private set; }

        /// <summary>
        /// Keeps the header and token of a successful authentication.
        /// </summary>
        internal static void Set(ResearchServiceReference.Authenticator header, string token)
        {
            Instance = header;
            Token = token;
        }
    }
}
