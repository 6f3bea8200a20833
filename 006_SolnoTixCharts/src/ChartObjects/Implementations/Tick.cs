/*
 * Serializable bid/ask quote at a date, with a mid price. Ticks order by date.
 */
namespace SolnoTix.Charts.ChartObjects.Implementations
{
	using System;
	using System.Xml.Serialization;

	using IxneDor.Algo;
	using SolnoTix.Enums;
	using IxneDor.Algo.Interfaces;
	using SolnoTix.Interfaces;

	public class Tick : ITick, IComparable<Tick>
	{
		[XmlAttribute]
		public decimal Ask { get; set; }

		[XmlAttribute]
		public decimal Bid { get; set; }

		[XmlAttribute]
		public DateTime Date { get; set; }

		/// <summary>
		/// Example: ask 1.2002 and bid 1.2000 give 1.2001.
		/// </summary>
		public decimal Mid => (this.Ask + this.Bid) / 2m;

		public decimal GetPrice(PriceType priceType)
		{
			if (priceType == PriceType.Ask)
			{
				return this.Ask;
			}

			if (priceType == PriceType.Bid)
			{
				return this.Bid;
			}

			// Any price type other than Ask or Bid yields Mid.
			return this.Mid;
		}

		public Tick(decimal ask, decimal bid, DateTime date)
		{
			this.Ask = ask;
			this.Bid = bid;
			this.Date = date;
		}

		public Tick(Tick tick)
			: this(tick.Ask, tick.Bid, tick.Date)
		{
		}

		public Tick()
		{
		}

		/// <summary>
		/// Only Date is compared, so two ticks at the same moment compare equal whatever their
		/// prices.
		/// </summary>
		public int CompareTo(Tick other)
		{
			return this.Date.CompareTo(other.Date);
		}
	}
}
