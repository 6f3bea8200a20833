/*
 * Wraps each `Metric` in a localizable table row whose name follows the current language. Each of
 * the row's three cells (all, long, short) is a `MetricValueModel` that picks its text colour from
 * the metric and the value. The cell renders as plain text, or as a percentage for the ratio
 * metrics. When the language changes, the row re-raises change notifications so bound views
 * re-read its text.
 */
using System;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
  public class MetricValueModel
  {
    public MetricValueModel(decimal? value, TradeMetric metric)
    {
      Value = value;
      // The colour is chosen once at construction by a per-metric function of the value, which may
      // be null.
      Color = TradeMetricHelper.TradeMetricColors[metric].Invoke(Value);
      // These four metrics are held as fractions, such as 0.05, which the "P" format turns into a
      // percent in the current culture.
      IsPercentage = metric == TradeMetric.NetProfitPercentage || metric == TradeMetric.PercentageOfProfitableTrades || metric == TradeMetric.PercentageOfLosingTrades || metric == TradeMetric.RelativeDrawdown;
    }

    public decimal? Value { get; }
    public TextColor Color { get; }
    public bool IsPercentage { get; }

    public override string ToString()
    {
      // A missing value, such as a ratio whose divisor was zero, shows as an empty cell.
      if (Value.HasValue == false)
        return String.Empty;
      if (IsPercentage == false)
        return Value.Value.ToString();
      return Value.Value.ToString("P");
    }
  }

  public class ResultsPresentationDataRow : LocalizableObject
  {
    private readonly Metric _data;

    public String Name
    {
      get { return GetString(Metric); }
    }

    public TradeMetric Metric
    {
      get { return _data.TradeMetric; }
    }

    public MetricValueModel AllTrades { get; }
    public MetricValueModel LongTrades { get; }
    public MetricValueModel ShortTrades { get; }

    public ResultsPresentationDataRow(Metric data, ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
    {
      _data = data;
      AllTrades = new MetricValueModel(_data.AllTrade, _data.TradeMetric);
      ShortTrades = new MetricValueModel(_data.ShortTrade, _data.TradeMetric);
      LongTrades = new MetricValueModel(_data.LongTrade, _data.TradeMetric);
    }

    /// <summary>
    /// Any trade type other than `Short` or `Long` falls back to the all-trades colour.
    /// </summary>
    public TextColor GetColor(TradeType trade)
    {
      switch (trade)
      {
        case TradeType.Short: return ShortTrades.Color;
        case TradeType.Long: return LongTrades.Color;
        default: return AllTrades.Color;
      }
    }

    /// <summary>
    /// Notifies the cell properties as well as `Name`, so bindings re-render the cell text too.
    /// </summary>
    protected override void OnLocalizationChangedEvent(EventArgs obj)
    {
      base.OnLocalizationChangedEvent(obj);
      OnPropertyChanged(nameof(Name)); OnPropertyChanged(nameof(AllTrades)); OnPropertyChanged(nameof(LongTrades)); OnPropertyChanged(nameof(ShortTrades));
    }
  }
}
