using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The net position an order form's stop/limit on the whole market is priced against: 019's
    /// OrderProcessor, which AssociatedAttachedOrderStrategy feeds with the market's open positions and the
    /// ticket (sorted last). The strategy and the order form view models wait for 014's portfolio and
    /// market services, so the netting is tested on its own.
    /// </summary>
    public class ViewModelsOrderCreationTests
    {
        private readonly OrderProcessor _processor = new OrderProcessor();

        [Fact]
        public void OppositeLotsNetOldestFirstAndTheTicketAveragesIn()
        {
            // Buy 10 at 100, sell 4 at 110: buy 6 at 100 is left; a ticket buying 2 at 120 makes 8 at 105.
            var net = _processor.Process(new[]
            {
                new PositionInfo(1, true, 10, 100),
                new PositionInfo(2, false, 4, 110),
                new PositionInfo(int.MaxValue, true, 2, 120),
            });

            Assert.True(net.IsBuy);
            Assert.Equal(8, net.Quantity);
            Assert.Equal(105, net.Price);
        }

        [Fact]
        public void ALargerOppositeLotFlipsTheSideAndEqualLotsLeaveNothing()
        {
            var flipped = _processor.Process(new[]
            {
                new PositionInfo(1, true, 3, 100),
                new PositionInfo(2, false, 5, 90),
            });
            Assert.False(flipped.IsBuy);
            Assert.Equal(2, flipped.Quantity);
            Assert.Equal(90, flipped.Price);

            var flat = _processor.Process(new[]
            {
                new PositionInfo(1, true, 5, 100),
                new PositionInfo(2, false, 2, 101),
                new PositionInfo(3, false, 3, 102),
            });
            Assert.Equal(0, flat.Quantity);
            Assert.Equal(0, flat.Price);
        }
    }
}
