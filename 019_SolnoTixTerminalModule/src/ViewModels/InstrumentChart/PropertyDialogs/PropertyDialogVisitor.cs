/*
 * Opens the property dialog that matches a chart object's concrete type, working as a visitor over
 * chart objects. Each Visit override chooses an adapter view model type and passes the object to
 * ShowDialog. ShowDialog hands the model, the chart view model and an optional adapter initializer
 * to the interaction service, then stores the returned value in DialogResult. Triangles,
 * parallelograms and ellipses share one shape adapter, and Gann fans and grids share one Gann
 * adapter. Those types go through helpers that give the adapter a localization title key and a
 * template taken from the chart's template service.
 */
using System;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.ChartObjects.Visitors;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.UI.Business;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Channels;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Fibonacci;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Gann;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.DrawingTools.Lines;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters;
using LightInject;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.PropertyDialogs
{
	public class PropertyDialogVisitor : ChartObjectVisitorBase
	{
		private readonly ITraderInteractionService _interactionService;
		private readonly ITerminalChartViewModel _chartViewModel;

		/// <summary>
		/// Resolved anew on every access through the chart view model's service locator, so each
		/// shape or Gann visit looks up the template service again rather than using a cached
		/// instance.
		/// </summary>
		private IChartObjectTemplates Templates { get { return _chartViewModel.ServiceLocator.Resolve<ITemplateService>().GetChartObjectTemplates(); } }
		private ILabeledChartShapeTemplates ChartShapesTemplate { get { return Templates.LabeledChartShapes; } }

		/// <summary>
		/// Written only by ShowDialog, so it is null until a dialog has been shown and afterwards
		/// holds the value returned for the most recent one; callers read it after the visit call
		/// returns.
		/// </summary>
		public bool? DialogResult { get; private set; }

		/// <summary>
		/// Both dependencies are required, since every dialog needs the interaction service to show
		/// it and the chart view model as its context.
		/// </summary>
		public PropertyDialogVisitor(ITraderInteractionService interactionService, ITerminalChartViewModel chartViewModel)
		{
			if (interactionService == null)
				throw new ArgumentNullException("interactionService");

			if (chartViewModel == null)
				throw new ArgumentNullException("chartViewModel");

			_interactionService = interactionService;
			_chartViewModel = chartViewModel;
		}

		public override void VisitSymbol(Symbol symbol)
		{
			ShowDialog<SymbolPropertyAdapterViewModel, Symbol>(symbol);
		}

		public override void VisitIndicatorOrderBalloon(IndicatorOrderBalloon order)
		{
			ShowDialog<IndicatorOrderBalloonAdapterViewModel, IndicatorOrderBalloon>(order);
		}

		public override void VisitPositionBalloon(PositionBalloon balloon)
		{
			ShowDialog<PositionBalloonAdapterViewModel, PositionBalloon>(balloon);
		}

		public override void VisitAmalgamatePositionBalloon(AmalgamatePositionBalloon balloon)
		{
			ShowDialog<AmalgamatePositionBalloonAdapterViewModel, AmalgamatePositionBalloon>(balloon);
		}

		public override void VisitPriceAlert(PriceAlertObject priceAlert)
		{
			ShowDialog<PriceAlertBalloonAdapterViewModel, PriceAlertObject>(priceAlert);
		}

		/// <summary>
		/// The model type argument is the conditional-order balloon, so the stop-limit adapter must
		/// implement the property adapter interface for that type or this call does not compile.
		/// </summary>
		public override void VisitStopLimitOrderBalloon(SolnoTix.Charts.ChartObjects.Implementations.Trading.ConditionalOrderBalloon balloon)
		{
			ShowDialog<StopLimitOrderBalloonAdapterViewModel, SolnoTix.Charts.ChartObjects.Implementations.Trading.ConditionalOrderBalloon>(balloon);
		}

		public override void VisitAttachedOrderBalloon(AttachedOrderBalloon balloon)
		{
			ShowDialog<AttachedOrderBalloonAdapterViewModel, AttachedOrderBalloon>(balloon);
		}

		public override void VisitHorizontalLine(HorizontalLine line)
		{
			ShowDialog<HorizontalLinePropertyAdapterViewModel, HorizontalLine>(line);
		}

		public override void VisitVerticalLine(VerticalLine line)
		{
			ShowDialog<VerticalLinePropertyAdapterViewModel, VerticalLine>(line);
		}

		public override void VisitFreeHand(FreeHand curve)
		{
			ShowDialog<FreeHandPropertyAdapterViewModel, FreeHand>(curve);
		}

		public override void VisitTriangle(Triangle triangle)
		{
			// The string is a localization key for the dialog's group title, not display text; the
			// template supplies the shape defaults shown alongside the object's own values.
			VisitChartShapeBase(triangle, "ChartPropertiesConstants_ChartObjects_Triangle", ChartShapesTemplate.TriangleTemplate);
		}

		public override void VisitParallelogram(Parallelogram parallelogram)
		{
			VisitChartShapeBase(parallelogram, "ChartPropertiesConstants_ChartObjects_Parallelogram", ChartShapesTemplate.ParallelogramTemplate);
		}

		public override void VisitEllipse(Ellipse ellipse)
		{
			VisitChartShapeBase(ellipse, "ChartPropertiesConstants_ChartObjects_Ellipse", ChartShapesTemplate.EllipseTemplate);
		}

		public override void VisitTrendLine(TrendLine trenLine)
		{
			ShowDialog<TrendLinePropertyAdapterViewModel, TrendLine>(trenLine);
		}

		public override void VisitTrendLineByAngle(TrendLineByAngle line)
		{
			ShowDialog<TrendLineByAnglePropertyAdapterViewModel, TrendLineByAngle>(line);
		}

		public override void VisitRegressionLine(RegressionLine line)
		{
			ShowDialog<RegressionLinePropertyAdapterViewModel, RegressionLine>(line);
		}

		public override void VisitGannLine(GannLine line)
		{
			ShowDialog<GannLinePropertyAdapterViewModel, GannLine>(line);
		}

		public override void VisitGannFan(GannFan fan)
		{
			// Fans and grids share one adapter type, so the title key and the template from the
			// Gann template set are the only things that tell the dialog which kind it is editing.
			VisitComplexGannObject(fan, "ChartPropertiesConstants_ChartObjects_GannFan", Templates.GannObjects.GannFan);
		}

		public override void VisitGannGrid(GannGrid grid)
		{
			VisitComplexGannObject(grid, "ChartPropertiesConstants_ChartObjects_GannGrid", Templates.GannObjects.GannGrid);
		}

		public override void VisitFibonacciRetracement(FibonacciRetracement retracement)
		{
			ShowDialog<FibonacciRetracementPropertyAdapterViewModel, FibonacciRetracement>(retracement);
		}

		public override void VisitFibonacciFan(FibonacciFan fan)
		{
			ShowDialog<FibonacciFanPropertyAdapterViewModel, FibonacciFan>(fan);
		}

		public override void VisitFibonacciTimeExtension(SolnoTix.Charts.ChartObjects.Implementations.FibonacciTimeExtension extension)
		{
			ShowDialog<FibonacciTimeExtensionPropertyAdapterViewModel, SolnoTix.Charts.ChartObjects.Implementations.FibonacciTimeExtension>(extension);
		}

		public override void VisitFibonacciArc(FibonacciArc arc)
		{
			ShowDialog<FibonacciArcPropertyAdapterViewModel, FibonacciArc>(arc);
		}

		public override void VisitFibonacciChannel(FibonacciChannel channel)
		{
			ShowDialog<FibonacciChannelPropertyAdapterViewModel, FibonacciChannel>(channel);
		}

		public override void VisitFibonacciExpansion(FibonacciExpansion expansion)
		{
			ShowDialog<FibonacciExpansionPropertyAdapterViewModel, FibonacciExpansion>(expansion);
		}

		public override void VisitStandardDeviationChannel(StandardDeviationChannel channel)
		{
			ShowDialog<StandardDeviationChannelPropertyAdapterViewModel, StandardDeviationChannel>(channel);
		}

		public override void VisitStandardErrorChannel(StandardErrorChannel channel)
		{
			ShowDialog<StandardErrorChannelPropertyAdapterViewModel, StandardErrorChannel>(channel);
		}

		public override void VisitRaffRegressionChannel(RaffRegressionChannel channel)
		{
			ShowDialog<RaffRegressionChannelPropertyAdapterViewModel, RaffRegressionChannel>(channel);
		}

		public override void VisitEquidistantChannel(EquidistantChannel channel)
		{
			ShowDialog<EquidistantChannelPropertyAdapterViewModel, EquidistantChannel>(channel);
		}

		public override void VisitAndrewsPitchfork(AndrewsPitchfork pitchfork)
		{
			ShowDialog<AndrewsPitchforkPropertyAdapterViewModel, AndrewsPitchfork>(pitchfork);
		}

		public override void VisitComment(Comment comment)
		{
			ShowDialog<CommentPropertyAdapterViewModel, Comment>(comment);
		}

		/// <summary>
		/// The adapter receives the model typed as the ComplexGannObject base, and the lambda
		/// passes the per-kind template and title key into it.
		/// </summary>
		private void VisitComplexGannObject(ComplexGannObject gannObject, string title, IComplexGannObjectTemplate template)
		{
			ShowDialog<ComplexGannObjectPropertyAdapterViewModel, ComplexGannObject>(gannObject, adapter =>
			{
				adapter.TemplateGannObject = template;
				adapter.GannObjectTitleKey = title;
			});
		}

		/// <summary>
		/// Works like VisitComplexGannObject, but for labeled shapes: the lambda gives the shared
		/// shape adapter the group title key and the shape template it would otherwise lack.
		/// </summary>
		private void VisitChartShapeBase(ChartShapeBase chartShape, string groupTitleKey,
			ILabeledChartShapeTemplate template)
		{
			ShowDialog<ChartShapePropertyAdapterViewModel, ChartShapeBase>(chartShape, adapter =>
			{
				adapter.GroupTitleKey = groupTitleKey;
				adapter.ShapeTemplate = template;
			});
		}

		/// <summary>
		/// The constraint ties the adapter type to the model type, so a mismatched pair fails at
		/// compile time. With no initializer, the adapter gets none of the extra settings the
		/// helpers pass in. The initializer is passed through unchanged, and the interaction
		/// service decides when it runs.
		/// </summary>
		private void ShowDialog<TAdapter, TModel>(TModel model, Action<TAdapter> initializer = null) where TAdapter : IChartObjectPropertyAdapterViewModel<TModel>
		{
			DialogResult = _interactionService.ShowPropertiesDialog<TAdapter, TModel>(model, _chartViewModel, initializer);
		}
	}
}
