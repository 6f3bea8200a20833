/*
 * Holds a settable IGridSetting that starts null until something assigns it.
 */
namespace GALVENO.UI.Services
{
    using GALVENO.UI.Interfaces;

    public class GridSettingService : IGridSettingService
    {
        public IGridSetting GridSetting { get; set; }
    }
}
