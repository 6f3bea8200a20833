/*
 * Draws a date balloon at the top of the date ruler for each vertical line chart object. Draw
 * reads the period once per pass, picks a format from it and stores both in fields;
 * DrawValueRulerBaloon then reads those fields, so it must only run from inside Draw. Each line's
 * date is truncated to the period, formatted and centred on its screen X through the base class's
 * DrawLabel.
 */
using System;
using System.Linq;
using IxneDor.Collections;

using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Layers.DateRuler {
  public class DateBalloonLayer : DateBaloonDrawerBase, ILayer {

    private const string DayFormat = "g";
    private const string MonthFormat = "d";

    private string _dateFormat;
    private PeriodType _period;

    private readonly IBarService _barService;
    private readonly IChartObjectService _chartObjectService;
    private readonly IXTransformationService _xTransformationService;
    private readonly ITemplateService _templateService;
    private readonly IDataFormatterService _dataFormatterService;
    private readonly IPeriodService _periodService;

    public DateBalloonLayer (IGdiService gdiService, ITemplateService templateService, IChartObjectService chartObjectService,
      IXTransformationService xTransformationService, IDataFormatterService dataFormatterService, 
      IBarService barService, IPeriodService periodService) : base (gdiService) {
      _templateService = templateService;
      _chartObjectService = chartObjectService;
      _xTransformationService = xTransformationService;
      _dataFormatterService = dataFormatterService;
      _barService = barService;
      _periodService = periodService;
    }

    public void Draw (IDrawingContext graphics) {
      if (_barService.GetCount () == 0)
        return;

      // if we have no bars - no balloon needed
      _period = _periodService.GetPeriod();
      // The comparison relies on the numeric order of PeriodType: every period below Day takes
      // DayFormat, and Day or any coarser period takes MonthFormat.
      _dateFormat = (int)_period < (int)PeriodType.Day ? DayFormat : MonthFormat;
      var template = _templateService.GetChartObjectTemplates ().ChartLines.VerticalLine.Baloon;
      // OrderBy on a bool puts false first, so selected lines are drawn last and their balloons
      // end up on top of any overlapping unselected ones.
      _chartObjectService.ListAll<VerticalLine>().OrderBy(e => e.IsSelected).Foreach(e => DrawValueRulerBaloon(graphics, template, e.Date));
    }

    private void DrawValueRulerBaloon (IDrawingContext graphics, IBalloonTemplate template, DateTime date) {
      var startX = _xTransformationService.GetScreenXByDate (date);
      // The label shows the date truncated to the chart period, while the balloon stays centred on
      // the untruncated date's X.
      var truncatedStartDate = date.Truncate (_period);
      var formatter = _dataFormatterService.GetFormatter ();
      var dateString = formatter.FormatDate(truncatedStartDate, _dateFormat);
      DrawLabel(graphics, template, startX, dateString);
    }
  }
}
