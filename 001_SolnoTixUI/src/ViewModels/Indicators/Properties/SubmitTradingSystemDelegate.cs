/*
 * Callback type that receives a trading system's parts for submission.
 */
namespace SolnoTix.UI.ViewModels.Indicators.Properties
{
    public delegate void SubmitTradingSystemDelegate(TradingSystemParts parts);
}
