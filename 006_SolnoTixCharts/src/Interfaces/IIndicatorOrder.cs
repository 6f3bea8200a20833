/*
 * Exposes, through getters only, an order linked to an indicator adapter, with its side, amount
 * and trigger value.
 */
using System;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface IIndicatorOrder
    {
        Guid Id { get; }
        decimal TriggerValue { get; }
        bool IsBuy { get; }
        decimal Amount { get; }
        string OutputName { get; }
        IIndicatorAdapter Indicator { get; }
    }
}
