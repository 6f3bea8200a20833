/*
 * Names the kinds of stored settings, from editor and print options through localization, skin and
 * current theme.
 */
namespace CydaFen.DeveloperModule.Business.Settings
{
    public enum SettingsDataType
    {
        TextEditorOptions,
        PrintOptions,
        DataInspection,
        GlobalSettings,
        Localization,
        Skin,
        CurrentTheme
    }
}
