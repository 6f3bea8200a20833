namespace IxneDor.Helpers
{
    using GALVENO.Services.Interfaces;
    using GALVENO.Services.Storage;

    /// <summary>
    /// Reads saved objects (workspaces, chart templates) from storage.
    /// </summary>
    public static class StorageServiceHelper
    {
        /// <summary>
        /// The object saved under the name in the folder, with outdated type names in its XML
        /// brought up to date first. A missing or empty file gives the default (null).
        /// </summary>
        public static T Load<T>(IStorageService storageService, string name, FolderType folder, ITypeNamesXMLNormalize typeNamesXmlNormalize)
        {
            var xml = storageService.LoadText(name, folder);
            if (string.IsNullOrEmpty(xml))
                return default(T);

            return typeNamesXmlNormalize.Normalize(xml).ToObject<T>();
        }
    }
}
