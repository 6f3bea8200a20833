/*
 * Supplies strings to the Telerik controls. A fixed list of keys is answered from the
 * application's own localization provider, and every other key is left to the base manager. For a
 * listed key, the lookup adds the prefix "Telerik_" before asking the provider. The application's
 * resources must therefore hold entries under the prefixed names.
 */
namespace SolnoTix.UI.Business
{
    using System;
    using System.Linq;
    using IxneDor.Interfaces.Localization;
    using Telerik.Windows.Controls;

    public class CustomLocalizationManager : LocalizationManager
    {
        /// <summary>
        /// Read again on every listed lookup through its CurrentProvider, so a provider switched
        /// after construction is picked up without creating a new manager.
        /// </summary>
        private readonly ILocalizationRegistry _localizationRegistry;
        /// <summary>
        /// Only these keys are redirected. Contains does an ordinal, case-sensitive linear scan, so
        /// a key that differs only in case, such as "close", falls through to the base manager.
        /// </summary>
        private readonly string[] _keys = { 
            "GridViewFilterSelectAll", 
            "GridViewClearFilter", 
            "GridViewFilterDistinctValueStringEmpty", 
            "Close", 
            "ImageEditor_ImagePreview", 
            "ImageEditor_Auto", 
            "ImageEditor_Resize", 
            "ImageEditor_Width", 
            "ImageEditor_Height", 
            "ImageEditor_ImageSize", 
            "ImageEditor_RelativeSize", 
            "ImageEditor_Options", 
            "ImageEditor_PreserveAspectRatio", 
            "Reset", 
            "ImageEditor_CanvasResize", 
            "ImageEditor_CanvasSize", 
            "ImageEditor_Background", 
            "ImageEditor_ImageAlignment", 
            "ImageEditor_RoundCorners", 
            "ImageEditor_Radius", 
            "ImageEditor_BorderColor", 
            "ImageEditor_BorderThickness", 
            "ImageEditor_DrawTool_BrushColor", 
            "ImageEditor_DrawTool_BrushSize", 
            "ImageEditor_Shape", 
            "ImageEditor_ShapeTool_Shape", 
            "ImageEditor_ShapeTool_BorderColor", 
            "ImageEditor_ShapeTool_BorderThickness", 
            "ImageEditor_ShapeTool_ShapeFill", 
            "ImageEditor_ShapeTool_LockRatio", 
            "ImageEditor_Shapes_Ellipse", 
            "ImageEditor_Shapes_Line", 
            "ImageEditor_Shapes_Rectangle", 
            "ImageEditor_ColorPicker_NoColorText_Black", 
            "ImageEditor_ColorPicker_NoColorText_Transparent", 
            "ColorSelectorMainPaletteHeaderText", 
            "ColorSelectorStandardPaletteHeaderText", 
            "ImageEditor_ImageSize_MegaBytes", 
            "ImageEditor_DrawText", 
            "ImageEditor_DrawText_YourTextHere", 
            "ImageEditor_Text", 
            "ImageEditor_TextColor", 
            "ImageEditor_FontSize", 
            "ImageEditor_HorizontalPosition", 
            "ImageEditor_VerticalPosition", 
            "ImageEditor_Rotation", 
            "ImageEditor_Rotate180", 
            "ImageEditor_Rotate270", 
            "ImageEditor_Rotate90", 
            "ImageEditor_Transform", 
            "ImageEditor_FlipHorizontal", 
            "ImageEditor_FlipVertical", 
            "ImageEditor_Crop", 
            "ImageEditor_Draw", 
            "ImageEditor_ImageSize_Bytes", 
            "ImageEditor_ImageSize_KiloBytes", 
            "Maximize", 
            "Restore", "ChartViewNoData"
        };

        public CustomLocalizationManager(ILocalizationRegistry localizationRegistry)
        {
            // Rejecting null here makes a missing registry fail when the manager is constructed
            // rather than on the first redirected lookup.
            if (localizationRegistry == null)
            {
                throw new ArgumentNullException("localizationRegistry");
            }

            _localizationRegistry = localizationRegistry;
        }

        public override string GetStringOverride(string key)
        {
            // A key that is not listed, for example "GridViewFilterMatchCase", is resolved by the
            // base LocalizationManager exactly as if this override did not exist.
            if (_keys.Contains(key) == false)
            {
                return base.GetStringOverride(key);
            }

            // A listed key such as "Reset" is requested as "Telerik_Reset"; the result of the
            // current provider is returned unchanged.
            return _localizationRegistry.CurrentProvider.GetString("Telerik_" + key, false);
        }
    }
}
