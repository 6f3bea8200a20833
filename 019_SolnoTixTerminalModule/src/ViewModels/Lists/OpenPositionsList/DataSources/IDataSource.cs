/*
 * Contract for a grid row's data source: formats prices and amounts as text, and refreshes the row
 * with or without a new price.
 */
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources
{
    public interface IDataSource
    {
        string FormatPrice(decimal value);

        string FormatAmount(decimal value);

        void UpdateRow(PriceDTO price);

        void UpdateRow();
    }
}
