using System.ComponentModel;

namespace SolnoTix.Services.Enums
{
	/// <summary>
	/// Represents an action that the user can perform on a market
	/// </summary>
	public enum TradingEventAction
	{
		/// <summary>
		/// The Description groups actions into Opening, Closing or Updating. Several members share
		/// one text, so the text cannot be mapped back to a single member.
		/// </summary>
		[Description("Opening")]
		OpenPosition,
		[Description("Closing")]
		ClosePosition,
		[Description("Opening")]
		OpenOrder,
		[Description("Closing")]
		CancelOrder,
		[Description("Updating")]
		AmendPosition,
		[Description("Updating")]
		AmendOrder,
		[Description("Opening")]
		OpenOcoOrder,
		[Description("Updating")]
		AmendOcoOrder,
		[Description("Opening")]
		OpenPositionWithStopsLimits
	}
}
