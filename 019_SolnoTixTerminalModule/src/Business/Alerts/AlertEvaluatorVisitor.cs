/*
 * Checks chart objects that carry alerts against the latest price tick and collects the ones whose
 * alert condition is met. Most objects are turned into one or more screen-space lines in their own
 * frame. Each line is intersected with the line through the previous and current tick, and the
 * crossing is mapped back to a price level. Horizontal lines supply their level directly, and
 * Fibonacci arcs are cut at the tick's x position. `FindMatch` compares those levels with the
 * alert's signal value and stores the current value on the `AlertInfo` for the next call. Matches
 * pile up across visits until `Reset` clears them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using IxneDor.Algo.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Alerts;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.TerminalModule.Business.Alerts
{
   public class AlertEvaluatorVisitor : ChartObjectVisitorBase
   {
      /// <summary>
      /// Supplies the current tick, the previous tick and the current value of an alert's signal
      /// source.
      /// </summary>
      private readonly IAlertRuntime _alertRuntime;
      private readonly IServiceLocator _serviceLocator;
      private IXTransformationService _xTransformationService;
      private IPeriodService _periodService;
      private IBarService _barService;
      private ITemplateService _templateService;
      private IModelTracker _modelTracker;

      /// <summary>
      /// Shared zero-length result returned when nothing can match, so no array is allocated per
      /// call.
      /// </summary>
      private static readonly decimal[] EmptyLevels = new decimal[0];


      /// <summary>
      /// Each service below is resolved on first use and then cached for the life of the visitor.
      /// </summary>
      private IXTransformationService XTransformationService
      {
         get { return _xTransformationService ?? (_xTransformationService = _serviceLocator.Resolve<IXTransformationService>()); }
      }

      private IPeriodService PeriodService
      {
         get { return _periodService ?? (_periodService = _serviceLocator.Resolve<IPeriodService>()); }
      }

      private IBarService BarService
      {
         get { return _barService ?? (_barService = _serviceLocator.Resolve<IBarService>()); }
      }

      private ITemplateService TemplateService
      {
         get { return _templateService ?? (_templateService = _serviceLocator.Resolve<ITemplateService>()); }
      }

      private IModelTracker ModelTracker
      {
         get { return _modelTracker ?? (_modelTracker = _serviceLocator.Resolve<IModelTracker>()); }
      }

      private int PriceDecimalPlaces
      {
         get { return ModelTracker.Model.Market.PriceDecimalPlaces; }
      }

      /// <summary>
      /// Holds every match recorded since construction or the last `Reset`.
      /// </summary>
      public IEnumerable<AlertMatchInfo> Matches
      {
         get { return _matches; }
      }

      private readonly List<AlertMatchInfo> _matches = new List<AlertMatchInfo>();

      public AlertEvaluatorVisitor(IAlertRuntime alertRuntime, IServiceLocator serviceLocator)
      {
         if (alertRuntime == null)
         {
            throw new ArgumentNullException("alertRuntime");
         }
         if (serviceLocator == null)
         {
            throw new ArgumentNullException("serviceLocator");
         }
         _alertRuntime = alertRuntime;
         _serviceLocator = serviceLocator;
      }

      /// <summary>
      /// The line's own value is the level, so no geometry is needed.
      /// </summary>
      public override void VisitHorizontalLine(HorizontalLine line)
      {
         VisitAlertHolder(line, line.Value);
      }

      /// <summary>
      /// The object's extending setting overrides the trend-line template default. A null cross
      /// value means nothing is recorded.
      /// </summary>
      public override void VisitTrendLine(TrendLine trenLine)
      {
         var lineExtending = trenLine.LineExtending ?? TemplateService.GetChartObjectTemplates().ChartLines.TrendLine.LineExtending;
         VisitAlertHolder(trenLine, GetCrossValue(trenLine, lineExtending));
      }

      public override void VisitTrendLineByAngle(TrendLineByAngle line)
      {
         var lineExtending = line.LineExtending ?? TemplateService.GetChartObjectTemplates().ChartLines.TrendLine.LineExtending;
         VisitAlertHolder(line, GetCrossValue(line, lineExtending));
      }

      /// <summary>
      /// The line is extended to the frame's width and height before crossing, so a short drawn
      /// segment can still match a tick beyond its end point.
      /// </summary>
      public override void VisitGannLine(GannLine line)
      {
         var transformation = GetYTransformation(line);
         var sizeService = GetSizeService(line);
         var linePair = line.ToLine(XTransformationService, PeriodService, transformation, PriceDecimalPlaces);
         var l = linePair.Item1;
         var lineExtending = linePair.Item2;
         LineExtension.Extend(l, lineExtending, sizeService.GetWidth(), sizeService.GetHeight());
         VisitAlertHolder(line, GetCrossValue(transformation, l));
      }

      /// <summary>
      /// Each minor line gets its own extending from `GetGannFanExtending`, and the main line is
      /// added last. All their levels go through one `FindMatch` call.
      /// </summary>
      public override void VisitGannFan(GannFan fan)
      {
         var transformation = GetYTransformation(fan);
         var sizeService = GetSizeService(fan);
         var mainPair = fan.ToLine(XTransformationService, PeriodService, transformation, PriceDecimalPlaces);
         var pairs = fan.GetMinorLines(XTransformationService, PeriodService, transformation, sizeService, PriceDecimalPlaces).Select(e => EnumLines(e, fan.GetGannFanExtending(e))).ToList();
         pairs.Add(mainPair);
         VisitAlertHolder(fan, pairs);
      }

      public override void VisitFibonacciRetracement(FibonacciRetracement retracement)
      {
         var template = TemplateService.GetChartObjectTemplates().FibonacciObjects.FibonacciRetracement;
         var lines = retracement.GetMinorLines(XTransformationService, GetYTransformation(retracement), template);
         VisitAlertHolder(retracement, lines.Select(e => EnumLines(e, retracement.LinesExtending ?? template.LinesExtending)));
      }

      public override void VisitFibonacciExpansion(FibonacciExpansion expansion)
      {
         var template = TemplateService.GetChartObjectTemplates().FibonacciObjects.FibonacciRetracement;
         var lines = expansion.GetMinorLines(XTransformationService, GetYTransformation(expansion), template);
         VisitAlertHolder(expansion, lines.Select(e => EnumLines(e, expansion.LinesExtending ?? template.LinesExtending)));
      }

      public override void VisitFibonacciChannel(FibonacciChannel channel)
      {
         var template = TemplateService.GetChartObjectTemplates().FibonacciObjects.FibonacciChannel;
         var lines = channel.GetMinorLines(XTransformationService, GetYTransformation(channel), template);
         VisitAlertHolder(channel, lines.Select(e => EnumLines(e, channel.LinesExtending ?? template.LinesExtending)));
      }

      public override void VisitFibonacciFan(FibonacciFan fan)
      {
         var template = TemplateService.GetChartObjectTemplates().FibonacciObjects.FibonacciFan;
         var lines = fan.GetMinorLines(XTransformationService, GetYTransformation(fan), template);
         // The boolean setting picks between two extendings: true extends the lines to the right,
         // false leaves them as drawn.
         VisitAlertHolder(fan, lines.Select(e => EnumLines(e, (fan.IsExtendLines ?? template.IsExtendLines) ? LineExtendings.Right : LineExtendings.None)));
      }

      /// <summary>
      /// Arc levels come from cutting the arcs at the tick's x position, not from crossing the tick
      /// segment.
      /// </summary>
      public override void VisitFibonacciArc(FibonacciArc arc)
      {
         VisitAlertHolder(arc, GetArcCrossValues(arc).ToArray());
      }

      public override void VisitStandardDeviationChannel(StandardDeviationChannel channel)
      {
         VisitExtendingChannel(channel, TemplateService.GetChartObjectTemplates().ChannelObjects.StandardDeviationChannel);
      }

      public override void VisitStandardErrorChannel(StandardErrorChannel channel)
      {
         VisitExtendingChannel(channel, TemplateService.GetChartObjectTemplates().ChannelObjects.StandardErrorChannel);
      }

      public override void VisitRaffRegressionChannel(RaffRegressionChannel channel)
      {
         VisitExtendingChannel(channel, TemplateService.GetChartObjectTemplates().ChannelObjects.RaffRegressionChannel);
      }

      /// <summary>
      /// The base line and its parallel are crossed separately, and a missing cross is dropped. If
      /// both are missing, an empty array still reaches `FindMatch`, which then updates
      /// `PrevValue`.
      /// </summary>
      public override void VisitEquidistantChannel(EquidistantChannel channel)
      {
         var extending = channel.LineExtending ?? TemplateService.GetChartObjectTemplates().ChartLines.TrendLine.LineExtending;
         var parallelLine = channel.GetParallelLine(XTransformationService, GetYTransformation(channel));
         var pairs = new List<decimal>();
         var point = GetCrossValue(channel, extending);
         if (point != null)
         {
            pairs.Add(point.Value);
         }
         point = GetCrossValue(parallelLine, extending);
         if (point != null)
         {
            pairs.Add(point.Value);
         }
         VisitAlertHolder(channel, pairs.ToArray());
      }

      /// <summary>
      /// Clears only the collected matches. Each `AlertInfo.PrevValue` keeps its stored value.
      /// </summary>
      public void Reset()
      {
         _matches.Clear();
      }

      /// <summary>
      /// Models an ellipse centred at `Point2`. Its horizontal radius is `percent` of the major
      /// line, with the y part divided by `scale`. For example, `Point2` (0,0), `Point1` (30,40),
      /// percent 50 and scale 1 give dx 15, dy 20 and radius 25. At x=7, the radicand is
      /// 625-49=576, so the first value is 0+24=24.
      /// </summary>
      private static IEnumerable<float> GetArcCross(Line majorLine, int x, float scale, float percent, bool isFull)
      {
         var dx = (majorLine.Point1.X - majorLine.Point2.X) * percent / 100;
         var dy = (majorLine.Point1.Y - majorLine.Point2.Y) * percent / 100;

         // Radius
         var arcDx = (float)Math.Sqrt(dx * dx + dy * dy / (scale * scale));
         var arcDy = arcDx * scale * (dy < 0 ? -1 : 1);

         var dxt = x - majorLine.Point2.X;
         var radicand = arcDx * arcDx - dxt * dxt;
         // The x position lies outside the ellipse, so no y values are produced.
         if (radicand < 0)
         {
            yield break;
         }
         yield return majorLine.Point2.Y + arcDy / arcDx * (float)Math.Sqrt(radicand); //Up Arc
         // A half arc yields only the value on the side of `dy`'s sign.
         if (!isFull)
         {
            yield break;
         }
         yield return majorLine.Point2.Y - arcDy / arcDx * (float)Math.Sqrt(radicand); //Bottom Arc
      }

      /// <summary>
      /// Lazily yields one or two price levels per visible minor line. Visibility and percent fall
      /// back to the template entry at the same index, so the template needs at least as many minor
      /// lines as the arc.
      /// </summary>
      private IEnumerable<decimal> GetArcCrossValues(FibonacciArc arc)
      {
         var xTick = XTransformationService.GetScreenXByDate(_alertRuntime.Tick.Date);
         var template = TemplateService.GetChartObjectTemplates().FibonacciObjects.FibonacciArc;

         var yTransformationService = GetYTransformation(arc);
         var majorLine = arc.GetMajorLine(XTransformationService, yTransformationService);
         var isFull = arc.IsFull ?? template.IsFull;
         var scale = (float)arc.GetAbsoluteScale(XTransformationService, yTransformationService, PriceDecimalPlaces);

         for (int i = 0; i < arc.MinorLines.Length; i++)
         {
            if (!(arc.MinorLines[i].Visibility ?? template.MinorLines[i].Visibility))
            {
               continue;
            }
            var percent = (float)(arc.MinorLines[i].Value ?? template.MinorLines[i].Value);
            foreach (var value in GetArcCross(majorLine, xTick, scale, percent, isFull))
            {
               // Converts each screen y back to a price in the arc's own frame.
               yield return yTransformationService.GetValueByY((decimal)value);
            }
         }
      }

      /// <summary>
      /// Resolved by `FrameId` on every call and not cached, because visited objects can belong to
      /// different frames.
      /// </summary>
      private IYTransformationService GetYTransformation(IChartObject chartObject)
      {
         return _serviceLocator.Resolve<IYTransformationService>(chartObject.FrameId);
      }

      private ISizeService GetSizeService(IChartObject chartObject)
      {
         return _serviceLocator.Resolve<ISizeService>(chartObject.FrameId);
      }

      /// <summary>
      /// The minor lines and the main line (chosen by `template.LineSource`) all share one
      /// extending value.
      /// </summary>
      private void VisitExtendingChannel(ExtendingChannelBase channel, IExtendingChannelTemplate template)
      {
         var localTransformation = GetYTransformation(channel);
         var localSizeService = GetSizeService(channel);
         var extending = channel.Extending ?? template.Extending;
         var lines = channel.GetMinorLines(XTransformationService, localTransformation, BarService, localSizeService, template).ToList();
         lines.Add(channel.GetLine(XTransformationService, localTransformation, BarService, localSizeService, template.LineSource));
         VisitAlertHolder(channel, lines.Select(e => EnumLines(e, extending)));
      }

      /// <summary>
      /// Every line is extended to the frame size and then crossed. Lines without a crossing are
      /// dropped. If none remain, `FindMatch` is not called, so `PrevValue` is left unchanged for
      /// this object.
      /// </summary>
      private void VisitAlertHolder<T>(T obj, IEnumerable<Tuple<Line, LineExtendings>> linesPairs) where T : ChartObjectBase, IAlertHolder
      {
         var transformation = GetYTransformation(obj);
         var sizeService = GetSizeService(obj);
         var levels = new List<decimal>();
         var tickXPixel = sizeService.GetWidth();
         var height = sizeService.GetHeight();
         foreach (var linesExtending in linesPairs)
         {
            var line = linesExtending.Item1;
            var extending = linesExtending.Item2;
            LineExtension.Extend(line, extending, tickXPixel, height);
            var value = GetCrossValue(transformation, line);
            if (value != null)
            {
               levels.Add(value.Value);
            }
         }
         if (levels.Count != 0)
         {
            VisitAlertHolder(obj, levels.ToArray());
         }
      }

      /// <summary>
      /// A null crossing returns before `FindMatch`, so the alert's stored previous value is not
      /// advanced.
      /// </summary>
      private void VisitAlertHolder<T>(T obj, decimal? crossPoint) where T : ChartObjectBase, IAlertHolder
      {
         if (!crossPoint.HasValue)
         {
            return;
         }
         VisitAlertHolder(obj, crossPoint.Value);
      }

      /// <summary>
      /// Records one `AlertMatchInfo` per object, carrying every level that matched.
      /// </summary>
      private void VisitAlertHolder<T>(T obj, params decimal[] levels) where T : ChartObjectBase, IAlertHolder
      {
         var matchLevels = FindMatch(obj.Alert, levels);
         if (matchLevels.Length == 0)
         {
            return;
         }
         _matches.Add(new AlertMatchInfo(obj, matchLevels));
      }

      /// <summary>
      /// Builds the screen line in the object's frame, applying the extending, before crossing it.
      /// </summary>
      private decimal? GetCrossValue(VectorChartLine vectorLine, LineExtendings extending)
      {
         var transformation = GetYTransformation(vectorLine);
         var sizeService = GetSizeService(vectorLine);
         var line = LineExtension.ToLine(vectorLine, extending, XTransformationService, transformation, sizeService);
         return GetCrossValue(transformation, line);
      }

      /// <summary>
      /// Parallel lines or a null intersection yield no level.
      /// </summary>
      private decimal? GetCrossValue(IYTransformationService transformation, Line line)
      {
         var ourLine = new Line(PointFromTick(transformation, _alertRuntime.Tick), PointFromTick(transformation, _alertRuntime.PrevTick));
         if (line.IsParallel(ourLine))
         {
            return null;
         }
         var intersection = line.LineIntersection(ourLine);
         if (intersection == null)
         {
            return null;
         }
         // Truncation drops the fraction of the pixel before conversion, so y 12.9 becomes 12.
         var y = Point.Truncate(intersection.Value).Y;

         return transformation.GetValueByY(y);
      }

      private PointF PointFromTick(IYTransformationService transformation, ITick tick)
      {
         // Tick prices are read with the model's selected price type, so the segment follows the
         // price kind shown on the chart.
         return new ChartPoint(tick.Date, tick.GetPrice(ModelTracker.Model.SelectedPriceType))
            .ToPoint(XTransformationService, PeriodService, transformation);
      }

      /// <summary>
      /// The first call for an `AlertInfo` only stores the signal value and returns no levels, so
      /// an alert cannot fire on its first evaluation. A null current value returns nothing and
      /// keeps the old previous value. Otherwise levels are filtered and the current value becomes
      /// the previous one. For example, previous 1.10, current 1.12 and level 1.11 with
      /// `CrossesOverLevel` match.
      /// </summary>
      private decimal[] FindMatch(AlertInfo info, params decimal[] levels)
      {
         if (!info.PrevValue.HasValue)
         {
            info.PrevValue = _alertRuntime.GetValue(info.SignalSource);
            return EmptyLevels;
         }
         var curPrice = _alertRuntime.GetValue(info.SignalSource);
         if (!curPrice.HasValue)
         {
            return EmptyLevels;
         }
         var prevPrice = info.PrevValue.Value;
         var result = levels.Where(level => IsMatches(info.Condition, level, prevPrice, curPrice.Value)).ToArray();
         info.PrevValue = curPrice;
         return result;
      }

      /// <summary>
      /// The crossing conditions are strict on both sides, so a price that starts or ends exactly
      /// on the level does not count as crossing it. Previous 1.11, current 1.12 and level 1.11
      /// give no match. Unknown conditions never match.
      /// </summary>
      private static bool IsMatches(AlertCondition condition, decimal level, decimal prevPrice, decimal curPrice)
      {
         switch (condition)
         {
            case AlertCondition.CrossesLevel:
               return prevPrice < level && curPrice > level || prevPrice > level && curPrice < level;
            case AlertCondition.CrossesUnderLevel:
               return prevPrice > level && level > curPrice;
            case AlertCondition.CrossesOverLevel:
               return prevPrice < level && level < curPrice;
            case AlertCondition.GreaterOrEqualToLevel:
               return curPrice >= level;
            case AlertCondition.GreaterThenLevel:
               return curPrice > level;
            case AlertCondition.LessOrEqualToLevel:
               return curPrice <= level;
            case AlertCondition.LessThanLevel:
               return curPrice < level;
            default:
               return false;
         }
      }

      /// <summary>
      /// Pairs a line with its extending in the form that `VisitAlertHolder` consumes.
      /// </summary>
      private static Tuple<Line, LineExtendings> EnumLines(Line line, LineExtendings extending)
      {
         return new Tuple<Line, LineExtendings>(line, extending);
      }
   }
}
