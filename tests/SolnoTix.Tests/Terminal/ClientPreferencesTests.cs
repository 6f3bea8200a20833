/*
 * Checks that logging out still saves the client preferences when the server has none stored. The
 * V2 trading API returns an empty preference list and records the key of every saved preference,
 * and the main API hands out that V2 API from its TradingApiV2 getter. Publishing server settings
 * and then a change from logged in to logout in progress drives ClientPreferenceSettings to load
 * and then save. A fault a handler rethrows is caught by the Inline context, so the test can
 * assert there was none.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Prism.Events;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.DataObjectsV2.Requests;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The client preferences the terminal keeps on the server: ClientPreferenceSettings loads them
    /// when server settings arrive and saves them when the user logs out.
    /// </summary>
    public class ClientPreferencesTests
    {
        /// <summary>
        /// Runs posted work at once and keeps a fault that a task handler rethrows through it.
        /// </summary>
        private sealed class Inline : SynchronizationContext
        {
            /// <summary>
            /// Holds only the last exception caught.
            /// </summary>
            public Exception Fault { get; private set; }

            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    // Runs the callback at once on the posting thread, so continuations posted
                    // during Publish finish before it returns.
                    d(state);
                }
                catch (Exception e)
                {
                    Fault = e;
                }
            }
        }

        [Fact]
        public void LoggingOutWithNoMarketQuantitiesOnTheServerStillSavesThePreferences()
        {
            var saved = new List<ClientPreferenceType?>();
            var v2 = Stand<ITradingApiServiceV2>.Make(call =>
                call.MethodName == nameof(ITradingApiServiceV2.GetClientPreferences)
                    ? Task.FromResult(new GetClientPreferencesResponseDto { ClientPreferences = new ClientPreferenceDTO[0] })
                    : call.MethodName == nameof(ITradingApiServiceV2.SaveClientPreference)
                        ? Save(saved, (SaveClientPreferenceRequestDTOv2)call.InArgs[0])
                        : (object)null);
            var api = Stand<ITradingApiService>.Make(call => call.MethodName == "get_" + nameof(ITradingApiService.TradingApiV2) ? v2 : null);
            var events = new EventAggregator();
            // Constructed only for its subscriptions to the aggregator's events.
            new ClientPreferenceSettings(api, events);
            var context = new Inline();
            var previous = SynchronizationContext.Current;
            // Installed before publishing, so awaited work in the handlers captures this context
            // and posts back to it.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                // The server has no stored quantities or tolerances for this user.
                events.GetEvent<ServerSettingsChangedEvent>().Publish(Stand<IServerSettings>.Make(call =>
                    call.MethodName == "get_" + nameof(IServerSettings.ShowPlatformPiiMessage) ? (object)true : null));
                events.GetEvent<SessionStatusChangedEvent>().Publish(new SessionStatusChangedEventArgs(SessionStatus.LoggedIn, SessionStatus.LogoutInProgress));
            }
            finally
            {
                // Restored in finally so later code on this thread keeps the previous context.
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            Assert.Null(context.Fault);
            // The PiiMessages key among the saved ones shows the save went on despite the missing
            // quantities.
            Assert.Contains(ClientPreferenceType.PiiMessages, saved);
        }

        /// <summary>
        /// Records the requested key and answers with a new, empty response.
        /// </summary>
        private static Task<SaveClientPreferenceResponseDTO> Save(List<ClientPreferenceType?> saved, SaveClientPreferenceRequestDTOv2 request)
        {
            saved.Add(request.ClientPreference.Key);
            return Task.FromResult(new SaveClientPreferenceResponseDTO());
        }
    }
}
