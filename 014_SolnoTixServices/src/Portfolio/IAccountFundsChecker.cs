/*
 * Declares a zero-funds check that takes optional cash, the user type and optional days until demo
 * expiry.
 */
using SolnoTix.Services.DataObjects.Responses;

namespace SolnoTix.Services.Portfolio
{
    public interface IAccountFundsChecker
    {
        void CheckForZeroFunds(decimal? cash, AuthenticationUserType userType, decimal? daysUntilExpiryForDemo);
    }
}
