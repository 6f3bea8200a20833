/*
 * Creates a comment with a single left click rather than a drag. The click position is turned into
 * a date and a price. A comment tied to the clicked frame is built there, and the model's property
 * dialog opens for it. The comment joins the chart only when that dialog returns true. The
 * object-created notification fires either way.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.EventHandlers
{
    public class CommentDrawingEventHandler : ChartObjectEventHandler
    {
        #region Fields

        private readonly IModelTracker _modelTracker;

        private readonly IChartObjectService _chartObjectService;

        private readonly IXTransformationService _xTransformationService;
        private readonly IYTransformationService _yTransformationService;
        #endregion

        public CommentDrawingEventHandler(IEventHandlerService eventHandlerService, 
            IModelTracker modelTracker, 
            IChartObjectService chartObjectService,
            IXTransformationService xTransformationService,
            IYTransformationService yTransformationService, IChartPropertyRegistry propertyRegistry)
            :base(eventHandlerService, propertyRegistry)
        {
            if (modelTracker == null)
            {
                throw new ArgumentNullException("modelTracker");
            }

            if (chartObjectService == null)
            {
                throw new ArgumentNullException("chartObjectService");
            }

            if (xTransformationService == null)
                throw new ArgumentNullException("xTransformationService");

            if (yTransformationService == null)
                throw new ArgumentNullException("yTransformationService");

            _modelTracker = modelTracker;

            _chartObjectService = chartObjectService;
            _xTransformationService = xTransformationService;
            _yTransformationService = yTransformationService;
        }

        /// <summary>
        /// The base handler runs first so its own click processing happens before the comment is
        /// built.
        /// </summary>
        public override void OnMouseLeftButtonDown(Guid frameId, MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(frameId, e);

            Point screenPoint = ToPoint(e);

            // Y is cast to int before decimal, dropping the fraction of the pixel. For example,
            // 120.7 becomes 120. The resize-on-create handlers pass the fractional Y through
            // instead.
            var comment = new Comment(_xTransformationService.GetDateByScreenX((int)screenPoint.X),
                _yTransformationService.GetValueByY((decimal)(int)screenPoint.Y)) {FrameId = frameId};

            // ShowProperties returns a nullable bool, so both false and null leave the comment out
            // of the chart.
            if (_modelTracker.Model.ShowProperties(comment) == true)
            {
                _chartObjectService.Add(comment);
            }

            // Runs whether or not the comment was added, so the drawing mode ends even after a
            // cancelled dialog.
            OnObjectCreated();
        }
    }

}
