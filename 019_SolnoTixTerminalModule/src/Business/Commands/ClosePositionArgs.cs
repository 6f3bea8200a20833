/*
 * Carries the order id and origin of a position to close; the parameterless constructor leaves
 * both unset so the setters can fill them later.
 */
using SolnoTix.Services.Origins;




namespace SolnoTix.TerminalModule.Business.Commands
{
        public class ClosePositionArgs
    {
        public ClosePositionArgs(
            int orderId,
            Origin origin)
        {
            OrderId = orderId;
            Origin = origin;           
        }

        public ClosePositionArgs()
        {
        }
        public Origin Origin { get; set; }

        public int OrderId { get; set; }
    }
}
