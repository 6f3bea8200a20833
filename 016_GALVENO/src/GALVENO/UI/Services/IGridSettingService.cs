/*
 * Holds one settable grid appearance setting object.
 */
namespace GALVENO.UI.Services
{
	public interface IGridSettingService
	{
		IGridSetting GridSetting { get; set; }
	}
}
