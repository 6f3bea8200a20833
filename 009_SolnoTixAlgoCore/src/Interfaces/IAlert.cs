/*
 * Trigger-based alert whose text, sound and enabled state can all be changed after creation.
 */
namespace SolnoTix.Algo.Core.Interfaces
{
    public interface IAlert : ITriggerBase
    {
        string Text { get; set; }

        string Sound { get; set; }

        bool Enabled { get; set; }
    }
}
