/*
 * Base for the context menus of individual chart objects, with shared items for attaching or
 * deleting a comment and for restoring default settings.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu
{
    public abstract class ChartObjectContextMenuBuilder : ContextMenuBuilder
    {
        internal const string RestoreDefaultKey = "Chart_ContextMenu_RestoreDefault";
        internal const string AddCommentKey = "Chart_ContextMenu_AddComment";
        internal const string DeleteCommentKey = "Chart_ContextMenu_DeleteComment";
        internal const string CommentImageKey = "IconDrawingToolsComment";

        protected ChartObjectContextMenuBuilder(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
        }

        /// <summary>
        /// Looks for a Comment whose Parent is the clicked object. If there is none, the item reads
        /// Add Comment, and its command starts an AttachedCommentDriver for its argument, the
        /// clicked object. If there is one, the item reads Delete Comment, and its command removes
        /// the found comment from model.Objects.
        /// </summary>
        protected MenuItemInfo CreateCommentMenuItem(IInstrumentChartViewModel model, IMenuContext context, IServiceLocator serviceLocator)
        {
            var comment = model.Objects.Find<Comment>(p => p.Parent == context.AssociatedObject);
            if (comment == null)
            {
                return CreateItem(AddCommentKey, CommentImageKey,
                    new DelegateCommandEx<IChartObject>(p =>
                    {
                        // The driver is not stored; its event subscriptions keep it reachable
                        // until it detaches.
                        new AttachedCommentDriver(model, p);
                    }),
                    context.AssociatedObject);
            }

            return CreateItem(DeleteCommentKey,
                new DelegateCommandEx<IChartObject>(p =>
                {
                    model.Objects.Remove(p);
                }),
                comment);
        }

        protected MenuItemInfo CreateRestoreDefaultMenuItem(IMenuContext context, IServiceLocator serviceLocator, IInstrumentChartViewModel model)
        {
            return CreateItem(RestoreDefaultKey, model.RestoreDefaultCommand, context.AssociatedObject);
        }
    }
}
