/*
 * Adapts a `SimulatedTrade` into a localizable table row. It passes date and price through
 * unchanged and turns PnL and made/lost values into text. A missing value shows as a localized
 * placeholder, and the raw numbers stay available for colouring or sorting. When the language
 * changes, only the text columns are re-notified, because date and price do not depend on
 * language.
 */
using System;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
  public class SimulatedTradeDataRow : LocalizableObject
  {
    private readonly SimulatedTrade _data;

    public DateTime Date
    {
      get { return _data.Date; }
    }

    public String Activity
    {
      // Shows a no-trade text or a generic trade-action text, not the specific action flags.
      get { return GetString(_data.TradeActions == TradeActions.None ? "Text_NoTrade" : "Text_TradeAction"); }
    }

    public String TradeType
    {
      // For bars with a trade this shows the long/short type name, which is not localized.
      get { return _data.TradeActions == TradeActions.None ? GetString("Text_NoTrade") : _data.TradeType.ToString(); }
    }

    public decimal Price
    {
      get { return _data.Price; }
    }

    public String Pnl
    {
      get { return ToString(_data.Pnl, "Text_NoPNL"); }
    }

    public decimal? PnlValue
    {
      get { return _data.Pnl; }
    }


    public String MadeLost
    {
      get { return ToString(_data.MadeLost, "Text_NoClose"); }
    }

    public decimal? MadeLostValue
    {
      get { return _data.MadeLost; }
    }

    public SimulatedTradeDataRow(ILocalizationRegistry localizationRegistry, SimulatedTrade data) : base(localizationRegistry)
    {
      _data = data;
    }

    /// <summary>
    /// A null value is replaced by the localized string for `noKey`; otherwise the number's own
    /// `ToString` is used.
    /// </summary>
    private String ToString(decimal? value, String noKey)
    {
      return value?.ToString() ?? GetString(noKey);
    }

    protected override void OnLocalizationChangedEvent(EventArgs obj)
    {
      base.OnLocalizationChangedEvent(obj);
      OnPropertyChanged(nameof(TradeType)); OnPropertyChanged(nameof(Pnl)); OnPropertyChanged(nameof(MadeLost)); OnPropertyChanged(nameof(Activity));
    }
  }
}
