/*
 * Extends the Telerik docking control so that, during a drag, the dragged pane, or the group that
 * owns a dragged pane header, gets its floating location set to the pointer's global position
 * before the base drag handling runs.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;

namespace SolnoTix.Controls {
    public class RadDocking : Telerik.Windows.Controls.RadDocking {

        protected override void  OnDockingElementDragged(Point globalPosition, object draggedElement){
            var originalElement = draggedElement as DependencyObject;
            if (originalElement != null){
          
                var pane = GetPane(originalElement);
                if (pane != null) {
                    SetFloatingLocation(pane, globalPosition);
                }
            }           
            base.OnDockingElementDragged(globalPosition, draggedElement);
        }

        /// <summary>
        /// Anything other than a RadPane or PaneHeader yields null, so those dragged elements get
        /// no location change.
        /// </summary>
        private static  DependencyObject GetPane(DependencyObject item) {
            var pane = item as RadPane;

            if (pane != null) {
                return pane;
            }

            var paneHeader = item as PaneHeader;

            if (paneHeader == null) {
                return null;
            }

            return paneHeader.ParentOfType<RadPaneGroup>();
        }
    }
}
