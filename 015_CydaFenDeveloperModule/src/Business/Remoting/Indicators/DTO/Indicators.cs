/*
 * Serializable DTOs for indicator parameters, outputs, level lines and trading-system adapters.
 * TradingSystemAdapterDto builds on IndicatorAdapterDto. Its constructor copies an
 * ITradingSystemAdapter's trends, highlights, graphics, triggers, alerts and tradings into
 * internal DTO arrays. The interface getters cast those arrays back to their interface types.
 * SetState first applies the base state and then hands every element of these arrays to the given
 * outputs state.
 */
using System;
using System.Linq;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using IxneDor.Collections;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO
{
  [Serializable]
  internal class Parameter : IParameter
  {
    public object MinValue { get; set; }
    public object MaxValue { get; set; }
    public object DefaultValue { get; set; }
    public object Value { get; set; }
    public string Name { get; set; }
    public int Order { get; set; }
    public string PropertyName { get; set; }
    public ParameterType Type { get; set; }
    public int NumberDecimalDigits { get; set; }
    public bool IsReadOnly { get; set; }
  }

  [Serializable]
  internal class Output : IOutput
  {
    public LineStyle Style { get; set; }
    public OutputColor Color { get; set; }
    public int Thickness { get; set; }
    public bool IsHistogram { get; set; }
    public string Name { get; set; }
    public string GroupName { get; set; }
    public bool HideInInspect { get; set; }
    public bool NoGapsOnNaNValues { get; set; }
    public IDataSeries Series { get; set; }
    public string PropertyName { get; set; }
  }

  [Serializable]
  public class LevelLine : ILevelLine
  {
    public LineStyle Style { get; set; }
    public OutputColor Color { get; set; }
    public int Thickness { get; set; }
    public decimal Value { get; set; }
    public int Index { get; set; }
  }

  [Serializable]
  public class TradingSystemAdapterDto : IndicatorAdapterDto, ITradingSystemAdapter
  {
    public bool AutoTradeEnabled { get; set; }
    public bool AlertsEnabled { get; set; }
    public decimal Amount { get; set; }

    internal Trigger[] Triggers { get; set; }
    internal Graphics[] Graphics { get; set; }
    internal Highlight[] Highlights { get; set; }
    internal Alert[] Alerts { get; set; }
    internal Trading[] Tradings { get; set; }
    internal Trend[] Trends { get; set; }

    /// <summary>
    /// Each getter builds a new array on every call. Cast throws ArgumentNullException if the
    /// backing array is null, as it is after the parameterless constructor until values are
    /// assigned.
    /// </summary>
    ITrigger[] ITradingSystemAdapter.Triggers { get { return Triggers.Cast<ITrigger>().ToArray(); } }
    IHighlight[] ITradingSystemAdapter.Highlights { get { return Highlights.Cast<IHighlight>().ToArray(); } }
    ITrading[] ITradingSystemAdapter.Tradings { get { return Tradings.Cast<ITrading>().ToArray(); } }
    /// <summary>
    /// Trades and Tradings both read the same Tradings array, so both return equal contents.
    /// </summary>
    ITrading[] ITradingSystemAdapter.Trades { get { return Tradings.Cast<ITrading>().ToArray(); } }
    ITrend[] ITradingSystemAdapter.Trends { get { return Trends.Cast<ITrend>().ToArray(); } }
    IGraphics[] ITradingSystemAdapter.Graphics { get { return Graphics.Cast<IGraphics>().ToArray(); } }
    IAlert[] ITradingSystemAdapter.Alerts { get { return Alerts.Cast<IAlert>().ToArray(); } }

    public TradingSystemAdapterDto() { }
    /// <summary>
    /// Base construction runs first. Each collection is then copied into newly created DTO objects.
    /// This leaves the result holding its own element instances rather than the adapter's, with
    /// each array materialized once via ToArray.
    /// </summary>
    internal TradingSystemAdapterDto(ITradingSystemAdapter adapter)
      : base(adapter)
    {
      Trends = adapter.Trends.Select(e => new Trend { BackgroundColor = e.BackgroundColor, Patern = e.Patern, PropertyName = e.PropertyName, ShowVerticalLines = e.ShowVerticalLines, Symbol = e.Symbol, SymbolColor = e.SymbolColor }).ToArray();
      Highlights = adapter.Highlights.Select(e => new Highlight { Color = e.Color, PropertyName = e.PropertyName }).ToArray();
      Graphics = adapter.Graphics.Select(e => new Graphics { Color = e.Color, PropertyName = e.PropertyName, Location = e.Location, Symbol = e.Symbol, SymbolSize = e.SymbolSize }).ToArray();
      Triggers = adapter.Triggers.Select(e => new Trigger { PropertyName = e.PropertyName, Name = e.Name }).ToArray();
      Alerts = adapter.Alerts.Select(e => new Alert { PropertyName = e.PropertyName, Sound = e.Sound, Text = e.Text, Enabled = e.Enabled }).ToArray();
      Tradings = adapter.Tradings.Select(e => new Trading { PropertyName = e.PropertyName, Hedge = e.Hedge, IsBuy = e.IsBuy, IsOpen = e.IsOpen }).ToArray();
    }

    /// <summary>
    /// The base part of the state is applied before any of the six arrays. The arrays are then
    /// passed through Foreach with state.SetSeries in a fixed order: highlights, trends, graphics,
    /// triggers, alerts, tradings.
    /// </summary>
    public void SetState(TradingSystemOutputsState state)
    {
      base.SetState(state);
      Highlights.Foreach(state.SetSeries);
      Trends.Foreach(state.SetSeries);
      Graphics.Foreach(state.SetSeries);
      Triggers.Foreach(state.SetSeries);
      Alerts.Foreach(state.SetSeries);
      Tradings.Foreach(state.SetSeries);
    }
  }
}
