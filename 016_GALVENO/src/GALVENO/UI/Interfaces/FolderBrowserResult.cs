namespace GALVENO.UI.Interfaces
{
    /// <summary>
    /// Wrapper that represents some of the folder browser dialog's attributes.
    /// </summary>
    public class FolderBrowserResult
    {
        /// <summary>
        /// Sets or retrieves the selected directory.
        /// </summary>
        /// <returns>The property value is the selected directory or an empty string (&quot;&quot;) if no directory is selected.</returns>
        /// <filterpriority>1</filterpriority>
        public string SelectedFolder { get; set; }

        /// <summary>
        /// Gets a value indicating whether if a user has pressed OK. 
        /// </summary>
        public bool IsOk { get; set; }
    }
}
