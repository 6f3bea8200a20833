/*
 * Manages workspace layouts: the current one and its name, preloading, restoring and saving it. It
 * also validates names and saves under a new name, renames, deletes and clears.
 */
using IxneDor.Business.Storage;

namespace GALVENO.UI.Interfaces
{
	public interface IWorkspaceService
	{
		Workspace Current { get; }
		void PreloadCurrent();
		bool IsSystemPreloaded { get; }
		void ActivatePreloaded();
		string CurrentWorkspaceName { get; set; }
		void RestoreCurrent();
		void SaveCurrent();
		bool ValidateName(string name);
		void SaveCurrentAs(string name);
		void Rename(string oldWorkspace, string newWorkspace);
		void Delete(string name);
		void Save(Workspace workspace, string name);
		void Clear();
	}
}
