/*
 * Busy dialog model with a busy flag, Initialize(key, interval), Start and Close.
 */
namespace GALVENO.UI.Interfaces
{
	public interface IBusyIndicatorViewModel : IDialogViewModel
	{
		bool IsBusy { get; set; }
		void Close();
		void Initialize(string key, int interval);
		void Start();
	}
}
