/*
 * Prism pub-sub event published by the series trackers whenever a series changes. It carries the
 * market, period and price type, the full bar array, the latest tick if there is one, and flags
 * for a live bar update and a history bar. The private setters keep subscribers from changing the
 * arguments.
 */
using System;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using Prism.Events;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.UI.Business.BarData
{
	public class SeriesUpdatedEvent : PubSubEvent<SeriesUpdatedEventArgs>
	{
	}

	public class SeriesUpdatedEventArgs : EventArgs
	{
		/// <summary>
		/// The tick tracker sets this to true for a live update and to false for its initial load
		/// or a failed load.
		/// </summary>
		public bool IsBarOpened { get; private set; }

		public int MarketId { get; private set; }
		
		public PeriodType PeriodType { get; private set; }

		public PriceType PriceType { get; private set; }

		public IDataBar[] Series { get; private set; }

		public PriceDTO Tick { get; private set; }

		public bool IsHistoryBarOpened { get; private set; }

		public SeriesUpdatedEventArgs(bool isBarOpened, int marketId, PeriodType periodType, PriceType priceType, IDataBar[] series, PriceDTO tick, bool isHistoryBarOpened = false)
		{
			IsBarOpened = isBarOpened;
			MarketId = marketId;
			PeriodType = periodType;
			Series = series;
			Tick = tick;
			PriceType = priceType;
			IsHistoryBarOpened = isHistoryBarOpened;
		}
	}
}
