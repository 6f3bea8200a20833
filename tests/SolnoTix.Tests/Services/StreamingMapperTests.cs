/*
 * Feeds each streaming mapper a fake IUpdateInfo row and checks the DTO that Map builds from it.
 * Update resolves positions by name through the mapper's own Schema, so a test supplies values by
 * field name, and each position the mapper asks for is turned back into that name. Fields in the
 * changed table count as changed and return their new value. Fields only in the old table return
 * just an old value, which the price test uses to check that unchanged High and Low carry over.
 * Dates arrive as /Date(milliseconds)/ strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lightstreamer.DotNet.Client;
using SolnoTix.Enums;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Streaming.Mappers;
using Xunit;

namespace SolnoTix.Tests.Services
{
    /// <summary>
    /// The streaming mappers of 014 turning Lightstreamer table updates into the price, order and
    /// margin DTOs that the streamers publish.
    /// </summary>
    public class StreamingMapperTests
    {
        /// <summary>
        /// An update of one table row: fields are 1-based in the mapper's schema order; a field in
        /// <c>changed</c> carries a new value, any other only its previous one.
        /// </summary>
        private sealed class Update : IUpdateInfo
        {
            /// <summary>
            /// Kept in the mapper's own field order; position 1 maps to the first element.
            /// </summary>
            private readonly List<string> _schema;
            private readonly IDictionary<string, string> _changed;
            private readonly IDictionary<string, string> _old;

            public Update(IEnumerable<string> schema, IDictionary<string, string> changed, IDictionary<string, string> old = null)
            {
                _schema = schema.ToList();
                _changed = changed;
                // Defaults to an empty table, so an unchanged field that is not listed has no
                // previous value either.
                _old = old ?? new Dictionary<string, string>();
            }

            /// <summary>
            /// fieldPos is 1-based; 0, or a position past the end of the schema, throws from the
            /// list indexer.
            /// </summary>
            private string Name(int fieldPos) => _schema[fieldPos - 1];

            /// <summary>
            /// A field missing from the changed table returns null here even when it has an old
            /// value. A mapper reading only new values would therefore lose High and Low in the
            /// first test.
            /// </summary>
            public string GetNewValue(int fieldPos) => _changed.TryGetValue(Name(fieldPos), out var v) ? v : null;

            public string GetOldValue(int fieldPos) => _old.TryGetValue(Name(fieldPos), out var v) ? v : null;

            /// <summary>
            /// A field counts as changed whenever it is in the table, even with an empty value, as
            /// Direction is in the price test.
            /// </summary>
            public bool IsValueChanged(int fieldPos) => _changed.ContainsKey(Name(fieldPos));
        }

        [Fact]
        public void PriceUpdateFillsPriceAndKeepsUnchangedFieldsFromThePreviousUpdate()
        {
            var mapper = new PriceMapper();
            // Direction is an empty string and is expected to become 0, and Delta arrives in
            // exponent form, 1E-2, and is expected as 0.01. Only High and Low are old values.
            var update = new Update(mapper.Schema,
                new Dictionary<string, string>
                {
                    { "MarketId", "400481134" }, { "Bid", "1.10215" }, { "Offer", "1.10231" }, { "Price", "1.10223" },
                    { "Change", "-0.0012" }, { "Direction", "" }, { "TickDate", "/Date(1600000000000)/" },
                    { "StatusSummary", "0" }, { "Row_Update_Version", "77" }, { "Delta", "1E-2" }, { "ImpliedVolatility", "0" }
                },
                new Dictionary<string, string> { { "High", "1.2" }, { "Low", "1.0" } });

            var price = mapper.Map(update);

            Assert.Equal(400481134, price.MarketId);
            Assert.Equal(1.10215m, price.Bid);
            Assert.Equal(1.10231m, price.Offer);
            Assert.Equal(-0.0012m, price.Change);
            Assert.Equal(0.01m, price.Delta);
            Assert.Equal(0, price.Direction);
            Assert.Equal(1.2m, price.High);
            Assert.Equal(1.0m, price.Low);
            // Row_Update_Version 77 is expected as the AuditId string.
            Assert.Equal("77", price.AuditId);
            // The expected value is 1600000000000 milliseconds after the Unix epoch; DateTime
            // equality compares ticks and ignores Kind.
            Assert.Equal(new DateTime(2020, 9, 13, 12, 26, 40), price.TickDate);
        }

        [Fact]
        public void PriceUpdateWithoutAnyTickDateGivesNoPrice()
        {
            var mapper = new PriceMapper();

            // Only Bid changes and TickDate has neither a new nor an old value, so Map is expected
            // to return null instead of a price.
            Assert.Null(mapper.Map(new Update(mapper.Schema, new Dictionary<string, string> { { "Bid", "1.5" } })));
        }

        [Fact]
        public void OrderUpdateReadsStatusTypeAndDirectionCodes()
        {
            var mapper = new OrderMapper();
            // Status arrives as the text red card and Type as Limit, while Direction arrives as
            // the numeric code 2, which is expected as Sell.
            var update = new Update(mapper.Schema, new Dictionary<string, string>
            {
                { "AutoRollover", "True" }, { "ClientAccountId", "10" }, { "Currency", "USD" }, { "CurrencyId", "11" },
                { "Direction", "2" }, { "LastChangedTime", "/Date(1600000000000)/" }, { "MarketId", "99" },
                { "OpenPrice", "1.5" }, { "OrderId", "12345" }, { "OriginalLastChangedDateTime", "/Date(0)/" },
                { "OriginalQuantity", "3" }, { "PositionMethodId", "1" }, { "Quantity", "2.5" }, { "ReasonId", "140" },
                { "Status", "red card" }, { "TradingAccountId", "20" }, { "Type", "Limit" }, { "Price", "1.6" }
            });

            var order = mapper.Map(update);

            Assert.Equal(12345, order.OrderId);
            Assert.Equal(OrderStatus.RedCard, order.Status);
            Assert.Equal(OrderType.Limit, order.Type);
            Assert.Equal(OrderDirection.Sell, order.Direction);
            Assert.True(order.AutoRollover);
            Assert.Equal(2.5m, order.Quantity);
            // /Date(0)/ is the epoch itself, given here for the original change time.
            Assert.Equal(new DateTime(1970, 1, 1), order.OriginalLastChangedDateTime);
        }

        [Fact]
        public void PriceAlertUpdateWithoutANotificationMethodMapsToUndefined()
        {
            var mapper = new PriceAlertMapper();
            // None of the given fields is a notification method, so the mapper is expected to fall
            // back to Undefined.
            var update = new Update(mapper.Schema, new Dictionary<string, string>
            {
                { "AlertId", "501" }, { "AlertState", "Triggered" }, { "ClientAccountId", "10" }, { "Comment", "" },
                { "CreateDate", "/Date(1600000000000)/" }, { "Criterion", "1" }, { "Direction", "1" },
                { "EmailAddress", "" }, { "Expiry", "0" }, { "ExpiryDate", "" }, { "FillRate", "1.1" },
                { "MarketId", "99" }, { "MarketName", "EUR/USD" }, { "TriggeredPrice", "1.1" },
                { "TriggeredDate", "/Date(1600000000000)/" }
            });

            var alert = mapper.Map(update);

            Assert.Equal(501, alert.AlertId);
            Assert.Equal(PriceAlertState.Triggered, alert.AlertState);
            Assert.Equal(NotificationMethod.Undefined, alert.NotificationMethod);
        }

        [Fact]
        public void MarginUpdateFillsTheClientAccountMargin()
        {
            var mapper = new AccountMarginMapper();
            var update = new Update(mapper.Schema, new Dictionary<string, string>
            {
                { "Cash", "1000.5" }, { "CurrencyId", "6" }, { "CurrencyISO", "GBP" }, { "Margin", "250" },
                { "MarginIndicator", "12.5" }, { "NetEquity", "980" }, { "OpenTradeEquity", "-20.5" },
                { "PendingFunds", "0" }, { "TotalMarginRequirement", "250" }, { "TradeableFunds", "730" },
                { "TradingResource", "980" }, { "TradingAccountId", "401" }
            });

            // Declaring the variable as ClientAccountMarginDTO also checks at compile time that
            // Map's result is assignable to that type.
            ClientAccountMarginDTO margin = mapper.Map(update);

            Assert.Equal(1000.5m, margin.Cash);
            Assert.Equal("GBP", margin.CurrencyISO);
            // A negative decimal string must parse with its sign kept.
            Assert.Equal(-20.5m, margin.OpenTradeEquity);
            Assert.Equal(730m, margin.TradeableFunds);
            Assert.Equal(401, margin.TradingAccountId);
        }
    }
}
