/*
 * Draws the value crosshair balloon on the value ruler, showing the price at the crosshair's
 * vertical position. It draws only in the frame whose id matches GetMovedFrame. The crosshair
 * template must also enable both the horizontal line label and the cursor.
 */
namespace SolnoTix.Charts.Layers.ValueRuler
{
    using SolnoTix.Charts.Drawing;
    using SolnoTix.Charts.Interfaces;

    public class ValueCrossHairLayer : BaloonsDrawerBase, ILayer
    {
        private readonly ICrossHairService _crossHairService;
        private readonly IFrameHolder _frameHolder;

        public ValueCrossHairLayer(
            IGdiService gdiService,
            IModelTracker modelTracker,
            IDataFormatterService dataFormatterService,
            ICrossHairService crossHairService, 
            IFrameHolder frameHolder,
            ITemplateService templateService,
            IYTransformationService yTransformationService) :
            base(gdiService, modelTracker, dataFormatterService, templateService, yTransformationService)
        {
            _crossHairService = crossHairService;
            _frameHolder = frameHolder;
        }

        #region ILayer Members

        public void Draw(IDrawingContext graphics)
        {
            if (!_crossHairService.IsVisible || 
                _frameHolder.Frame.Id != _crossHairService.GetMovedFrame()) return;

            var template = TemplateService.GetCrossHairTemplate();
            if (!template.ShowHorizontalLineLabel || !template.ShowHorizontalLineCursor) return;

            var keyDownPoint = _crossHairService.GetKeyDownPoint();
            // A key-down point takes precedence over the current position. If both are missing,
            // nothing is drawn.
            var point = keyDownPoint ?? _crossHairService.GetPositionPoint();

            if (!point.HasValue) return;
  
            // The y is truncated to an int and converted to a value. DrawBaloon then formats that
            // value and maps it back to a row.
            DrawBaloon(graphics, template, YTransformationService.GetValueByY((int)point.Value.Y));
        }

        #endregion
    }
}
