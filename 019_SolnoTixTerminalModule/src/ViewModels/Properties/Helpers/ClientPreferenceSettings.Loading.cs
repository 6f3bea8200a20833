using System.Collections.Generic;
using System.Threading.Tasks;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Settings;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Helpers
{
    public partial class ClientPreferenceSettings
    {
        /// <summary>
        /// Loads the preferences that apply to the account: the same server settings that gate <see cref="Save"/>
        /// decide whether hedging, the alert channels and the PII message dates are asked for.
        /// </summary>
        private Task<GetClientPreferencesResponseDto> GetClientPreferences(IServerSettings settings)
        {
            var types = new List<ClientPreferenceType>
            {
                ClientPreferenceType.MarketQuantities,
                ClientPreferenceType.MarketPriceTolerances,
                ClientPreferenceType.RecogniaSendEmail,
                ClientPreferenceType.ExpandAmalgamatedPositions
            };

            if (settings.AccountSettingIsFifo)
            {
                types.Add(ClientPreferenceType.HedgePreference);
            }

            if (settings.ShowPriceAlerts)
            {
                if (settings.ShowPriceAlertsEmail)
                {
                    types.Add(ClientPreferenceType.AlertsEmail);
                }

                types.Add(ClientPreferenceType.AlertsPushNotification);
            }

            if (settings.ShowPlatformPiiMessage)
            {
                types.Add(ClientPreferenceType.PiiMessages);
            }

            return _tradingApiService.TradingApiV2.GetClientPreferences(types.ToArray());
        }
    }
}
