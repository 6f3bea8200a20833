/*
 * Trigger-linked highlight that carries only a color.
 */
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Core.Interfaces
{
    public interface IHighlight: ITriggerBase
    {
        OutputColor Color { get; }
    }
}
