/*
 * Flags for order forms, passed into order view models such as the entry order.
 */
namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class OrderFormSettings
    {
        public bool IsMT4User { get; set; }

        public bool AllowTrailingStop { get; set; }

        public bool AccountSettingIsFifo { get; set; }

        public bool IsAssociatedOrdersEnabled { get; set; }
    }
}
