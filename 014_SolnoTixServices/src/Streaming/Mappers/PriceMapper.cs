/*
 * Maps price updates to PriceDTO by field name and discards updates that carry no tick date. A
 * static constructor works out the position of TickDate once, and Map checks that position before
 * handing the update to the base mapping. Direction is the only field that treats empty text as
 * zero.
 */
using System;
using System.Linq;

using SolnoTix.Services.Queues.Mappers.DataObjects;

using Lightstreamer.DotNet.Client;

namespace SolnoTix.Services.Streaming.Mappers
{
    public sealed class PriceMapper : Mapper<PriceDTO>
    {
        /// <summary>
        /// Holds the one-based position of TickDate, derived from the key order of FieldMappings.
        /// </summary>
        private static readonly int TickDateIndex;

        private static readonly MapDictionary<PriceDTO> FieldMappings = new MapDictionary<PriceDTO>
            {
                { "Row_Update_Version", (p, v) => p.AuditId = ToString(v) },
                { "Bid", (p, v) => p.Bid = ToDecimal(v) },
                { "Change", (p, v) => p.Change = ToDecimal(v) },
                { "Direction", (p, v) => p.Direction = ToInt32(v, true) },
                { "High", (p, v) => p.High = ToDecimal(v) },
                { "Low", (p, v) => p.Low = ToDecimal(v) },
                { "MarketId", (p, v) => p.MarketId = ToInt32(v) },
                { "Offer", (p, v) => p.Offer = ToDecimal(v) },
                { "Price", (p, v) => p.Price = ToDecimal(v) },
                { "TickDate", (p, v) => p.TickDate = ToDateTime(v) },
                { "StatusSummary", (p, v) => p.StatusSummary = (MarketStatusSummary)ToInt32(v) },
                { "Delta", (p, v) => p.Delta = ToDecimal(v) },
                { "ImpliedVolatility", (p, v) => p.ImpliedVolatility = ToDecimal(v) }
            };
        
        static PriceMapper()
        {
            // FieldMappings is initialised before this body runs. The zero-based index is raised
            // by one, so with TickDate as the tenth key (index 9) the position is 10. This relies
            // on the keys enumerating in insertion order and on positions counting from one, and
            // First throws if the TickDate key is removed.
            TickDateIndex = FieldMappings.Keys.Select((e, index) => new { Name = e, Index = index})
                            .Where(e => e.Name == "TickDate")
                            .Select(e => e.Index)
                            .First() + 1;
        }

        public PriceMapper()
            : base(FieldMappings)
        {
        }

        public override PriceDTO Map(IUpdateInfo info)
        {
            // Returns null when TickDate has neither a new nor an old value, so callers must
            // expect a null result. Otherwise every field is mapped by the base.
            if(info.GetNewValue(TickDateIndex) == null && info.GetOldValue(TickDateIndex) == null)
                return null;

            return base.Map(info);
        }
    }
}
