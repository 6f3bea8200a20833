/*
 * Base for layers that draw domain areas. The public Draw asks the extremas calculator for the
 * area rectangles, passing it the y transformation service, and hands them to the subclass's
 * protected Draw overload.
 */
using System.Drawing;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using Rectangle = System.Drawing.Rectangle;

namespace SolnoTix.Charts.Layers.Chart
{
    public abstract class DomainsLayerBase : ILayer
    {
        private readonly IExtremasCalculator _calculator;
        private readonly IYTransformationService _yTransformationService;
        
        /// <summary>
        /// Exposed to subclasses so they can read templates while drawing.
        /// </summary>
        protected ITemplateService TemplateService { get;}
        
        protected DomainsLayerBase(IYTransformationService yTransformationService,ITemplateService templateService, IExtremasCalculator calculator)
        {
            TemplateService = templateService;
            _yTransformationService = yTransformationService;
            _calculator = calculator;
        }

        public void Draw(IDrawingContext graphics)
        {
            Draw(graphics, _calculator.CreateAreas(_yTransformationService)); 
        }

        protected abstract void Draw(IDrawingContext graphics, Rectangle[] areas);
    }
}
