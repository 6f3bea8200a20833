/*
 * Resolves the chart's drawing templates from the current chart template, falling back to shared
 * static defaults at each level. A null template means the default template, null appearance
 * templates mean the default appearance, and several single parts have their own defaults. Setting
 * a template triggers a redraw and publishes InvalidateChartAreasEvent so chart areas refresh.
 * Each getter reads the template on every call, so results follow the latest SetTemplate.
 */
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Events;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.Implementation.Bars;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Templates.Interfaces.Bars;
using Prism.Events;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SolnoTix.Charts.Services
{
    public class TemplateService : ITemplateService
    {
        /// <summary>
        /// These defaults are static and shared by every TemplateService instance, so changing a
        /// returned default object changes it for all charts.
        /// </summary>
        private static readonly IChartTemplate DefaultTemplate = new ChartTemplate(true);
        private static readonly IAppearanceTemplates DefaultApperanceTemplate = new AppearanceTemplates();
        private static readonly IChartObjectTemplates DefaultChartObjectTemplates = new ChartObjectTemplates();
        private static readonly ILabelsTemplates DefaultTradeTemplates = new LabelsTemplates();
        private static readonly IRulerTemplate DefaultRulerTemplate = new RulerTemplate();
        private static readonly IBarTypesTemplates DefaultBarTemplates = new BarTypesTemplates();
        private static readonly ILineTemplate DefaultGridLinesTemplate = new LineTemplate
        {
            Color = Color.DarkGray,
            Style = DashStyle.Dash
        };

        private static readonly BalloonTemplateEx DefaultKnockoutLevelsTemplate = new BalloonTemplateEx
        {
            Line = new LineTemplate { Color = Color.FromArgb(63, 13, 99), Style = DashStyle.Dash }
        };

        private readonly IDrawRequestor _drawRequestor;
        private readonly IEventAggregator _eventAggregator;

        private IChartTemplate _template = DefaultTemplate;

        public TemplateService(IDrawRequestor drawRequestor,
            IEventAggregator eventAggregator)
        {
            if (drawRequestor == null)
            {
                throw new ArgumentNullException("drawRequestor");
            }

            _drawRequestor = drawRequestor;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Passing null to SetTemplate reverts to DefaultTemplate through this getter.
        /// </summary>
        private IChartTemplate Template
        {
            get { return _template ?? DefaultTemplate; }
        }

        private IAppearanceTemplates AppearanceTemplates
        {
            get { return Template.AppearanceTemplates ?? DefaultApperanceTemplate; }
        }

        public IChartTemplate GetTemplate()
        {
            return Template;
        }

        public void SetTemplate(IChartTemplate template)
        {
            _template = template;
            _drawRequestor.Redraw();
            _eventAggregator.GetEvent<InvalidateChartAreasEvent>().Publish(null);
        }

        public IBalloonTemplateEx GetKnockoutLevelTemplate()
        {
            // This reads AppearanceTemplates through the property, with the default
            // fallback, so a template with null appearance uses the default here.
            return AppearanceTemplates.KnockoutLevelsBalloon ?? DefaultKnockoutLevelsTemplate;
        }

        public IAppearanceTemplates GetAppearanceTemplate()
        {
            return AppearanceTemplates;
        }

        public IChartObjectTemplates GetChartObjectTemplates()
        {
            return Template.ChartObjects ?? DefaultChartObjectTemplates;
        }

        public ILabelsTemplates GetTradeTemplate()
        {
            return Template.LabelsTemplates ?? DefaultTradeTemplates;
        }

        /// <summary>
        /// Each rate type maps to one balloon of the labels templates, and any unlisted type falls
        /// back to the current rate balloon. The balloon itself has no default, so it can be null
        /// if the labels template leaves it unset.
        /// </summary>
        public IBalloonTemplateEx GetRateTemplate(RateType type)
        {
            switch (type)
            {
                case RateType.Current:
                    return GetTradeTemplate().CurrentRate;
                case RateType.Low:
                    return GetTradeTemplate().LowLine;
                case RateType.High:
                    return GetTradeTemplate().HighLine;
                default:
                    return GetTradeTemplate().CurrentRate;
            }
        }

        /// <summary>
        /// Unlike the ruler and grid lines, surface and crosshair have no default of their own, so
        /// they come back null when the appearance template leaves them unset.
        /// </summary>
        public ISurfaceTemplate GetSurfaceTemplate()
        {
            return AppearanceTemplates.Surface;
        }

        public ICrossHairTemplate GetCrossHairTemplate()
        {
            return AppearanceTemplates.CrossHair;
        }

        public IRulerTemplate GetRulerTemplate()
        {
            return AppearanceTemplates.Ruler ?? DefaultRulerTemplate;
        }

        public ILineTemplate GetGridLinesTemplate()
        {
            return AppearanceTemplates.GridLine ?? DefaultGridLinesTemplate;
        }

        public IBarTypesTemplates GetBarTemplates()
        {
            return Template.ChartTypes ?? DefaultBarTemplates;
        }
    }
}
