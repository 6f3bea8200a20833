/*
 * Defines the pub/sub events checked before a logout or trading account change, and the arguments
 * their handlers fill in. Handlers add trading system and indicator order entries to two separate
 * lists; IsConfirmationRequired becomes true once either list holds any text, and the two Get
 * methods return each list as one string.
 */
using System;
using System.Text;
using IxneDor.Helpers;
using GALVENO.Services.CiPrism;

namespace SolnoTix.TerminalModule.Business.Services.SessionManagement
{
    public class BeforeSessionChangingEvent : CiPubSubEvent<BeforeSessionChangingEventArgs>
    {
    }

    public class BeforeTradingAccountChangingEvent : BeforeSessionChangingEvent
    {
    }

    public class BeforeSessionChangingEventArgs : EventArgs
    {
        public bool IsConfirmationRequired => _tradingSystems.Length > 0 || _indicatorOrders.Length > 0;

        private readonly StringBuilder _tradingSystems = new StringBuilder();
        private readonly StringBuilder _indicatorOrders = new StringBuilder();

        public void AddOrder(string order)
        {
            _indicatorOrders.AppendListItem(order);
        }

        public void AddSystem(string system)
        {
            _tradingSystems.AppendListItem(system);
        }

        public string GetIndicatorOrdersList()
        {
            return _indicatorOrders.ToString();
        }

        public string GetTradingSystemsList()
        {
            return _tradingSystems.ToString();
        }
    }
}
