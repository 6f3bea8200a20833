/*
 * Abstract base for trade notification builders; it adds the localization key of the order id
 * label that is placed before the ticket id.
 */
using SolnoTix.Interfaces;
using SolnoTix.Services.Localization;

namespace SolnoTix.Services.Notifications.Messages.Builders
{

    #region using

    #endregion

    public abstract class TradeMessageBuilder : MessageBuilder
	{
	    #region constants

        protected internal const string IdKey = "PendingOrders_OrderIdColumn";

	    #endregion

	    #region constructors

	    protected TradeMessageBuilder(ITraderLocalizationRegistry localizationRegistry,
                IDataFormatter dataFormatter)
            : base(localizationRegistry, dataFormatter)
		{
		}

	    #endregion
	}
}
