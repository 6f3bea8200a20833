/*
 * Property attribute with three flags, IsBuy, IsOpen and Hedge; each is false unless a named
 * argument sets it.
 */
using System;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TradingAttribute : Attribute
    {
        public bool IsBuy { get; set; }
        public bool IsOpen { get; set; }
        public bool Hedge { get; set; }
    }
}
