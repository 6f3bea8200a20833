/*
 * Single entry point for chart template settings, split by area: appearance, trade labels, rate
 * balloons, surface, crosshair, ruler, grid lines, bar types and chart objects. Each getter
 * returns one part.
 */
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Templates;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Templates.Interfaces.Bars;

namespace SolnoTix.Charts.Interfaces
{
    public interface ITemplateService
    {
        IChartTemplate GetTemplate();

        IAppearanceTemplates GetAppearanceTemplate();

        ILabelsTemplates GetTradeTemplate();

        /// <summary>
        /// The RateType argument selects which rate balloon template comes back.
        /// </summary>
        IBalloonTemplateEx GetRateTemplate(RateType type);

        ISurfaceTemplate GetSurfaceTemplate();

        ICrossHairTemplate GetCrossHairTemplate();

        IRulerTemplate GetRulerTemplate();

        ILineTemplate GetGridLinesTemplate();

        IBarTypesTemplates GetBarTemplates();

        /// <summary>
        /// Разнообразные шаблоны объектов
        /// </summary>
        IChartObjectTemplates GetChartObjectTemplates();

        /// <summary>
        /// Takes a whole IChartTemplate rather than a single part.
        /// </summary>
        void SetTemplate(IChartTemplate template);

        IBalloonTemplateEx GetKnockoutLevelTemplate();
    }
}
