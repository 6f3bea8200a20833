/*
 * Turns an algorithm adapter's outputs and level lines into chart drawing data, and tracks which
 * user line styles differ from the adapter's defaults. The generic AlgorithmObject<T> wraps a
 * typed adapter. It answers names, colors and default templates from it, and compares stored
 * templates against the adapter to decide whether the object has custom properties.
 * AlgorithmObjectBase holds the user-edited output and level-line template arrays. Its
 * CreatePrimitives resolves the template for one output, preferring a stored one and falling back
 * to BuildOutputTemplate. It then passes that template to a single shared AlgorithmOutputBuilder,
 * which picks histogram bars, points or polylines from the template's line style.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using IxneDor.Helpers;
using SolnoTix.Algo;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
	public abstract class AlgorithmObject<T> : AlgorithmObjectBase, IAlgorithmObject<T> where T : class, IAlgorithmAdapter
	{
		private T _adapter;

		public bool HasChangedParameters
		{
			get
			{
				// Uses static object.Equals, so null values compare without throwing; any single
				// parameter differing from its default makes this true.
				return Adapter != null && Adapter.Parameters.Any(p => !Equals(p.Value, p.DefaultValue));
			}
		}

		[XmlIgnore]
		public T Adapter
		{
			get { return _adapter; }
			set
			{
				_adapter = value;
				// Adapter is excluded from XML serialization, so the adapter's Id copied here into
				// AlgorithmId is what gets persisted.
				AlgorithmId = _adapter.Id;
			}
		}

		public override IAlgorithmAdapter AlgorithmAdapter
		{
			get { return Adapter; }
		}

		public Guid AlgorithmId { get; set; }

		[XmlIgnore]
		public override string FullName
		{
			get
			{
				var args = Adapter.Parameters.Select(p => p.Name + " = " + p.Value).ToArray();
				var name = Adapter.Name;
				// With adapter name "SMA" and parameters Period=14 and Shift=0, this yields "SMA
				// (Period = 14,Shift = 0)"; with no parameters, just "SMA".
				return args.Length == 0 ? name : string.Format("{0} ({1})", name, string.Join(",", args));
			}
		}

		[XmlIgnore]
		public override string ShortName
		{
			get { return Adapter.Name; }
		}

		public override bool HasCustomProperties
		{
			get { return CheckIfHasCustomProperties(); }
		}

		public override bool HasAdapter
		{
			get { return Adapter != null; }
		}

		public override IEnumerable<IOutput> Outputs
		{
			// The null-conditional lets callers enumerate outputs even before an adapter is
			// assigned.
			get { return ((IAlgorithmAdapter)Adapter)?.Outputs ?? Enumerable.Empty<IOutput>(); }
		}

		/// <summary>
		/// Builds a template from the adapter's default styling for one output, or returns null
		/// when the adapter has no output with that property name.
		/// </summary>
		public override NamedLineTemplate BuildOutputTemplate(string outputPropertyName)
		{
			var output = Adapter.Outputs.FirstOrDefault(p => p.PropertyName == outputPropertyName);
			if (output == null)
			{
				return null;
			}

			return new NamedLineTemplate
			{
				Name = outputPropertyName,
				Width = output.Thickness,
				Color = output.Color.ToColor(),
				Style = output.Style.ToDashStyle()
			};
		}

		public override ValuedLineTemplate BuildLevelLineTemplate(int index)
		{
			var levelLine = Adapter.LevelLines.FirstOrDefault(p => p.Index == index);
			if (levelLine == null)
			{
				return null;
			}

			return new ValuedLineTemplate(index)
			{
				Value = levelLine.Value,
				Width = levelLine.Thickness,
				Color = levelLine.Color.ToColor(),
				Style = levelLine.Style.ToDashStyle()
			};
		}

		/// <summary>
		/// Resolution order is user template first, then the adapter's default output color, then
		/// black when neither knows the name.
		/// </summary>
		public override Color GetColor(string outputPropertyName)
		{
			var template = OutputTemplates.FirstOrDefault(p => p.Name == outputPropertyName);
			if (template != null)
			{
				return template.Color;
			}

			var output = Adapter.Outputs.FirstOrDefault(p => p.PropertyName == outputPropertyName);
			if (output != null)
			{
				return output.Color.ToColor();
			}

			return Color.Black;
		}

		private bool CheckIfHasCustomProperties()
		{
			// A stored template whose adapter output or level line cannot be found counts as
			// custom, because ArePropertiesEqual returns false when either side is null.
			return HasChangedParameters
				|| OutputTemplates.Any(template => !ArePropertiesEqual((ILineTemplate)template, GetOutput(template.Name)))
				|| LevelLineTemplates.Any(template => !ArePropertiesEqual(template, GetLevelLine(template.Index)))
				//any item removed or added
				|| LevelLineTemplates.Length != Adapter.LevelLines.Length;
		}

		private IOutput GetOutput(string propertyName)
		{
			return Adapter.Outputs.Where(output => output.PropertyName == propertyName).FirstOrDefault();
		}

		/// <summary>
		/// A template without an index can match no level line, so it always reports a difference.
		/// </summary>
		private ILevelLine GetLevelLine(int? index)
		{
			if (index == null)
			{
				return null;
			}
			return Adapter.LevelLines.Where(levelLine => levelLine.Index == index).FirstOrDefault();
		}

		/// <summary>
		/// Level lines must also match on Value, not just width, style and color.
		/// </summary>
		private static bool ArePropertiesEqual(ValuedLineTemplate template, ILevelLine line)
		{
			if (template == null || line == null)
			{
				return false;
			}

			return template.Value == line.Value
				&& ArePropertiesEqual((ILineTemplate)template, (ILine)line);
		}

		private static bool ArePropertiesEqual(ILineTemplate template, ILine output)
		{
			if (template == null || output == null)
			{
				return false;
			}
			return output.Thickness == template.Width
				&& output.Style.ToDashStyle() == template.Style
				&& output.Color.ToColor() == template.Color;
		}
	}

	/// <summary>
	/// OutputTemplates and LevelLineTemplates start as empty arrays, and their setters reject null,
	/// so code that runs LINQ over them needs no null check.
	/// </summary>
	public abstract class AlgorithmObjectBase : NonSelectableObject
	{
		private readonly AlgorithmOutputBuilder _outputBuilder = new AlgorithmOutputBuilder();
		private NamedLineTemplate[] _outputTemplates = new NamedLineTemplate[0];
		private ValuedLineTemplate[] _levelLineTemplates = new ValuedLineTemplate[0];

		public NamedLineTemplate[] OutputTemplates
		{
			get { return _outputTemplates; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_outputTemplates = value;
			}
		}

		public ValuedLineTemplate[] LevelLineTemplates
		{
			get { return _levelLineTemplates; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_levelLineTemplates = value;
			}
		}

		[XmlIgnore]
		public abstract string FullName { get; }

		[XmlIgnore]
		public abstract string ShortName { get; }

		[XmlIgnore]
		public abstract bool HasAdapter { get; }

		[XmlIgnore]
		public abstract IEnumerable<IOutput> Outputs { get; }

		[XmlIgnore]
		public abstract IAlgorithmAdapter AlgorithmAdapter { get; }


		public abstract NamedLineTemplate BuildOutputTemplate(string outputPropertyName);

		public abstract ValuedLineTemplate BuildLevelLineTemplate(int index);

		public abstract Color GetColor(string outputPropertyName);

		public DrawingPrimitive[] CreatePrimitives(IOutput output, IXTransformationService xTransformationService, IYTransformationService yTransformationService, ISizeService sizeService, IBarService barService)
		{
			var template = GetOutputTemplate(output.PropertyName);
			return _outputBuilder.Build(xTransformationService, yTransformationService, barService, sizeService, template, output);
		}

		public NamedLineTemplate GetOutputTemplate(string outputPropertyName)
		{
			// User-stored template wins; otherwise a fresh default is built from the adapter each
			// call and is not stored back.
			return OutputTemplates.FirstOrDefault(p => p.Name == outputPropertyName) ?? BuildOutputTemplate(outputPropertyName);
		}

		/// <summary>
		/// Build copies its arguments into fields for the duration of one call and clears them
		/// afterwards. One build must therefore finish before the next begins on the same instance,
		/// and no references are kept between calls.
		/// </summary>
		private class AlgorithmOutputBuilder
		{
			private IXTransformationService _xTransformationService;
			private IYTransformationService _yTransformationService;
			private IBarService _barService;
			private ISizeService _sizeService;
			private IOutput _output;
			private NamedLineTemplate _outputTemplate;

			public DrawingPrimitive[] Build(IXTransformationService xTransformationService, IYTransformationService yTransformationService, IBarService barService, ISizeService sizeService, NamedLineTemplate outputTemplate, IOutput output)
			{
				_xTransformationService = xTransformationService;
				_yTransformationService = yTransformationService;
				_barService = barService;
				_sizeService = sizeService;
				_outputTemplate = outputTemplate;
				_output = output;

				var result = Build();

				_xTransformationService = null;
				_yTransformationService = null;
				_barService = null;
				_sizeService = null;
				_outputTemplate = null;
				_output = null;

				return result;
			}

			private DrawingPrimitive[] Build()
			{
				// Histogram and Points draw one primitive per visible bar. Other styles draw a
				// horizontal line for a constant series. Otherwise they draw curves: across the
				// visible range with breaks at NaN, or across the whole series with NaN bars
				// skipped when NoGapsOnNaNValues is set.
				switch (_outputTemplate.LineStyle)
				{
					case Algo.Enums.LineStyle.Histogram:
						return Build(CreateHistogramLine);

					case Algo.Enums.LineStyle.Points:
						return Build(CreatePoint);

					default:
						if (_output.Series is ConstantDataSeries)
						{
							return GetLine();
						}
						if (!_output.NoGapsOnNaNValues)
						{
							return GetVisibleLines(BuildWithGaps);
						}
						return GetAllLines(BuildWithoutGaps);
				}
			}

			private DrawingPrimitive[] Build(Func<int, DrawingPrimitive> factory)
			{
				var startIndex = _xTransformationService.GetStartItemIndex();
				var itemsCount = _xTransformationService.GetVisibleItemCount();
				var lines = new List<DrawingPrimitive>();
				// The window is clipped to the series end: with start index 95, 10 visible items
				// and 100 values, only indices 95 to 99 are visited.
				for (var i = 0; i + startIndex < _output.Series.Count && i < itemsCount; i++)
				{
					// Factories return null for NaN values, and those bars are simply left out.
					var line = factory(i + startIndex);
					if (line != null)
					{
						lines.Add(line);
					}
				}
				return lines.ToArray();
			}

			private DrawingPrimitive[] GetLine()
			{
				var barsCount = _barService.NormalizeIndex(_xTransformationService.GetStartItemIndex());
				var itemsCount = _xTransformationService.GetVisibleItemCount();
				// A constant series is drawn from its first value only, spanning from the
				// normalized start bar to the last visible bar.
				var y = (float)_yTransformationService.GetYByValue(_output.Series[0].ToDecimal());
				return new DrawingPrimitive[]{
					new Line(
						_xTransformationService.GetXByIndex(barsCount), y,
						_xTransformationService.GetXByIndex(barsCount + itemsCount - 1), y) };
			}

			private DrawingPrimitive[] GetAllLines(Action<int, IList<DrawingPrimitive>, ICollection<PointF>> processor)
			{
				return GetLines(processor, 0, _output.Series.Count);
			}

			private DrawingPrimitive[] GetVisibleLines(Action<int, IList<DrawingPrimitive>, ICollection<PointF>> processor)
			{
				return GetLines(processor, _xTransformationService.GetStartItemIndex(), _xTransformationService.GetVisibleItemCount());
			}

			private DrawingPrimitive[] GetLines(Action<int, IList<DrawingPrimitive>, ICollection<PointF>> processor, int startIndex, int itemsCount)
			{
				var result = new List<DrawingPrimitive>();
				var points = new List<PointF>();
				for (var i = 0; i + startIndex < _output.Series.Count && i < itemsCount; i++)
				{
					processor(i + startIndex, result, points);
				}
				//add last line if it has at least 2 points
				if (points.Count > 1)
				{
					result.Add(new Curve(points.ToArray()));
				}
				return result.ToArray();
			}

			private void BuildWithoutGaps(int barIndex, IList<DrawingPrimitive> result, ICollection<PointF> points)
			{
				double value = _output.Series[barIndex];
				if (!double.IsNaN(value))
				{
					// NaN values are skipped without ending the curve, so the line bridges
					// straight across missing bars; y is floored to a whole pixel.
					points.Add(new PointF(_xTransformationService.GetXByIndex(barIndex), (float)Math.Floor(_yTransformationService.GetYByValue(value.ToDecimal()))));
				}
			}

			private void BuildWithGaps(int barIndex, IList<DrawingPrimitive> result, ICollection<PointF> points)
			{
				double value = _output.Series[barIndex];
				// For values 1, NaN, 2, 3, the NaN discards the single point for 1, and GetLines
				// later emits one curve through 2 and 3.
				if (double.IsNaN(value))
				{
					//add line if it has at least 2 points
					if (points.Count > 1)
					{
						result.Add(new Curve(points.ToArray()));
					}
					//create new line
					points.Clear();
				}
				else
				{
					points.Add(new PointF(_xTransformationService.GetXByIndex(barIndex), (float)Math.Floor(_yTransformationService.GetYByValue(value.ToDecimal()))));
				}
			}

			private DrawingPrimitive CreatePoint(int barIndex)
			{
				double value = _output.Series[barIndex];
				if (double.IsNaN(value))
				{
					return null;
				}
				var left = _xTransformationService.GetXByIndex(barIndex) - (_output.Thickness / 2) + 1;
				var y = (float)_yTransformationService.GetYByValue(value.ToDecimal());
				// The circle is sized by the template width, while the horizontal offset uses the
				// output's own thickness.
				return new Circle(new PointF(left, y), _outputTemplate.Width);
			}

			private DrawingPrimitive CreateHistogramLine(int barIndex)
			{
				double value = _output.Series[barIndex];
				if (double.IsNaN(value))
				{
					return null;
				}
				var left = _xTransformationService.GetXByIndex(barIndex) - (_output.Thickness / 2);
				var y0 = (float)_yTransformationService.GetYByValue(value.ToDecimal());
				// The bar runs from the value's y to the y of zero, so negative values hang below
				// the zero line.
				var y1 = (float)_yTransformationService.GetYByValue(0); // 0 on screen
				var min = Math.Min(y0, y1);
				var max = Math.Max(y0, y1);
				// Clamped to the visible height: with a value y of -20, a zero y of 300 and a
				// height of 250, the line runs from 0 to 250.
				var top = Math.Max(min, 0);
				var bottom = Math.Min(max, _sizeService.GetHeight());
				return new Line(left, (int)top, left, bottom);
			}
		}
	}
}
