/*
 * Base for factories that build the layers of a frame's value ruler. The constructor checks each
 * service for null, throwing ArgumentNullException with the parameter name, and then stores the
 * services that subclasses read in Create. ListLayers forwards to Create, so it returns whatever
 * the subclass builds on that call.
 */
using System;
using System.Collections.Generic;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Layers.Factories
{
	public abstract class FrameRulerLayerFactoryBase : IValueRulerLayerFactory
	{
		/// <summary>
		/// These are never null once construction completes, because each argument is checked
		/// before any assignment.
		/// </summary>
		protected readonly IGdiService GdiService;
		protected readonly IModelTracker ModelTracker;
		protected readonly IDataFormatterService DataFormatterService;
		protected readonly IValueRangeService ValueRangeService;
		protected readonly ILayerVisibilityService LayerVisibilityService;
		protected readonly IFrameHolder FrameHolder;
		protected readonly ICrossHairService CrossHairService;
		protected readonly ITemplateService TemplateService;
		protected readonly IXTransformationService XTransformationService;
		protected readonly IYTransformationService YTransformationService;
		protected readonly IDisplaySettingsService DisplaySettingsService;
		protected readonly ISizeService ChartSizeService;

		/// <summary>
		/// Protected, so only subclasses construct it; a null argument throws before any field is
		/// set, so no half-filled instance exists.
		/// </summary>
		protected FrameRulerLayerFactoryBase(IGdiService gdiService, IModelTracker modelTracker, IDataFormatterService dataFormatterService, IValueRangeService valueRangeService, ILayerVisibilityService layerVisibilityService, IFrameHolder frameHolder, ICrossHairService crossHairService, ITemplateService templateService, IXTransformationService xTransformationService, IYTransformationService yTransformationService, IDisplaySettingsService displaySettingsService, ISizeService chartSizeService, IDomainPeriodService domainPeriodService, ITickService tickService)
		{
			if (gdiService == null) throw new ArgumentNullException("gdiService");
			if (modelTracker == null) throw new ArgumentNullException("modelTracker");
			if (dataFormatterService == null) throw new ArgumentNullException("dataFormatterService");
			if (valueRangeService == null) throw new ArgumentNullException("valueRangeService");
			if (layerVisibilityService == null) throw new ArgumentNullException("layerVisibilityService");
			if (frameHolder == null) throw new ArgumentNullException("frameHolder");
			if (crossHairService == null) throw new ArgumentNullException("crossHairService");
			if (templateService == null) throw new ArgumentNullException("templateService");
			if (xTransformationService == null) throw new ArgumentNullException("xTransformationService");
			if (yTransformationService == null) throw new ArgumentNullException("yTransformationService");
			if (displaySettingsService == null) throw new ArgumentNullException("displaySettingsService");
			if (chartSizeService == null) throw new ArgumentNullException("chartSizeService");
			if (domainPeriodService == null) throw new ArgumentNullException("domainPeriodService");
			if (tickService == null) throw new ArgumentNullException("tickService");
			GdiService = gdiService;
			ModelTracker = modelTracker;
			DataFormatterService = dataFormatterService;
			ValueRangeService = valueRangeService;
			LayerVisibilityService = layerVisibilityService;
			FrameHolder = frameHolder;
			CrossHairService = crossHairService;
			TemplateService = templateService;
			XTransformationService = xTransformationService;
			YTransformationService = yTransformationService;
			DisplaySettingsService = displaySettingsService;
			ChartSizeService = chartSizeService;
		}

		/// <summary>
		/// Subclasses build the ruler layers here from the stored services.
		/// </summary>
		public abstract IEnumerable<ILayer> Create();

		/// <summary>
		/// Lists the layers <see cref="Create"/> makes.
		/// </summary>
		public IEnumerable<ILayer> ListLayers()
		{
			// Forwards to Create without caching, so each call gets whatever Create yields at that
			// time.
			return Create();
		}
	}
}
