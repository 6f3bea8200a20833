/*
 * A dialog model with a busy flag and submit and cancel captions.
 */
namespace GALVENO.UI.Interfaces
{
	public interface IAsyncViewModel : IDialogViewModel
	{
		bool IsBusy { get; set; }
		string SubmitText { get; }
		string CancelText { get; }
	}
}
