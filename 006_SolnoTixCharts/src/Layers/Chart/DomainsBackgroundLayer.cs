/*
 * Fills the domain areas supplied by the base class with the surface template's domains background
 * color, using one brush for all rectangles and drawing nothing when there are no areas.
 */
using System.Drawing;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using Rectangle = System.Drawing.Rectangle;

namespace SolnoTix.Charts.Layers.Chart
{
    public class DomainsBackgroundLayer : DomainsLayerBase 
    {
        private readonly IGdiService _gdiService;

        public DomainsBackgroundLayer(IGdiService gdiService,IExtremasCalculator calculator,IYTransformationService yTransformationService,ITemplateService templateService)
        :base(yTransformationService,templateService,calculator)
        {
            _gdiService = gdiService;
        }

        protected override void Draw(IDrawingContext graphics, Rectangle[] areas)
        {
            if (areas.Length > 0)
                graphics.FillRectangles(_gdiService.CreateBrush(TemplateService.GetSurfaceTemplate().DomainsBackgroundColor),areas);
        }
    }
}
