using System;
using System.IO;
using System.Xml.Serialization;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Storage;
using IxneDor.Interfaces;

namespace GALVENO.Services.Settings
{
    /// <summary>
    /// Keeps each setting as an XML file named after its key in the common folder of the storage.
    /// </summary>
    public class SettingsService : ISettingsService
    {
        /// <summary>
        /// Initializes the settings on the storage.
        /// </summary>
        public SettingsService(IStorageService storageService)
        {
            this.StorageService = storageService ?? throw new ArgumentNullException(nameof(storageService));
        }

        /// <summary>
        /// Gets the storage the settings are kept in.
        /// </summary>
        protected IStorageService StorageService { get; }

        /// <inheritdoc />
        public virtual string LoadText(Enum key)
        {
            return this.StorageService.LoadText(key.ToString(), FolderType.Common);
        }

        /// <inheritdoc />
        public virtual void SaveText(Enum key, string text)
        {
            this.StorageService.SaveText(key.ToString(), FolderType.Common, text);
        }

        /// <inheritdoc />
        public T LoadData<T>(Enum key)
        {
            var text = this.LoadText(key);
            if (string.IsNullOrEmpty(text))
            {
                return default(T);
            }

            using (var reader = new StringReader(text))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <inheritdoc />
        public void SaveData(Enum key, object data)
        {
            if (data == null)
            {
                this.SaveText(key, null);
                return;
            }

            using (var writer = new StringWriter())
            {
                new XmlSerializer(data.GetType()).Serialize(writer, data);
                this.SaveText(key, writer.ToString());
            }
        }
    }
}
