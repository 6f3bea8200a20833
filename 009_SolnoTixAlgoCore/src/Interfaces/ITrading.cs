/*
 * Trigger-linked trading signal with buy, open and hedge flags.
 */
namespace SolnoTix.Algo.Core.Interfaces
{
    public interface ITrading: ITriggerBase
    {
        bool IsBuy { get; }

        bool IsOpen { get; }

        bool Hedge { get; }
    }
}
