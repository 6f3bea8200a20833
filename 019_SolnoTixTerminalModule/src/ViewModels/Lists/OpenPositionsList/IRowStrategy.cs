/*
 * Declares how a row strategy receives updated open positions, or a price map keyed by int,
 * together with the row collection to act on, and whether expand-all is offered.
 */
using System.Collections.Generic;
using IxneDor.Collections;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
    public interface IRowStrategy
    {
        void OnOpenPositionChanged(OpenPosition[] positions, ObservableCollectionEx<DataRow> items);
        void OnPricesChanged(Dictionary<int,PriceDTO> prices, ObservableCollectionEx<DataRow> items);

        bool CanExpandAll { get; }
    }
}
