using System.Collections.Generic;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Templates.Interfaces.Bars;

namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Represents a <see cref="ITemplateService">chart template</see>.
    /// </summary>
    public interface IChartTemplate
    {
        /// <summary>
        /// Gets the chart layers which should be visible.
        /// </summary>
        IList<ChartLayerType> VisibleLayers
        {
            // Layers not in this list are hidden.
            get;
        }

        /// <summary>
        /// Gets appearance settings.
        /// </summary>
        IAppearanceTemplates AppearanceTemplates
        {
            get;
        }

        /// <summary>
        /// Gets texts settings.
        /// </summary>
        ILabelsTemplates LabelsTemplates
        {
            get;
        }

        /// <summary>
        /// Gets chart types settings.
        /// </summary>
        IBarTypesTemplates ChartTypes
        {
            get;
        }

        /// <summary>
        /// Gets <see cref="IChartObject">chart objects</see> settings.
        /// </summary>
        IChartObjectTemplates ChartObjects
        {
            get;
        }
    }
}
