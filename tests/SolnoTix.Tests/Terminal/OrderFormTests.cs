using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SolnoTix.Enums;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Origins;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The order form's trade request. MarketOrderViewModel and its QuantityViewModel wait for 014's
    /// ApiMarketInformationDTO, portfolio and trading API services (not built yet), and their base
    /// ViewModelBase does not load under Mono, so the request is built here field by field as
    /// MarketOrderViewModel.CreateRequest builds it, and read as ServiceClientBase sends it (Json.NET).
    /// </summary>
    public class OrderFormTests
    {
        private static JObject Send(bool isBuy, bool isHedgeSelected)
        {
            var request = new NewTradeOrderRequestDTO
            {
                MarketId = 401,
                Quantity = 2500,
                AuditId = "A-1",
                BidPrice = 1.1010m,
                OfferPrice = 1.1012m,
                AutoRollover = true,
                Direction = isBuy ? OrderDirection.Buy : OrderDirection.Sell,
                OriginInfo = new OriginInfo(Origin.WatchlistDealButtons, isHedgeSelected),
            };

            if (isHedgeSelected)
            {
                request.PositionMethodId = OrderPositionMethodType.LongAndShort;
            }

            return JObject.Parse(JsonConvert.SerializeObject(request));
        }

        [Fact]
        public void TheFormsFieldsBecomeTheTradeRequestAndAHedgeChangesOriginAndPositionMethod()
        {
            var plain = Send(isBuy: true, isHedgeSelected: false);

            Assert.Equal(401, (int)plain["MarketId"]);
            Assert.Equal(2500m, (decimal)plain["Quantity"]);
            Assert.Equal("A-1", (string)plain["AuditId"]);
            Assert.Equal(1.1012m, (decimal)plain["OfferPrice"]);
            Assert.Equal("buy", (string)plain["Direction"]);
            Assert.Equal("origin47", (string)plain["Reference"]);
            Assert.Equal(JTokenType.Null, plain["PositionMethodId"].Type);
            Assert.Null(plain["OriginInfo"]);
            Assert.Null(plain["Id"]);

            var hedged = Send(isBuy: false, isHedgeSelected: true);

            Assert.Equal("sell", (string)hedged["Direction"]);
            Assert.Equal("origin315", (string)hedged["Reference"]);
            Assert.Equal((int)OrderPositionMethodType.LongAndShort, (int)hedged["PositionMethodId"]);
        }
    }
}
