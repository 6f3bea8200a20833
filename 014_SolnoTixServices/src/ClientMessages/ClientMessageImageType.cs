namespace SolnoTix.Services.ClientMessages
{
    /// <summary>
    /// The picture shown beside a client message.
    /// </summary>
    public enum ClientMessageImageType
    {
        /// <summary>
        /// The server named no picture this client knows.
        /// </summary>
        Unknown,
        Message,
        Account,
        Maintenance,

        /// <summary>
        /// A message the user must read before going on.
        /// </summary>
        Mandatory,

        /// <summary>
        /// The large account picture of the banner-style messages.
        /// </summary>
        BigAccount,
    }
}
