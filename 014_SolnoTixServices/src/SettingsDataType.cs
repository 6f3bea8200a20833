/*
 * Kinds of stored settings data, implicitly numbered from zero, so inserting or reordering members
 * changes their values.
 */
namespace SolnoTix.Services
{
	/// <summary>
	/// Stored settings data.
	/// </summary>
	public enum SettingsDataType
	{
		Language,
		Skin,
		WindowState,
		LoginSettings,
		PrintOptions,
		DefaultChartTemplateName,
		GlobalSettings,
		ChartSettings,
		DataInspection,
		MainMenuViewMode,
		Proxy,
		RibbonSettings,
		SessionState,
		TradingSystemsInfo,
		IndicatorInfo,
		LookupCache,
		UserKvp,
		ColorScheme,
		Localization
	}
}
