namespace GALVENO.Services.Settings
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    using GALVENO.Services.Interfaces;
    using GALVENO.Services.Storage;
    using IxneDor.Interfaces;

    /// <summary>
    /// Keeps each kind of settings in its own file, named after the settings type, in the Common
    /// folder of the storage's path builder; objects are stored as XML.
    /// </summary>
    public class SettingsService : ISettingsService
    {
        public SettingsService(IStorageService storageService)
        {
            this.StorageService = storageService;
        }

        protected IStorageService StorageService { get; }

        /// <summary>
        /// The saved text, or null when nothing was saved.
        /// </summary>
        public virtual string LoadText(Enum dataType)
        {
            return this.StorageService.LoadText(dataType.ToString(), FolderType.Common);
        }

        public virtual void SaveText(Enum dataType, string text)
        {
            this.StorageService.SaveText(dataType.ToString(), FolderType.Common, text);
        }

        /// <summary>
        /// The saved object, or the default when nothing was saved.
        /// </summary>
        public T LoadData<T>(Enum dataType)
        {
            var text = this.LoadText(dataType);
            if (string.IsNullOrEmpty(text))
            {
                return default(T);
            }

            using (var reader = new StringReader(text))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Saves the object as XML; a null object empties the saved settings, so that loading
        /// gives the default again.
        /// </summary>
        public void SaveData(Enum dataType, object data)
        {
            if (data == null)
            {
                this.SaveText(dataType, string.Empty);
                return;
            }

            using (var writer = new StringWriter())
            {
                new XmlSerializer(data.GetType()).Serialize(writer, data);
                this.SaveText(dataType, writer.ToString());
            }
        }
    }
}
