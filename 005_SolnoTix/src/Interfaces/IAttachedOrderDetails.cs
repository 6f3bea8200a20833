/*
 * Adds trailing distance, direction and lifetime to an attached order. Only Applicability and
 * ExpiryDateTimeUTC can be changed.
 */
using SolnoTix.Enums;
using System;

namespace SolnoTix.Interfaces
{
    public interface IAttachedOrderDetails : IAttachedOrderDetailsBase
    {
        decimal? TrailingDistance { get; }
        OrderApplicability Applicability { get; set; }
        DateTime? ExpiryDateTimeUTC { get; set; }
        OrderDirection Direction { get; }
    }
}
