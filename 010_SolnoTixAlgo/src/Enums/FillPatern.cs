/*
 * Eight fill pattern choices; declaration order fixes their values, with Solid as zero.
 */
namespace SolnoTix.Algo.Enums
{
	public enum FillPatern
	{
		Solid,
		None,
		Slash,
		BackSlash,
		Squares,
		Rhomb,
		HorizontalLines,
		VerticalLines
	}
}
