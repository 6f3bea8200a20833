/*
 * Market status values numbered 0 to 4, with Unknown fixed at 128.
 */
namespace SolnoTix.TerminalModule.Business.Streaming.DataObjects
{
	public enum MarketStatusSummary
	{
		Normal,
		Indicative,
		PhoneOnly,
		Suspended,
		Closed,
		Unknown = 128
	}
}
