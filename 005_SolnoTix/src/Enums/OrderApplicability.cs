/*
 * Order lifetime with display labels. No member has value 0, so default(OrderApplicability) names
 * no member.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace SolnoTix.Enums
{
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
    public enum OrderApplicability
    {
        [Description("Good Till Date")]
        GoodTillDate = 1,
        [Description("Good Till Cancelled")]
        GoodTillCancelled = 2,
        [Description("Good For Day")]
        GoodForDay = 3,
    }
}
