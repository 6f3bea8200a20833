/*
 * Serializable snapshots of an algorithm adapter's outputs, keyed by the adapter's Id. Each output
 * becomes an OutputState. A constant series is reduced to its single value, and any other series
 * is copied into an array.
 */
using System;
using System.Linq;
using SolnoTix.Algo;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO
{
  [Serializable]
  public class IndicatorOuputsState
  {
    public Guid Id { get; set; }
    public OutputState[] Outputs { get; set; }

    public IndicatorOuputsState() { }
    internal IndicatorOuputsState(IAlgorithmAdapter adapter)
    {
      Id = adapter.Id;
      Outputs = adapter.Outputs.Select(e => new OutputState(e)).ToArray();
    }
  }

  [Serializable]
  public class OutputState
  {
    public string PropertyName { get; set; }
    public SeriesItem<double>[] Series { get; set; }
    public double Value { get; set; }

    public OutputState() { }
    public OutputState(IOutput output)
    {
      PropertyName = output.PropertyName;
      // For a ConstantDataSeries only element 0 is stored in Value and Series stays null.
      // Otherwise Series is filled and Value stays 0.
      if (output.Series is ConstantDataSeries)
        Value = output.Series[0];
      else
        Series = output.Series.ToArray();
    }
  }
}
