/*
 * Buy is 1 and Sell is 2; the default, 0, is not a member.
 */
using System.Diagnostics.CodeAnalysis;

namespace SolnoTix.Enums
{
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
    public enum OrderDirection
    {
        Buy = 1,
        Sell = 2,
    }
}
