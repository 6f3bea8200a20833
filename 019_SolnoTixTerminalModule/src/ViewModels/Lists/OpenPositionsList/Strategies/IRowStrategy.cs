using System.Collections.Generic;
using IxneDor.Collections;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.Strategies
{
    /// <summary>
    /// Decides how positions map onto grid rows and keeps the given collection in step as data
    /// changes.
    /// </summary>
    public interface IRowStrategy
    {
        /// <summary>
        /// Markets are looked up by market id, so every position needs its market in the
        /// dictionary.
        /// </summary>
        void OnOpenPositionChanged(OpenPosition[] positions, IObservableCollection<IDataRow> items, IReadOnlyDictionary<int, ApiMarketInformationDTO> markets);

        void OnPricesChanged(Dictionary<int, PriceDTO> prices, ObservableCollectionEx<IDataRow> items);

        /// <summary>
        /// Identifies if the open positions grid should have a command for Expanding all rows in the datagrid.
        /// </summary>
        bool CanExpandAll { get; }
    }
}
