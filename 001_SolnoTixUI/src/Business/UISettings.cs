/*
 * Holds UI preferences with change notification: VirtualizationEnabled starts as true, and changes
 * go through the base Set helper.
 */
namespace SolnoTix.UI.Business
{
    using IxneDor.Core;

    internal class UISettings : ObjectBase, IUISettings
    {
        private bool _virtualizationEnabled = true;

        public bool VirtualizationEnabled
        {
            get 
            {
                return _virtualizationEnabled;
            }

            set 
            {
                Set(ref _virtualizationEnabled, value);
            }
        }
    }
}
