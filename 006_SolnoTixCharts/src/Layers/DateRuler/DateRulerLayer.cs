/*
 * Draws the date axis. It draws a line across the chart width, then, for each mark from the mark
 * calculator, a tick of MarkSize pixels and a label centred below it. The label format comes from
 * the coarsest period that the mark's date is a multiple of. Major marks start that search at Year
 * and others at the chart period, so round dates get shorter, coarser labels.
 */
using System.Drawing;

using SolnoTix.Interfaces;

using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Drawing.Dates;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.Charts.Layers.DateRuler {
  public class DateRulerLayer : ILayer {

    internal const int MarkSize = 5;
    internal const string SecondsFormat = "H:mm:ss";
    internal const string MinutesFormat = "H:mm";
    internal const string DayFormat = "MMM dd";
    internal const string MonthFormat = "MMM";
    internal const string YearFormat = "yyyy";

    private readonly IGdiService _gdiService;

    private readonly ITemplateService _templateService;
    private readonly ISizeService _chartSizeService;
    private readonly IMarkCalculator _calculator;
    private readonly IDataFormatterService _dataFormatterService;
    private readonly IPeriodService _periodService;
    /// <summary>
    /// These three properties query their services on each access, so template, period or formatter
    /// changes show up on the next draw.
    /// </summary>
    protected Templates.Interfaces.IRulerTemplate RulerTemplate => _templateService.GetRulerTemplate();
    protected PeriodType Period => _periodService.GetPeriod();
    protected IDataFormatter DataFormatter => _dataFormatterService.GetFormatter ();

    public DateRulerLayer (IGdiService gdiService, ITemplateService templateService,
      ISizeService chartSizeService, IMarkCalculator calculator, IDataFormatterService dataFormatterService,
      IPeriodService periodService) {

      _gdiService = gdiService;
      _templateService = templateService;
      _chartSizeService = chartSizeService;
      _calculator = calculator;
      _dataFormatterService = dataFormatterService;
      _periodService = periodService;
    }

    public void Draw (IDrawingContext graphics) {
      // prepare
      var textBrush = _gdiService.CreateBrush (RulerTemplate.Font);
      var brushPen = _gdiService.CreatePen (RulerTemplate.LineColor);
      var font = _gdiService.CreateFont (RulerTemplate.Font);

      // hor. line
      graphics.DrawLine (brushPen, 0, 0, _chartSizeService.GetWidth (), 0);

      // separators & text
      foreach (var mark in _calculator.GetMarks ()) {
        // Rounds halves away from zero, so 12.5 becomes 13 rather than the banker's rounding
        // result of 12.
        var center = (int)System.Math.Round(mark.X, System.MidpointRounding.AwayFromZero);
        var labelText = GetLabelText (mark);
        
        graphics.DrawLine (brushPen, center, 0, center, MarkSize);
        graphics.DrawString (labelText, font, textBrush, center, MarkSize, StringAlignment.Center);
      }
    }

    private string GetLabelText (IMark mark) {
      // A minor mark can never get a period coarser than the chart period, while a major mark
      // whose date is a multiple of Month but not Year gets MonthFormat.
      var maxMultiplicity = GetMaxMultiplicity(mark.Date, mark.IsMajor ? PeriodType.Year : Period);
      // The multiplicity is tested on mark.Date as given; only the displayed text uses local time.
      var dt = DataFormatter.ConvertToLocalTime (mark.Date);
      // Each threshold covers a band of the enum order Second < Min < Day < Month < Year; anything
      // at least Min but below Day, for instance, gets MinutesFormat.
      if (maxMultiplicity < PeriodType.Min)
        return dt.ToString (SecondsFormat);
      if (maxMultiplicity < PeriodType.Day)
        return dt.ToString (MinutesFormat);
      if (maxMultiplicity < PeriodType.Month)
        return dt.ToString (DayFormat);
      if (maxMultiplicity < PeriodType.Year)
        return dt.ToString (MonthFormat);
      return dt.ToString (YearFormat);
    }

    /// <summary>
    /// Steps down one enum value at a time and returns the first period the date is a multiple of.
    /// Second is the floor and is returned without being tested, including when startPeriod is
    /// Second or lower.
    /// </summary>
    private static PeriodType GetMaxMultiplicity (System.DateTime date, PeriodType startPeriod) {
      for (var period = startPeriod; period > PeriodType.Second; period--)
        if (date.IsMultipleOf (period))
          return period;
      return PeriodType.Second;
    }
  }
}
