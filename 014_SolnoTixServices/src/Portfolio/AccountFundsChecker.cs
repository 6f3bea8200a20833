/*
 * Publishes a payload-free ZeroFundsEvent when an account's cash is zero or below; whether it is
 * raised depends on the user type and, for other types, on the demo expiry value.
 */
namespace SolnoTix.Services.Portfolio
{
    using GALVENO.UI.Events;

    using Prism.Events;

    using SolnoTix.Services.DataObjects.Responses;
    using SolnoTix.Services.Events;

    public class AccountFundsChecker : IAccountFundsChecker
    {
        private readonly IEventAggregator _eventAggregator;

        public AccountFundsChecker(IEventAggregator eventAggregator)
        {
            this._eventAggregator = eventAggregator;
        }

        public void CheckForZeroFunds(
            decimal? cash,
            AuthenticationUserType userType,
            decimal? daysUntilExpiryForDemo)
        {
            // Null or positive cash returns at once; only zero or negative amounts, e.g. 0 or -5,
            // go on to the user-type checks.
            if (cash == null || cash > default(decimal))
            {
                return;
            }

            switch (userType)
            {
                // Demo users never get the event.
                case AuthenticationUserType.Demo:
                    break;
                case AuthenticationUserType.Live:
                case AuthenticationUserType.Test:
                    this._eventAggregator.GetEvent<ZeroFundsEvent>().Publish(null);
                    break;
                default:
                    // Any other user type raises the event only when no demo expiry is given or it
                    // is zero; e.g. null or 0 publishes, 3 does not.
                    if (daysUntilExpiryForDemo == null || daysUntilExpiryForDemo == default(decimal))
                    {
                        this._eventAggregator.GetEvent<ZeroFundsEvent>().Publish(null);
                    }

                    break;
            }
        }
    }
}
