/*
 * Exposes the current UTC time through an interface rather than reading the system clock directly.
 */
using System;

namespace SolnoTix.UI.Business.BarData
{
    public interface IDateTimeProvider
    {
        DateTime UtcNow();
    }
}
