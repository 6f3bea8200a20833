/*
 * Draws horizontal grid lines at value marks by overriding the mark hook of ValueLinesDrawer. Each
 * line spans the layer's width and is drawn only for marks flagged to carry a label.
 */
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Drawing.Values;

namespace SolnoTix.Charts.Layers.Chart
{

    public class GridHorizontalLinesLayer : ValueLinesDrawer
    {
        /// <summary>
        /// Source of the grid-lines template used to build the pen in DrawMark.
        /// </summary>
        private readonly ITemplateService _templateService;
        public GridHorizontalLinesLayer(IGdiService gdiService, IDisplaySettingsService displaySettingsService,
            ITemplateService templateService, IYTransformationService yTransformationService, ISizeService chartSizeService, IFrameHolder frameHolder)
            : base(gdiService, displaySettingsService, templateService, yTransformationService, chartSizeService, frameHolder)
        {
            this._templateService = templateService;
        }

        protected override void DrawMark(IDrawingContext graphics, decimal d, int y, int size, bool isNeedDrawLabel)
        {
            // Marks without a label get no line, so grid lines appear only at labelled values. The
            // value d and size are not used here.
            if(isNeedDrawLabel)
            {
                // A new pen is built from the grid-lines template for every mark that is drawn.
                var gridLinesPen = this.GdiService.CreatePen(_templateService.GetGridLinesTemplate());
                // For example, y 40 on a layer 300 wide draws from (0,40) to (300,40).
                graphics.DrawLine(gridLinesPen, 0, y, Width, y);
            }
           
        }
    }
}
