/*
 * A plain data holder that pairs a group key and sub-group key with the property items shown under
 * them.
 */
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using GALVENO.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties
{
    public class PropertyGroup
    {
        #region Properties

        public string GroupKey { get; set; }

        public string SubGroupKey { get; set; }

        public ItemBase[] Properties { get; set; }
        
        #endregion
    }
}
