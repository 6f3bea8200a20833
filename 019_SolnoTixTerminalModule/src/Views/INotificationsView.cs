/*
 * A notifications view that can be shown and closed.
 */
namespace SolnoTix.TerminalModule.Views
{
	public interface INotificationsView
	{
		void Close();

		void Show();
	}
}
