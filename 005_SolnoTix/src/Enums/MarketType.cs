/*
 * Kind of market; Undefined is 0, and so the default value.
 */
using System.Diagnostics.CodeAnalysis;

namespace SolnoTix.Enums
{
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags")]
	public enum MarketType
	{
		Option = 1,
		Ordinary = 2,
		Binary = 4,
		Undefined = 0
    }
}
