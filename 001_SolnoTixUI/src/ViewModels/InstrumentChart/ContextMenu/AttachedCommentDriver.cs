/*
 * Links the next comment drawn on the chart to a chosen parent object. The constructor puts the
 * model into comment-drawing mode and subscribes to the model and its object collection. When an
 * object is added, it gets the parent if it is a Comment, and then every subscription is removed.
 * Any other collection change, a change of EventHandler, or a replaced Objects collection also
 * ends the session.
 */
using System.ComponentModel;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu
{
    public class AttachedCommentDriver
    {
        private readonly IChartObjectCollection _objects;
        private readonly IInstrumentChartViewModel _model;
        private readonly IChartObject _parent;

        public AttachedCommentDriver(IInstrumentChartViewModel model, IChartObject parent)
        {
            _objects = model.Objects;
            _model = model;
            // The mode is switched before subscribing, so a PropertyChanged raised for this
            // assignment does not end the session at once.
            _model.EventHandler = EventHandlerType.CommentDrawing;
            _parent = parent;
            AttachHandlers();
        }

        private void OnObjectsAdded(object sender, ObjectCollectionEventArgs e)
        {
            var comment = e.Object as Comment;
            if (comment != null)
            {
                comment.Parent = _parent;
            }
            DetachHandlers();
        }

        private void OnObjectsCollectionChanged(object sender, System.EventArgs e)
        {
            DetachHandlers();
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "EventHandler")
            {
                DetachHandlers();
            }

            if (e.PropertyName == "Objects" && _objects != _model.Objects)
            {
                DetachHandlers();
            }
        }

        private void AttachHandlers()
        {
            _model.PropertyChanged += OnModelPropertyChanged;
            _model.Objects.ObjectAdded += OnObjectsAdded;
            _model.Objects.CollectionChanged += OnObjectsCollectionChanged;
        }

        /// <summary>
        /// Unsubscribes from the collection captured at construction, not the current
        /// model.Objects, so handlers come off the collection they were added to even after Objects
        /// is replaced.
        /// </summary>
        private void DetachHandlers()
        {
            _model.PropertyChanged -= OnModelPropertyChanged;
            _objects.ObjectAdded -= OnObjectsAdded;
            _objects.CollectionChanged -= OnObjectsCollectionChanged;
        }
    }
}
