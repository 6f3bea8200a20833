/*
 * Base for views drawn in layers. DrawContent clears the context with the subclass's background
 * colour and then, if CanDraw allows it, draws every layer from the factory in list order.
 * Failures are logged, not thrown, at two levels, so one broken layer does not stop the others.
 */
using System;
using IxneDor.Collections;
using IxneDor.Logging;
using SolnoTix.Charts.Drawing;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ViewModels
{
    public abstract class DrawingViewModel
    {
        private readonly ILayerFactory _layerFactory;
        protected readonly ILogger Logger;

        protected DrawingViewModel(ILayerFactory layerFactory, ILogger logger)
        {
            Logger = logger;
            _layerFactory = layerFactory;
        }
        /// <summary>
        /// Read on every DrawContent call, so subclasses can return a colour from a template that
        /// changes.
        /// </summary>
        protected abstract System.Drawing.Color BackgroundColor { get;}

        protected virtual bool CanDraw
        {
            get { return true; }
        }
        
        public void DrawContent(IDrawingContext context)
        {
            try
            {
                context.Clear(BackgroundColor);

                // Clearing happens even when CanDraw is false, so an empty chart still shows its
                // background.
                if (CanDraw)
                {
                    _layerFactory
                        .ListLayers()
                        .ForEach( p=>DrawLayer(context, p));
                }
            }
            catch (Exception e)
            {
                Logger.Error("Fail to draw", e);
            }
        }

        /// <summary>
        /// Its own try block means an exception in one layer is logged with that layer's type name
        /// and the loop continues with the next layer.
        /// </summary>
        private void DrawLayer(IDrawingContext context, ILayer layer)
        {
            try
            {
                layer.Draw(context);
            }
            catch (Exception e)
            {
                Logger.Error("Fail to draw {0} \n {1}", layer.GetType().Name, e);
            }
        }
    }
}
