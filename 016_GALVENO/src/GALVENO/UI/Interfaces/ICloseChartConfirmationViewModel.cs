namespace GALVENO.UI.Interfaces
{
	/// <summary>
	/// The open "close the chart?" confirmation, which a workspace change closes.
	/// </summary>
	public interface ICloseChartConfirmationViewModel : IDialogViewModel
	{
	}
}
