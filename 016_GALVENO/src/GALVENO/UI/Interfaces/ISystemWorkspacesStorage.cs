/*
 * Lists workspace names and returns a workspace's text by name.
 */
namespace GALVENO.UI.Interfaces
{
	public interface ISystemWorkspacesStorage
	{
		string[] Names { get; }
		string GetWorkspaceText(string name);
	}
}
