/*
 * Sets the contract for any value stamped with a single DateTime.
 */
using System;

namespace SolnoTix.Interfaces
{
    public interface IDatePoint
    {
        DateTime Date { get; }
    }
}
