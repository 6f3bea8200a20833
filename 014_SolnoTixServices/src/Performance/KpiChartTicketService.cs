/*
 * Times chart rendering. Start stores a new Chart ticket and returns its Guid. The ticket is
 * stopped and reported when a ChartWasFirstTimeRenderedEvent arrives carrying the same Guid.
 */
using GALVENO.UI.Events.Performance;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Server.Clients;
using Prism.Events;
using System;

namespace SolnoTix.Services.Performance
{
    public class KpiChartTicketService : BaseMultipleKpiActionService, IKpiChartTicketService
    {
        public KpiChartTicketService(ITradingApiService apiService, IEventAggregator eventAggregator) : base(apiService)
        {
            eventAggregator.GetEvent<ChartWasFirstTimeRenderedEvent>()?.Subscribe(OnKpiHappenedEvent);
        }

        private void OnKpiHappenedEvent(object ticketObj)
        {
            // Payloads that are not a Guid, or that are Guid.Empty, are ignored.
            if (ticketObj is Guid guid && guid != Guid.Empty)
            {
                Stop(guid);
            }
        }

        public Guid Start()
        {
            var newGuid = Guid.NewGuid();
            StoreTicket(newGuid, KpiMetric.Chart);
            return newGuid;
        }
    }
}
