/*
 * Header models for market panels in order creation, each holding a market name, a price source
 * and commands for the view to bind to. Only KnockoutMarketHeaderModel derives from ObjectBase and
 * sends its two price view model setters through Set. Every other property in these classes is a
 * plain auto-property with no change-notification code of its own, so a view only sees a new value
 * if it reads the property again.
 */
using System.Windows;
using IxneDor.Core;
using GALVENO.UI.Interfaces;
using SolnoTix.TerminalModule.Views.OrderCreation;
using Telerik.Windows.Data;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class MarketHeaderModel
    {
        #region Properties

        public string Name { get; set; }

        public IMarketPrice MarketPrice { get; set; }

        public ICommandBase ShowInfoCommand { get; set; }

        #endregion
    }

    /// <summary>
    /// Knockout-deal variant of the header: IsUpMarket and the two switch commands are separate
    /// settable members with no link between them, so whoever switches the market must also update
    /// the flag.
    /// </summary>
    public class KnockoutDealMarketHeaderModel
    {
        #region Properties

        public string Name { get; set; }

        public IMarketPrice MarketPrice { get; set; }

        public bool IsUpMarket { get; set; }

        public ICommandBase ShowInfoCommand { get; set; }

        public ICommandBase SwitchToUpMarketCommand { get; set; }

        public ICommandBase SwitchToDownMarketCommand { get;set; }
        #endregion
    }

    public class KnockoutMarketHeaderModel : ObjectBase
    {
        #region Properties

        public string Name { get; set; }

        /// <summary>
        /// Backing fields exist only for the two price view models, because their setters call Set
        /// instead of storing the value directly.
        /// </summary>
        private KnockoutPriceViewModel _closeKnockoutPrice;
        public KnockoutPriceViewModel CloseKnockoutPrice
        {
            get { return _closeKnockoutPrice; }
            set { Set(ref _closeKnockoutPrice, value); }
        }

        private KnockoutPriceViewModel _openKnockoutPrice;
        public KnockoutPriceViewModel OpenKnockoutPrice
        {
            get { return _openKnockoutPrice; }
            set { Set(ref _openKnockoutPrice, value); }
        }

        /// <summary>
        /// The close and open values are strings kept beside the price view models; nothing here
        /// derives one from the other.
        /// </summary>
        public string KnockoutCloseValue { get; set; }

        public string KnockoutOpenValue { get; set; }

        public ICommandBase ShowInfoCommand { get; set; }

        public bool IsOpenBoxColored { get; set; }

        #endregion
    }
}
