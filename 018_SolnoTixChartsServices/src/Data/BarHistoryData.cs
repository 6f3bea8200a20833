using System;
using IxneDor.Algo;
using SolnoTix.Enums;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.Charts.Services.Data
{
    /// <summary>
    /// Данные для публикации в BarHistoryEvent
    /// </summary>
    public class BarHistoryData
    {
        /// <summary>
        /// Уникальный идентификатор графика
        /// </summary>
        public Int32 MarketId { get; set; }

        /// <summary>
        /// Тип периода к которму относятся бары
        /// </summary>
        public PeriodType PeriodType { get; set; }

        /// <summary>
        /// Тип цен
        /// </summary>
        public PriceType PriceType { get; set; }

        /// <summary>
        /// Начальная дата, с которой были запрошены архивные данные
        /// </summary>
        public DateTime Date { get; set; }


        /// <summary>
        /// Stores the values unchanged; Date is the start date the history was requested from.
        /// </summary>
        public BarHistoryData(Int32 marketId, PeriodType periodType, PriceType priceType, DateTime date)
        {
            MarketId = marketId;
            PeriodType = periodType;
            PriceType = priceType;
            Date = date;
        }
    }
}
