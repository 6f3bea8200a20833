namespace SolnoTix.Services.Enums
{
	/// <summary>
	///   Enumerates Key Performance Indicator(KPI) metrics.
	/// </summary>
	public enum KpiMetric
	{
		/// <summary>
		/// Values are implicit, starting at zero.
		/// </summary>
		Login,
		DealTime,
		DealTicket,
		Chart,
		Search,

		// Commands and actions timed by the KPI aspect ([Kpi]); they are added after the
		// named metrics, so those keep their values.
		ClosePendingOrderClick,
		ClosePosition,
		ContextMenu_AddTradingSystem,
		ContextMenu_AmendPendingOrder,
		ContextMenu_CancelPendingOrder,
		ContextMenu_ChangeAttachedOrder,
		ContextMenu_ChangePendingOrder,
		ContextMenu_ConditionalOrder,
		ContextMenu_OCOOrder,
		ContextMenu_RemoveAttachedOrder,
		ExitTrade,
		InvokeAspectCommand,
		OrderEntry,
		PlaceTrade,
		PositionsClosed,
		StartEnd,
		Trading,
		TradingServiceChangeOrder,
	}
}
