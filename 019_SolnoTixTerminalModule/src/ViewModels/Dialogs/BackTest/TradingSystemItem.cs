/*
 * Wraps a trading system adapter as a list entry, showing the adapter's name and re-raising Name
 * on each localization change so bound text refreshes.
 */
using IxneDor.Core;
using GALVENO.Services.Localization;
using SolnoTix.Algo.Core.Interfaces;
using System;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public class TradingSystemItem : ObjectBase, ILocalizationDepended
    {
        public TradingSystemItem(ITradingSystemAdapter adapter)
        {
            Adapter = adapter;
        }

        public ITradingSystemAdapter Adapter { get; }
        public string Name => Adapter.Name;

        #region ILocalizationDepended.

        public void OnLocalizationChangedEvent(EventArgs obj)
        {
            OnPropertyChanged(nameof(Name));
        }

        #endregion
    }
}
