/*
 * Draws the date label under the crosshair's vertical line. Draw stops early if the crosshair is
 * hidden or if the template turns off the vertical label or the cursor. It prefers the key-down
 * point to the current position, maps that X to a bar index and then a date, and formats the date
 * with or without time depending on the period. Positions beyond the data range get dates
 * extrapolated in period steps.
 */
using System;
using System.Windows;

using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Interfaces;

namespace SolnoTix.Charts.Layers.DateRuler {
  public class DateCrossHairLayer : DateBaloonDrawerBase, ILayer {

    /// <summary>
    /// Reloaded from the template service on every Draw before use.
    /// </summary>
    private ICrossHairTemplate _crossHairTemplate;

    private readonly IDataFormatterService _dataFormatterService;
    private readonly ICrossHairService _crossHairService;
    private readonly ITemplateService _templateService;
    private readonly IBarService _dataService;
    private readonly IPeriodService _periodService;
    private readonly IXTransformationService _xTransformationService;
    private readonly IDisplaySettingsService _displaySettingsService;
    /// <summary>
    /// Fetches the formatter again on each access rather than caching it.
    /// </summary>
    private IDataFormatter DataFormatter => _dataFormatterService.GetFormatter();

    public DateCrossHairLayer (IGdiService gdiService, IDataFormatterService dataFormatterService, ICrossHairService crossHairService, 
      ITemplateService templateService, IBarService dataService, IPeriodService periodService,
      IXTransformationService xTransformationService, IDisplaySettingsService displaySettingsService)
      : base (gdiService) {
      _dataFormatterService = dataFormatterService;
      _crossHairService = crossHairService;
      _templateService = templateService;
      _dataService = dataService;
      _periodService = periodService;
      _xTransformationService = xTransformationService;
      _displaySettingsService = displaySettingsService;
    }

    public void Draw (IDrawingContext graphics) {
      if (!_crossHairService.IsVisible)
        return;
      _crossHairTemplate = _templateService.GetCrossHairTemplate ();
      if (!_crossHairTemplate.ShowVerticalLineLabel || !_crossHairTemplate.ShowVerticalLineCursor)
        return;

      // A key-down point, when present, wins over the live pointer position.
      Point? point = _crossHairService.GetKeyDownPoint () ?? _crossHairService.GetPositionPoint ();
      if (point == null)
        return;

      var crossHairDate = GetCrossHairDate (point.Value);
      if (crossHairDate != null) {
        var dateString = _periodService.GetPeriod().IsTimeLessPeriod() ?
          DataFormatter.FormatDateWithoutTime(crossHairDate.Value) :
          DataFormatter.FormatDate(crossHairDate.Value);
        DrawLabel(graphics, _crossHairTemplate, (int)point.Value.X, dateString);
      }
    }

    private DateTime? GetCrossHairDate (Point point) {
      var count = _dataService.GetCount ();
      if (count == 0)
        return null;
      var itemWidth = _displaySettingsService.GetItemWidth ();
      var zoomX = _displaySettingsService.GetZoomX ();
      // Shifts X by half an item's on-screen width before converting; an item 8 wide at zoom 1
      // adds 4 pixels.
      var correction = (double)(itemWidth * zoomX / 2);
      // With 100 bars, index -3 yields the truncated first date plus 3 periods, and index 102
      // yields the date of bar 99 plus 100-102-1 = -3 periods.
      var mouseIndex = _xTransformationService.GetIndexByScreenX ((int)(point.X + correction));
      // Right of the newest bar (index 0, the first date), the index is negative and the date is
      // extrapolated forward in period steps from the truncated first date.
      if (mouseIndex < 0)
        return _dataService.GetFirstDate ().Truncate (_periodService.GetPeriod ()).AddPeriod (_periodService.GetPeriod (), -mouseIndex);

      // Left of the oldest bar, the date is likewise extrapolated back from the last date by
      // period steps.
      if (count <= mouseIndex)
        return _dataService.GetDate (count - 1).AddPeriod (_periodService.GetPeriod (), count - mouseIndex - 1);

      // Inside the range, the bar's own date is returned without truncation.
      return _dataService.GetDate (mouseIndex);
    }
  }
}
