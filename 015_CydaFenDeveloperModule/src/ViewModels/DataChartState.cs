/*
 * Chart state that carries the id of a data series, so a chart panel knows which stored series to
 * draw. Create wraps a tick-period state for one series in a chart panel description.
 */
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.UI.Business.Workspace;

namespace CydaFen.DeveloperModule.ViewModels
{
  public class DataChartState: ChartState
  {
    public long SeriesId { get; set; }

    public DataChartState()
    {
    }

    public DataChartState(long seriesId)
    {
      SeriesId = seriesId;
      DomainPeriod = PeriodType.Tick;
    }

    /// <summary>
    /// Only the base state is passed on, so SeriesId keeps its default of 0.
    /// </summary>
    public DataChartState(ChartState state)
      : base(state)
    {
    }

    public static PanelInfo Create(long seriesId)
    {
      return new PanelInfo(CommonViews.Chart)
      {
        State = new DataChartState(seriesId)
      };
    }

  }
}
