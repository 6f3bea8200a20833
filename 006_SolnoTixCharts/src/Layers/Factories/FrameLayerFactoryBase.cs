/*
 * Base for factories that build the layers of a chart frame. The constructor rejects null for each
 * of its twenty-two services and stores them in protected read-only fields, which subclasses use
 * in Create to build their layers. ListLayers simply forwards to Create, so it yields whatever the
 * subclass builds on that call.
 */
using System;
using System.Collections.Generic;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Drawing.Dates;
using JetBrains.Annotations;

namespace SolnoTix.Charts.Layers.Factories
{
	public abstract class FrameLayerFactoryBase: IChartLayerFactory
	{
		/// <summary>
		/// Shared services for subclasses; none is null after construction, because the constructor
		/// checks each one before storing it.
		/// </summary>
		protected readonly IGdiService GdiService;
		protected readonly IMarkCalculator MarkCalculator;
		protected readonly ITradeTextBuilder TradeTextBuilder;
		protected readonly IDataFormatterService DataFormatterService;
		protected readonly IBarService BarService;
		protected readonly IFrameHolder FrameHolder;
		protected readonly ICrossHairService CrossHairService;
		protected readonly IPeriodService PeriodService;
		protected readonly ITemplateService TemplateService;
		protected readonly IDisplaySettingsService DisplaySettingsService;
		/// <summary>
		/// ChartSizeService and SizeService share one interface type but come from separate
		/// parameters, so they can be different instances; the argument order at the call site
		/// decides which is which.
		/// </summary>
		protected readonly ISizeService ChartSizeService;
		protected readonly IXTransformationService XTransformationService;
		protected readonly IYTransformationService YTransformationService;
		protected readonly ILayerVisibilityService LayerVisibilityService;
		protected readonly ITickService TickService;
		protected readonly ISizeService SizeService;
		protected readonly IChartTypeService ChartTypeService;
		protected readonly IChartObjectService ChartObjectService;
		protected readonly ISelectionService SelectionService;
		protected readonly IModelTracker ModelTracker;
		protected readonly IExtremasCalculator ExtremasCalculator;
		protected readonly IZoomService ZoomService;

		/// <summary>
		/// All checks run before any field is set, so a null argument throws ArgumentNullException
		/// naming that parameter and no partly built factory is left to use.
		/// </summary>
		public FrameLayerFactoryBase([NotNull] IGdiService gdiService, [NotNull] IMarkCalculator markCalculator, [NotNull] ITradeTextBuilder tradeTextBuilder, [NotNull] IDataFormatterService dataFormatterService, [NotNull] IBarService barService, [NotNull] IFrameHolder frameHolder, [NotNull] ICrossHairService crossHairService, [NotNull] IPeriodService periodService, [NotNull] ITemplateService templateService, [NotNull] IDisplaySettingsService displaySettingsService, [NotNull] ISizeService chartSizeService, [NotNull] IXTransformationService xTransformationService, [NotNull] IYTransformationService yTransformationService, [NotNull] ILayerVisibilityService layerVisibilityService, [NotNull] ITickService tickService, [NotNull] ISizeService sizeService, [NotNull] IChartTypeService chartTypeService, [NotNull] IChartObjectService chartObjectService, [NotNull] ISelectionService selectionService, [NotNull] IModelTracker modelTracker, [NotNull] IExtremasCalculator extremasCalculator, [NotNull] IZoomService zoomService)
		{
			if (gdiService == null) throw new ArgumentNullException("gdiService");
			if (markCalculator == null) throw new ArgumentNullException("markCalculator");
			if (tradeTextBuilder == null) throw new ArgumentNullException("tradeTextBuilder");
			if (dataFormatterService == null) throw new ArgumentNullException("dataFormatterService");
			if (barService == null) throw new ArgumentNullException("barService");
			if (frameHolder == null) throw new ArgumentNullException("frameHolder");
			if (crossHairService == null) throw new ArgumentNullException("crossHairService");
			if (periodService == null) throw new ArgumentNullException("periodService");
			if (templateService == null) throw new ArgumentNullException("templateService");
			if (displaySettingsService == null) throw new ArgumentNullException("displaySettingsService");
			if (chartSizeService == null) throw new ArgumentNullException("chartSizeService");
			if (xTransformationService == null) throw new ArgumentNullException("xTransformationService");
			if (yTransformationService == null) throw new ArgumentNullException("yTransformationService");
			if (layerVisibilityService == null) throw new ArgumentNullException("layerVisibilityService");
			if (tickService == null) throw new ArgumentNullException("tickService");
			if (sizeService == null) throw new ArgumentNullException("sizeService");
			if (chartTypeService == null) throw new ArgumentNullException("chartTypeService");
			if (chartObjectService == null) throw new ArgumentNullException("chartObjectService");
			if (selectionService == null) throw new ArgumentNullException("selectionService");
			if (modelTracker == null) throw new ArgumentNullException("modelTracker");
			if (extremasCalculator == null) throw new ArgumentNullException("extremasCalculator");
			if (zoomService == null) throw new ArgumentNullException("zoomService");
			GdiService = gdiService;
			MarkCalculator = markCalculator;
			TradeTextBuilder = tradeTextBuilder;
			DataFormatterService = dataFormatterService;
			BarService = barService;
			FrameHolder = frameHolder;
			CrossHairService = crossHairService;
			PeriodService = periodService;
			TemplateService = templateService;
			DisplaySettingsService = displaySettingsService;
			ChartSizeService = chartSizeService;
			XTransformationService = xTransformationService;
			YTransformationService = yTransformationService;
			LayerVisibilityService = layerVisibilityService;
			TickService = tickService;
			SizeService = sizeService;
			ChartTypeService = chartTypeService;
			ChartObjectService = chartObjectService;
			SelectionService = selectionService;
			ModelTracker = modelTracker;
			ExtremasCalculator = extremasCalculator;
			ZoomService = zoomService;
		}

		/// <summary>
		/// Subclasses return the frame's layers here, built from the services above.
		/// </summary>
		public abstract IEnumerable<ILayer> Create();

		/// <summary>
		/// Lists the layers <see cref="Create"/> makes.
		/// </summary>
		public IEnumerable<ILayer> ListLayers()
		{
			// There is no caching: each call runs Create again, so if Create makes new layers,
			// repeated calls give new instances.
			return Create();
		}
	}
}
