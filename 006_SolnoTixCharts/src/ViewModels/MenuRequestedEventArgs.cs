/*
 * Event arguments carrying the root items of a menu to show; a null collection is rejected at
 * construction.
 */
using System;
using System.Collections.Generic;
using Telerik.Windows.Controls;

namespace SolnoTix.Charts.ViewModels
{
    public class MenuRequestedEventArgs : EventArgs
    {
        public IEnumerable<RadMenuItem> RootItems { get;}

        public MenuRequestedEventArgs(IEnumerable<RadMenuItem> rootItems)
        {
            if (rootItems == null)
            {
                throw new ArgumentNullException("rootItems");
            }
            RootItems = rootItems;
        }
    }
}
