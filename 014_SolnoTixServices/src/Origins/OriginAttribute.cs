/*
 * Stores prefixed origin codes on Origin members and reads them back through extension methods.
 * OriginInfo wraps either an Origin value or a trading-system id. It turns that into a reference
 * string for orders and a display text, using OriginId for enum origins and
 * TradeOrigins.TradingSystemOrigins for trading-system ids.
 */
using System;

namespace SolnoTix.Services.Origins
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class OriginAttribute : Attribute
	{
		private const string OriginPrefix = "origin";

		public string Origin { get; }
		public string HedgeOrigin { get; private set; }

		public string Name { get; set; }

		public OriginAttribute(string origin, string hedgeOrigin = null, string name = null)
		{
			// The code is prefixed here, so "41" is stored as "origin41".
			Origin = OriginPrefix + origin;
			// A null hedge code reuses the prefixed origin, so ("275", null) gives "origin275" for
			// both ids.
			HedgeOrigin = hedgeOrigin == null ? Origin : (OriginPrefix + hedgeOrigin);
			Name = name;
		}
	}

	public static class OriginExtensions
	{
		public static string OriginId(this Origin reference, bool isHedge = false)
		{
			var attribute = GetAttribute(reference);
			return isHedge ? attribute.HedgeOrigin : attribute.Origin;
		}

		public static string OriginName(this Origin reference)
		{
			var attribute = GetAttribute(reference);
			return attribute.Name;
		}

		private static OriginAttribute GetAttribute(Origin reference)
		{
			// Finds the field by the enum name. A value with no named member, or a member without
			// the attribute, makes an index of 0 throw.
			return (OriginAttribute)typeof(Origin).GetMember(reference.ToString())[0]
				.GetCustomAttributes(typeof(OriginAttribute), false)[0];
		}
	}

	public class OriginInfo
	{
		public Guid? TradingSystemId { get; private set; }
		public SolnoTix.Services.Origins.Origin? Origin { get; private set; }

		public bool IsHedge { get; private set; }

		/// <summary>
		/// A hedge drops the id and uses Origin.TradingSystem, so GetReference yields that member's
		/// hedge code "origin308". A non-hedge keeps only the id and leaves Origin null.
		/// </summary>
		public OriginInfo(Guid tradingSystemId, bool isHedge)
		{
			IsHedge = isHedge;
			if (isHedge)
			{
				Origin = SolnoTix.Services.Origins.Origin.TradingSystem;
			}
			else
			{
				TradingSystemId = tradingSystemId;
			}
		}

		public OriginInfo(SolnoTix.Services.Origins.Origin origin, bool isHedge = false)
		{
			Origin = origin;
			IsHedge = isHedge;
		}

		public string GetReference()
		{
			// With no Origin, the reference comes from the trading-system id. If neither is set,
			// the result is an empty string.
			if (Origin == null)
			{
				if (TradingSystemId == null)
				{
					return string.Empty;
				}

				return TradeOrigins.TradingSystemOrigins.GetTradingSystemOrigin(TradingSystemId.Value);
			}
			return Origin.Value.OriginId(IsHedge);
		}

		public override string ToString()
		{
			if (Origin == null)
			{
				if (TradingSystemId == null)
				{
					return string.Empty;
				}

				return TradeOrigins.TradingSystemOrigins.GetTradingSystemName(TradingSystemId.Value);
			}
		
			// Uses the enum member name, for example "TradeFromChart Hedge".
			return Origin + (IsHedge ? " Hedge" : string.Empty);
		}
	}
}
