namespace SolnoTix.TerminalModule.Business.Streaming.DataObjects
{
    /// <summary>
    /// This class provides all client account info (Margin, Balance, P+L etc) for Current Admin account.
    /// </summary>
    public class ManagedClientAccountMarginDTO : AccountMarginDTO
    {
        /// <summary>
        /// This interface gets the client account currency ISO Code
        /// </summary>
        public string CurrencyIsoCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the client account id.
        /// </summary>
        /// <value>The client account id.</value>
        public int ClientAccountId { get; set; }

        /// <summary>
        /// Fills the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        public override void Fill(AccountMarginDTO obj)
        {
            // Base fields are always filled.
            base.Fill(obj);

            // A plain AccountMarginDTO leaves CurrencyIsoCode unchanged. ClientAccountId is never
            // copied here.
            var managedMargin = obj as ManagedClientAccountMarginDTO;
            if (managedMargin != null)
            {
                CurrencyIsoCode = managedMargin.CurrencyIsoCode;
            }
        }
    }
}
