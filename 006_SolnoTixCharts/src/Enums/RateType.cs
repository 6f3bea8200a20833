/*
 * Selects which rate of a price is meant: the current one, the low or the high.
 */
using System;

namespace SolnoTix.Charts.Enums
{
    [Serializable]
    public enum RateType
    {
        Current,
        Low,
        High,
    }
}
