/*
 * Extension methods on the localization registry that build display names for order types from
 * resource keys.
 */
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Portfolio.PendingOrders;

namespace SolnoTix.Services.Localization
{
	public static class OrdersLocalizationsHelper
	{
		private const string TrailingStopOrderKey = "OrderType_TrailingStop";

		internal const string TrailingKey = "Order_StopAndLimit_Trailing";

		private const string AssociatedLimitKey = "Associated_Limit1";

		private const string AssociatedStopKey = "Associated_Stop1";

		private const string AssociatedTrailingStopOrderKey = "OrderType_AssociatedTrailingStop";

		/// <summary>
		/// Appended directly, with no space, to the names of non-trailing guaranteed orders.
		/// </summary>
		public const string GuaranteedShort = "(GTD)";

		public static string TrailingStopOrder(this ILocalizationRegistry registry)
		{
			return registry.GetString(TrailingStopOrderKey);
		}

		public static string TrailingStopOrderShort(this ILocalizationRegistry registry)
		{
			return registry.GetString(TrailingKey).WrapWithBrackets();
		}

		public static string OrderTypeName(this ILocalizationRegistry registry, PendingOrder order)
		{
			return registry.OrderTypeName(order.IsAssociated, order.Type, order.IsTrailing, order.Guaranteed);
		}

		/// <summary>
		/// A trailing order ignores its type and guaranteed flag: associated orders get the
		/// associated trailing-stop text, and others get the plain trailing-stop text. Non-trailing
		/// associated orders are named Limit when the type is Limit and Stop for every other type.
		/// Non-associated orders use the provider's text for the enum value. For example, a
		/// non-associated, non-trailing, guaranteed Stop yields the stop name followed by "(GTD)".
		/// </summary>
		public static string OrderTypeName(this ILocalizationRegistry registry, bool isAssociated, OrderType orderType, bool isTrailing, bool isGuaranteed)
		{
			var orderTypeName = isAssociated
				? (orderType == OrderType.Limit ? registry.GetString(AssociatedLimitKey) : registry.GetString(AssociatedStopKey))
				: registry.CurrentProvider.GetString(orderType);
			if (!isTrailing)
			{
				return isGuaranteed ? orderTypeName + GuaranteedShort : orderTypeName;
			}
			return isAssociated ? registry.GetString(AssociatedTrailingStopOrderKey) : registry.TrailingStopOrder();
		}
	}
}
