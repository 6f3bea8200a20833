/*
 * Selection item offering four line extension choices: none, left, right, and left plus right.
 * Each choice is labeled by a localized string looked up by its key. The value type is nullable,
 * so the bound property can also hold no choice.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using System.Collections.Generic;

    using IxneDor.Core;
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    using SolnoTix.Charts.ChartObjects.Implementations.Enums;

    public class LineExtendingsPropertyItem : SelectionPropertyItemBase<LineExtendings?>
    {
        private const string NoneKey = "PropertyItem_LineExtendings_None";
        private const string LeftKey = "PropertyItem_LineExtendings_Left";
        private const string RightKey = "PropertyItem_LineExtendings_Right";
        private const string LeftRightKey = "PropertyItem_LineExtendings_LeftRight";

        /// <summary>
        /// This is an iterator, so each enumeration creates new ItemModel objects and reads the
        /// current provider again for every label. The order of the yield lines is the order in
        /// which the choices are listed.
        /// </summary>
        public override IEnumerable<ItemModel<LineExtendings?>> Items
        {
            get
            {
                yield return new ItemModel<LineExtendings?>(LocalizationRegistry.CurrentProvider.GetString(NoneKey), LineExtendings.None);
                yield return new ItemModel<LineExtendings?>(LocalizationRegistry.CurrentProvider.GetString(LeftKey), LineExtendings.Left);
                yield return new ItemModel<LineExtendings?>(LocalizationRegistry.CurrentProvider.GetString(RightKey), LineExtendings.Right);
                yield return new ItemModel<LineExtendings?>(LocalizationRegistry.CurrentProvider.GetString(LeftRightKey), LineExtendings.LeftRight);
            }
        }

        public LineExtendingsPropertyItem(ILocalizationRegistry localizationRegistry, System.Func<LineExtendings?> getter, System.Action<LineExtendings?> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }
    }
}
