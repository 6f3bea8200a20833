/*
 * Declares creating a PnL processor, given a flag for whether PnL must be computed.
 */
using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.Portfolio.Positions
{
    public interface IPnlProcessorFactory
    {
        IPnlProcessor CreateProcessor(bool needComputePnl);
    }
}
