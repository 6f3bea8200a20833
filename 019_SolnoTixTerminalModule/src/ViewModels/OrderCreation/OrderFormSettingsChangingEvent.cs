/*
 * Prism event whose published payload is the order form settings being changed.
 */
using GALVENO.UI.ViewModels;
using SolnoTix.Services.Info;
using SolnoTix.Services.Portfolio;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class OrderFormSettingsChangingEvent : Prism.Events.PubSubEvent<OrderFormSettings>
    {
    }
}
